/*
 * One of two 1750-area sub-pools whose levels WaterPool_LiShuwan0 averages and whose capacities it
 * adds.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    [DisplayName("三级供水C1#清水池")]
    public class WaterPool_LiShuwan1 : WaterPoolBase
    {
        public override double Area => 1750;
        [DisplayName("设备地址")]
        public override string DeviceAddress { get; set; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.LiShuwan1";
    }
}

/*
 * Models the 2# sub-pool, with a fixed 2500 floor area and its own address; everything else comes
 * from WaterPoolBase.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace MelleTra.Models
{
    [DisplayName("二级供水2#清水池")]
    public class WaterPool_GaoErji2 : WaterPoolBase
    {
        public override double Area => 2500;

        [DisplayName("设备地址")]
        public override string DeviceAddress { get; set; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji2";
    }
}

/*
 * Models a third-level pool with a fixed 3000 floor area and its own device address. It holds two
 * station references that JSON skips, and its level and flows keep the WaterPoolBase behavior.
 */
using MelleTra.Models;
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    [DisplayName("三级供水B清水池")]
    public class WaterPool_QinJiaGang : WaterPoolBase
    {
        /// <summary>
        /// 引用高二级泵站，用于获取进水流量
        /// </summary>
        [JsonIgnore]
        public Station_Gaoerji? GaoErjiStation { get; set; }

        /// <summary>
        /// 引用覃家岗给水泵站，用于获取出水流量
        /// </summary>
        [JsonIgnore]
        public PumpStation? QinJiaGangStation { get; set; }

        public override double Area => 3000;

        [DisplayName("设备地址")]
        public override string DeviceAddress { get; set; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.QinJiaGang";

    }
}

/*
 * Groups named pump stations and derives their totals. TotalFlow sums each station's
 * OutletFlowRate and TotalRunningUnits sums RunningUnits; both are recomputed on every read and
 * fall back to 0 when Stations is null. DeviceAddresses is a fixed array of three path strings.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace MelleTra.Models
{
    /// <summary>
    /// 终端泵站水位流量管理类
    /// </summary>
    public class Station_Level
    {
        [DisplayName("总流量")]
        public double TotalFlow => Stations?.Sum(s => s.OutletFlowRate) ?? 0;

        [DisplayName("总运行台数")]
        public double TotalRunningUnits => Stations?.Sum(s => s.RunningUnits) ?? 0;

        /// <summary>
        /// 设备地址列表
        /// </summary>
        [DisplayName("设备地址列表")]
        public string[] DeviceAddresses { get; } = new string[] {
        "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0]",
        "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0]",
        "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0]"
        };

        [DisplayName("名称")]
        public string Name { get; set; } = string.Empty;

        [DisplayName("描述")]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// The setter accepts null, and the two totals then read 0 instead of throwing.
        /// </summary>
        [DisplayName("泵站列表")]
        public List<PumpStation> Stations { get; set; } = new List<PumpStation>();

    }
}

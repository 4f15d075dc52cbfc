/*
 * Describes one pump for display and editing: asset and nameplate data, rated head and flow,
 * efficiency and similar fixed figures, plus live outlet flow and inlet and outlet pressure. As in
 * the motor model, DisplayName supplies captions and ReadOnly locks the nameplate fields in a
 * property grid, while the status and live readings stay editable there. The class only holds
 * values and derives nothing from them.
 */
using System;
using System.ComponentModel;

namespace MelleTra.Models
{
    /// <summary>
    /// 水泵参数模型
    /// </summary>
    public class Pump : ModelBase
    {
        /// <summary>
        /// Getter-only example path that shows the addressing pattern; with no setter, neither code
        /// nor editors can change it.
        /// </summary>
        [DisplayName("设备地址")]
        public string DeviceAddress { get; } = "例:Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[0].Pump";

        [DisplayName("所属泵站")]
        [ReadOnly(true)]
        public string 所属泵站 { get; set; } = string.Empty;

        [DisplayName("资产编号")]
        [ReadOnly(true)]
        public string 资产编号 { get; set; } = string.Empty;

        [DisplayName("出厂编号")]
        [ReadOnly(true)]
        public string 出厂编号 { get; set; } = string.Empty;

        [DisplayName("规格型号")]
        [ReadOnly(true)]
        public string 规格型号 { get; set; } = string.Empty;

        [DisplayName("制造商")]
        [ReadOnly(true)]
        public string 制造商 { get; set; } = string.Empty;

        [DisplayName("设备状态")]
        public string 设备状态 { get; set; } = string.Empty;

        [DisplayName("额定扬程")]
        [ReadOnly(true)]
        public double RatedHead { get; set; }

        [DisplayName("额定流量")]
        [ReadOnly(true)]
        public double RatedFlowRate { get; set; }

        /// <summary>
        /// A live reading, so it is left editable, unlike the rated figures around it.
        /// </summary>
        [DisplayName("出水流量")]
        public double OutletFlowRate { get; set; }

        [DisplayName("设备类别")]
        [ReadOnly(true)]
        public string 设备类别 { get; set; } = string.Empty;

        [DisplayName("出厂日期")]
        [ReadOnly(true)]
        public DateTime? 出厂日期 { get; set; }

        [DisplayName("启用日期")]
        [ReadOnly(true)]
        public DateTime? 启用日期 { get; set; }

        [DisplayName("轴功率(KW)")]
        [ReadOnly(true)]
        public double 轴功率_KW { get; set; }

        [DisplayName("水泵扬程(m)")]
        [ReadOnly(true)]
        public double 水泵扬程_m { get; set; }

        [DisplayName("转速(rpm)")]
        [ReadOnly(true)]
        public int 转速_rpm { get; set; }

        [DisplayName("效率(%)")]
        [ReadOnly(true)]
        public double 效率_percent { get; set; }

        [DisplayName("气蚀裕量(m)")]
        [ReadOnly(true)]
        public double 气蚀裕量_m { get; set; }

        [DisplayName("水泵编号")]
        [ReadOnly(true)]
        public string 水泵编号 { get; set; } = string.Empty;
        [DisplayName("进口水压")]
        public double InletPressure { get; set; }
        [DisplayName("出口水压")]
        public double OutletPressure { get; set; }
        /// <summary>
        /// A new pump starts with rated head 50 and rated flow 800 rather than zero, so its ratings
        /// are nonzero until overwritten; live flow and both pressures start at zero.
        /// </summary>
        public Pump()
        {
            RatedHead = 50;
            RatedFlowRate = 800;
            OutletFlowRate = 0;
            InletPressure = 0;
            OutletPressure = 0;
        }
    }
}

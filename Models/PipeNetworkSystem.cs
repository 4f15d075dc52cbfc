using System.ComponentModel;
using MelleTra.Models;

namespace MelleTra.Models
{
    /// <summary>
    /// 管网监测系统
    /// </summary>
    [DisplayName("管网监测系统")]
    public class PipeNetworkSystem
    {
        /// <summary>
        /// 设备地址
        /// </summary>
        [DisplayName("设备地址")]
        public string DeviceAddress { get; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork";

        // 流量
        /// <summary>
        /// 管网A路瞬时流量
        /// </summary>
        [DisplayName("管网A路瞬时流量")]
        public double YangShuangLuFlowRate { get; set; }             // (m³/s)

        /// <summary>
        /// 管网B点瞬时流量
        /// </summary>
        [DisplayName("管网B点瞬时流量")]
        public double BaiMaDangFlowRate { get; set; }                // (m³/s)

        /// <summary>
        /// 管网C点DN700流量
        /// </summary>
        [DisplayName("管网C点DN700流量")]
        public double ShangQiaoDN700FlowRate { get; set; }          // (m³/s)

        /// <summary>
        /// 管网C点DN600流量
        /// </summary>
        [DisplayName("管网C点DN600流量")]
        public double ShangQiaoDN600FlowRate { get; set; }          // (m³/s)

        // 压力
        /// <summary>
        /// 监测点A压力
        /// </summary>
        [DisplayName("监测点A压力")]
        public double LiZiBaPressure { get; set; }          // (MPa)

        /// <summary>
        /// 监测点B压力
        /// </summary>
        [DisplayName("监测点B压力")]
        public double FengMingShanPressure { get; set; }      // (MPa)

        /// <summary>
        /// 监测点C压力
        /// </summary>
        [DisplayName("监测点C压力")]
        public double SanJiaoBeiPressure { get; set; }      // (MPa)

        /// <summary>
        /// 监测点D压力
        /// </summary>
        [DisplayName("监测点D压力")]
        public double YuBeiLuPressure { get; set; }         // (MPa)

        /// <summary>
        /// 监测点E压力
        /// </summary>
        [DisplayName("监测点E压力")]
        public double TianXingQiaoPressure { get; set; }    // (MPa)

        /// <summary>
        /// 管网A路压力
        /// </summary>
        [DisplayName("管网A路压力")]
        public double YangShuangLuPressure { get; set; }    // 管网A路        (MPa)

        /// <summary>
        /// 管网B点压力
        /// </summary>
        [DisplayName("管网B点压力")]
        public double BaiMaDangPressure { get; set; }       // 管网B点        (MPa)

        /// <summary>
        /// 管网C点DN600压力
        /// </summary>
        [DisplayName("管网C点DN600压力")]
        public double ShangQiaoDN600Pressure { get; set; }  // 管网C点DN600   (MPa)

        // 计算属性（只读）
        /// <summary>
        /// 管网A路净流量
        /// </summary>
        [DisplayName("管网A路净流量")]
        public double YangShuangLuNetFlow => YangShuangLuFlowRate;

        /// <summary>
        /// 管网C点总流量
        /// </summary>
        [DisplayName("管网C点总流量")]
        public double ShangQiaoTotalFlow => ShangQiaoDN700FlowRate + ShangQiaoDN600FlowRate;
    }
}

/*
 * Plain data class whose DisplayName captions differ from some property names, for example 工况
 * shows as 运行工况 and 典型R as 典型供需比. 典型R and 历史平均末端压力 are nullable, so a missing value stays null
 * rather than 0, and 工况 starts empty, not null.
 */
using System.ComponentModel;

namespace MelleTra.Models.View
{
    public class v_高二级_全局工况点
    {
        [DisplayName("运行工况")]
        public string 工况 { get; set; } = string.Empty;
        [DisplayName("出厂压力")]
        public double 压力 { get; set; }
        [DisplayName("出厂流量")]
        public double 流量 { get; set; }
        [DisplayName("阻力系数")]
        public double 阻力系数 { get; set; }
        [DisplayName("平衡压力")]
        public double 平衡压力 { get; set; }
        [DisplayName("偏差")]
        public double 偏差 { get; set; }
        [DisplayName("泵样本")]
        public int 泵样本 { get; set; }
        [DisplayName("阻力样本")]
        public int 阻力样本 { get; set; }
        [DisplayName("典型供需比")]
        public double? 典型R { get; set; }
        [DisplayName("历史平均末端压力")]
        public double? 历史平均末端压力 { get; set; }
    }
}

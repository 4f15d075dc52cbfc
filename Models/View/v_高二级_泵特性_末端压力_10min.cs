/*
 * Plain data class of eight settable properties and no logic. 运行工况 has no initializer and starts
 * null, and the numeric properties start at 0.
 */
namespace MelleTra.Models.View
{
    /// <summary>
    /// Column set matches v_lanmelio_泵特性_末端压力_10min exactly.
    /// </summary>
    public class v_高二级_泵特性_末端压力_10min
    {
        public double 末端压力区间 { get; set; }
        public string 运行工况 { get; set; }
        public int 样本数 { get; set; }
        public double 平均流量 { get; set; }
        public double 平均出水压力 { get; set; }
        public double 标准差 { get; set; }
        public double 最小流量 { get; set; }
        public double 最大流量 { get; set; }
    }
}

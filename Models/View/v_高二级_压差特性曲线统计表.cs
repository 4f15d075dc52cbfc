/*
 * Plain data class: a 工况 string, 压差区间, average flow and pressure, 样本数, and the flow minimum and
 * maximum.
 */
namespace MelleTra.Models.View
{
    public class v_高二级_压差特性曲线统计表
    {
        public string 工况 { get; set; }
        public double 压差区间 { get; set; }
        public double 平均流量 { get; set; }
        public double 平均压力 { get; set; }
        public int 样本数 { get; set; }
        public double 最小流量 { get; set; }
        public double 最大流量 { get; set; }
    }
}

/*
 * Plain data class holding double 水位区间, integer 运行台数 and 样本数, and four double flow statistics.
 */
namespace MelleTra.Models.View
{
    public class v_深井泵特征曲线统计表
    {
        public double 水位区间 { get; set; }
        public int 运行台数 { get; set; }
        public int 样本数 { get; set; }
        public double 平均流量 { get; set; }
        public double 标准差 { get; set; }
        public double 最小流量 { get; set; }
        public double 最大流量 { get; set; }
    }
}

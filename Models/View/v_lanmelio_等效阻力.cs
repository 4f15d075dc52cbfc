/*
 * Plain data class with settable properties only: a 工况 string, flow bounds 流量区间起始 to 流量区间结束, 样本数,
 * and four S statistics.
 */
namespace MelleTra.Models.View
{
    public class v_lanmelio_等效阻力
    {
        public string 工况 { get; set; }
        public double 流量区间起始 { get; set; }
        public double 流量区间结束 { get; set; }
        public int 样本数 { get; set; }
        public double 平均S { get; set; }
        public double 标准差 { get; set; }
        public double 最小S { get; set; }
        public double 最大S { get; set; }
    }
}

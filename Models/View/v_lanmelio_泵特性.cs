namespace MelleTra.Models.View
{
    /// <summary>
    /// Same shape as v_lanmelio_泵特性_末端压力, except that the bucket is 压力区间 rather than 末端压力区间.
    /// </summary>
    public class v_lanmelio_泵特性
    {
        public double 压力区间 { get; set; }
        public string 运行工况 { get; set; }
        public int 样本数 { get; set; }
        public double 平均流量 { get; set; }
        public double 平均出水压力 { get; set; }
        public double 平均用户用水量 { get; set; }
        public double 标准差 { get; set; }
        public double 最小流量 { get; set; }
        public double 最大流量 { get; set; }
        public double 典型R { get; set; }
        public string R区间 { get; set; }
    }
}

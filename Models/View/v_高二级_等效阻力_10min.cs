namespace MelleTra.Models.View
{
    /// <summary>
    /// Same fields as v_lanmelio_等效阻力. v_高二级_管网阻力 drops 工况 and adds 创建时间.
    /// </summary>
    public class v_高二级_等效阻力_10min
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

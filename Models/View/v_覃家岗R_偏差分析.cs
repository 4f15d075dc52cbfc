namespace MelleTra.Models.View
{
    /// <summary>
    /// Same fields as v_高二级R_偏差分析 plus R区间, but every figure except 样本数 is a double.
    /// </summary>
    public class v_覃家岗R_偏差分析
    {
        public string 工况 { get; set; }
        public int 样本数 { get; set; }
        public double 典型R { get; set; }
        public double 最小R { get; set; }
        public double 最大R { get; set; }
        public double R标准差 { get; set; }
        public double 平均出水流量 { get; set; }
        public double 平均出水压力 { get; set; }
        public double 平均末端压力 { get; set; }
        public double 平均用户用水量 { get; set; }
        public double R变异系数 { get; set; }
        public string R区间 { get; set; }
    }
}

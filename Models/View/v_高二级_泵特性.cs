/*
 * Plain data class. 创建时间 defaults to local DateTime.Now, taken when each instance is constructed,
 * unless a setter overwrites it afterwards.
 */
using System;

namespace MelleTra.Models.View
{
    public class v_高二级_泵特性
    {
        public DateTime 创建时间 { get; set; } = DateTime.Now;
        public double 压力区间 { get; set; }
        public string 运行工况 { get; set; }
        public int 样本数 { get; set; }
        public double 平均流量 { get; set; }
        public double 标准差 { get; set; }
        public double 最小流量 { get; set; }
        public double 最大流量 { get; set; }

    }
}

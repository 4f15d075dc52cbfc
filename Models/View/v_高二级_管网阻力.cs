/*
 * Plain data class of flow-interval bounds and S statistics. 创建时间 is stamped with local
 * DateTime.Now at construction unless it is set afterwards.
 */
using System;

namespace MelleTra.Models.View
{
    public class v_高二级_管网阻力
    {
        public DateTime 创建时间 { get; set; } = DateTime.Now;
        public double 流量区间起始 { get; set; }
        public double 流量区间结束 { get; set; }
        public int 样本数 { get; set; }
        public double 平均S { get; set; }
        public double 标准差 { get; set; }
        public double 最小S { get; set; }
        public double 最大S { get; set; }

    }
}

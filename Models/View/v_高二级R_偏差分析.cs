/*
 * Plain data class whose properties each carry a DisplayName equal to the property name, for
 * consumers that read that attribute. The R figures and pressures are decimal, but 平均出水流量 and
 * 平均用户用水量 are int, so any code that fills them from fractional values has to convert them
 * explicitly.
 */
using System.ComponentModel;

namespace MelleTra.Models.View
{
    public class v_高二级R_偏差分析
    {
        [DisplayName("工况")]
        public string 工况 { get; set; }

        [DisplayName("样本数")]
        public int 样本数 { get; set; }

        [DisplayName("典型R")]
        public decimal 典型R { get; set; }

        [DisplayName("最小R")]
        public decimal 最小R { get; set; }

        [DisplayName("最大R")]
        public decimal 最大R { get; set; }

        [DisplayName("R标准差")]
        public decimal R标准差 { get; set; }

        [DisplayName("平均出水流量")]
        public int 平均出水流量 { get; set; }

        [DisplayName("平均出水压力")]
        public decimal 平均出水压力 { get; set; }

        [DisplayName("平均末端压力")]
        public decimal 平均末端压力 { get; set; }

        [DisplayName("平均用户用水量")]
        public int 平均用户用水量 { get; set; }

        [DisplayName("R变异系数")]
        public decimal R变异系数 { get; set; }
    }
}

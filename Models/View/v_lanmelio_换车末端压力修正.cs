/*
 * Plain data class with settable properties and no logic: two 工况 strings, 区间编号, bounds 区间起 and
 * 区间止, 区间名, 样本数, 修正Δ and 数据来源.
 */
namespace MelleTra.Models.View
{
    public class v_lanmelio_换车末端压力修正
    {
        public string 上一工况 { get; set; }
        public string 当前工况 { get; set; }
        public int 区间编号 { get; set; }
        public double 区间起 { get; set; }
        public double 区间止 { get; set; }
        public string 区间名 { get; set; }
        public int 样本数 { get; set; }
        public double 修正Δ { get; set; }
        public string 数据来源 { get; set; }
    }
}

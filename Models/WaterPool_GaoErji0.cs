/*
 * Models the combined second-level pool between the station in ShenjingStation that feeds it and
 * the Gaoerji station that draws from it, in front of the 1# and 2# sub-pools. Its flows come from
 * the attached stations and its totals add up the sub-pools. Its level is the sub-pools' average
 * in History mode; otherwise it is rolled forward from the previous time slice's pool. The
 * references are excluded from JSON, so after deserialization they are null and the flows read 0
 * until they are reattached.
 */
using MelleTra.Models;
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    public class WaterPool_GaoErji0 : WaterPoolBase
    {
        /// <summary>
        /// Only the getter is overridden, so the value follows the attached station's outlet flow,
        /// or 0 when no station is attached.
        /// </summary>
        [DisplayName("上级泵站流量")]
        public override double UpperLevelFlowRate => ShenjingStation?.OutletFlowRate ?? 0;
        [DisplayName("下级泵站流量")]
        public override double LowerLevelFlowRate => GaoErjiStation?.OutletFlowRate ?? 0;

        /// <summary>
        /// 引用上级泵站，用于获取进水流量
        /// </summary>
        [JsonIgnore]
        public PumpStation? ShenjingStation { get; set; }

        /// <summary>
        /// 引用高二级泵站，用于获取出水流量
        /// </summary>
        [JsonIgnore]
        public Station_Gaoerji? GaoErjiStation { get; set; }

        /// <summary>
        /// 引用1#清水池，用于平均计算
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public WaterPool_GaoErji1? GaoErji1 { get; set; }

        /// <summary>
        /// 引用2#清水池，用于平均计算
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public WaterPool_GaoErji2? GaoErji2 { get; set; }

        /// <summary>
        /// 5000 equals the two 2500 sub-pool areas combined.
        /// </summary>
        [DisplayName("底面积（m²）")]
        public override double Area => 5000;


        [DisplayName("当前液位")]
        [TypeConverter(typeof(Tools.LiquidLevelConverter))]
        public override double LiquidLevel
        {
            get
            {
                // Example: sub-pools at 3.0 and 2.0 read 2.5. A missing sub-pool counts as 0, so
                // 3.0 alone reads 1.5.
                if (SliceName == "History")
                {
                    // 历史模式：返回1#和2#清水池的平均值
                    double level1 = GaoErji1?.LiquidLevel ?? 0;
                    double level2 = GaoErji2?.LiquidLevel ?? 0;
                    return (level1 + level2) / 2;
                }
                else
                {
                    // Recursive: the previous slice's pool computes its own level the same way, so
                    // a read walks back slice by slice until no earlier slice or pool exists, then
                    // uses the stored base value. Example: previous level 2.0 with 1200 in and 700
                    // out gives 2.0 + 500 / 5000 = 2.1.
                    var prevSlice = GetCurrentSlice(SliceIndex - 1);
                    if (prevSlice != null)
                    {
                        var prevPool = prevSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;
                        if (prevPool != null)
                        {
                            // 当前液位 = 上一时间片 + (上级泵站流量 - 下级泵站流量) / 底面积
                            return prevPool.LiquidLevel + (prevPool.FlowDifference / Area);
                        }
                    }
                    return base.LiquidLevel;
                }
            }
            set
            {
                // Both sub-pools get the same value, so their History-mode average reads back as
                // that value. The pool keeps it too, as a plan's first slice reads its own level.
                if (GaoErji1 != null && GaoErji2 != null)
                {
                    GaoErji1.LiquidLevel = value;
                    GaoErji2.LiquidLevel = value;
                    base.LiquidLevel = value;
                }
                else
                {
                    base.LiquidLevel = value;
                }
            }
        }


        [DisplayName("设备地址")]
        public override string DeviceAddress { get; set; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji0";

        /// <summary>
        /// Sums only the sub-pools, ignoring this pool's own Capacity; a missing sub-pool adds 0.
        /// </summary>
        [DisplayName("总现存水量")]
        public override double TotalStoredVolume => (GaoErji1?.StoredVolume ?? 0) + (GaoErji2?.StoredVolume ?? 0);

        [DisplayName("总可存水量")]
        public override double TotalAvailableCapacity => (GaoErji1?.AvailableCapacity ?? 0) + (GaoErji2?.AvailableCapacity ?? 0);
    }
}

/*
 * Clear-water pool whose 3500 area equals the two 1750-area sub-pools it can reference. When both
 * sub-pool references are set, it reports their average level and combined capacity; otherwise it
 * reports its own values.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    [DisplayName("三级供水C清水池")]
    public class WaterPool_LiShuwan0 : WaterPoolBase
    {
        /// <summary>
        /// JsonIgnore keeps these station and sub-pool references out of Newtonsoft serialization,
        /// so they are not restored from JSON.
        /// </summary>
        [JsonIgnore]
        public Station_Gaoerji? GaoErjiStation { get; set; }  // 高二级水厂供水站引用
        
        [JsonIgnore]
        public PumpStation? LiShuwanStation { get; set; }
        [JsonIgnore]
        public WaterPool_LiShuwan1? LiShuwan1 { get; set; }
        [JsonIgnore]
        public WaterPool_LiShuwan2? LiShuwan2 { get; set; }

        public override double Area => 3500;
        [DisplayName("设备地址")]
        public override string DeviceAddress { get; set; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.LiShuwan0";

        /// <summary>
        /// 获取聚合后的液位（LiShuwan1和LiShuwan2的平均值）
        /// </summary>
        public double GetAggregatedLevel()
        {
            // Both sub-pools are needed: levels 2.4 and 2.8 give 2.6, and if either is missing the
            // pool's own level is returned.
            if (LiShuwan1 != null && LiShuwan2 != null)
            {
                return (LiShuwan1.LiquidLevel + LiShuwan2.LiquidLevel) / 2.0;
            }
            return LiquidLevel; // 返回自身液位
        }

        /// <summary>
        /// 获取聚合后的容量（LiShuwan1和LiShuwan2的总和）
        /// </summary>
        public double GetAggregatedCapacity()
        {
            if (LiShuwan1 != null && LiShuwan2 != null)
            {
                return LiShuwan1.Capacity + LiShuwan2.Capacity;
            }
            return Capacity; // 返回自身容量
        }
    }
}

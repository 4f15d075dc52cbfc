/*
 * Stands for two linked pools. When both are linked, the level reads as the plain mean of one
 * pool's level and the other's aggregated level, writes go to both, and capacity is their sum.
 * With either one missing, level and capacity fall back to this pool's own values.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    [DisplayName("三级清水池")]
    public class WaterPool_ThirdLevel0 : WaterPoolBase
    {
        [JsonIgnore]
        public Station_Gaoerji? GaoErjiStation { get; set; }

        [JsonIgnore]
        public WaterPool_QinJiaGang? QinJiaGang { get; set; }
        [JsonIgnore]
        public WaterPool_LiShuwan0? LiShuwan0 { get; set; }
        [JsonIgnore]
        public PumpStation? ThirdLevelStation { get; set; }

        public override double Area => 8000;

        [DisplayName("当前液位")]
        [TypeConverter(typeof(Tools.LiquidLevelConverter))]
        public override double LiquidLevel
        {
            get => GetAggregatedLevel();
            set
            {
                // Both pools get the same value, so reading back returns it. If only one is
                // linked, neither is written.
                if (QinJiaGang != null && LiShuwan0 != null)
                {
                    QinJiaGang.LiquidLevel = value;
                    LiShuwan0.LiquidLevel = value;
                }
                else
                {
                    base.LiquidLevel = value;
                }
            }
        }

        public double GetAggregatedLevel()
        {
            if (QinJiaGang != null && LiShuwan0 != null)
            {
                // The mean is not weighted by area or capacity. Example: 3.0 and 4.0 give 3.5.
                return (QinJiaGang.LiquidLevel + LiShuwan0.GetAggregatedLevel()) / 2.0;
            }
            return base.LiquidLevel;
        }

        public double GetAggregatedCapacity()
        {
            if (QinJiaGang != null && LiShuwan0 != null)
            {
                // Falls back to this pool's own Capacity only when a partner is missing, the same
                // rule the level uses.
                return QinJiaGang.Capacity + LiShuwan0.Capacity;
            }
            return Capacity;
        }

        [DisplayName("总现存水量")]
        public override double TotalStoredVolume => (QinJiaGang?.StoredVolume ?? 0) + (LiShuwan0?.StoredVolume ?? 0);
        [DisplayName("总可存水量")]
        public override double TotalAvailableCapacity => (QinJiaGang?.AvailableCapacity ?? 0) + (LiShuwan0?.AvailableCapacity ?? 0);
        [DisplayName("设备地址")]
        public override string DeviceAddress => "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.ThirdLevel0";
    }
}

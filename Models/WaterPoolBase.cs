/*
 * Models a clear-water pool as a level-based store. Stored volume and remaining room scale
 * linearly with liquid level against the capacity reached at MaxLevel, and the level change is
 * inflow minus outflow over the floor area. Level, area, flows and address are virtual so each
 * concrete pool can bind them to its own stations or sub-pools. Two lookups walk the shared Group
 * tree to the first first-level and second-level stations.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    [DisplayName("水池")]
    public class WaterPoolBase : ModelBase
    {
        /// <summary>
        /// The null-conditional steps guard only against null lists, not empty ones, and "as" gives
        /// null when the station at index 0 is of another type.
        /// </summary>
        [DisplayName("二级供水泵站")]
        public PumpStation Gaoerji => Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] as Station_Gaoerji;

        [DisplayName("一级供水泵站")]
        public Station_Shenjing shenjing => Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;

        [DisplayName("水池ID")]
        [Browsable(false)]
        public string ID { get; set; } = string.Empty;

        [DisplayName("设备地址")]
        public virtual string DeviceAddress { get; set; } = string.Empty;

        [DisplayName("水池名称")]
        public string Name { get; set; } = string.Empty;

        [DisplayName("当前液位")]
        [TypeConverter(typeof(Tools.LiquidLevelConverter))]
        public virtual double LiquidLevel { get; set; } = 2;

        [DisplayName("最高液位")]
        [TypeConverter(typeof(Tools.LiquidLevelConverter))]
        public double MaxLevel { get; set; } = 3.8;

        [DisplayName("最低液位")]
        [TypeConverter(typeof(Tools.LiquidLevelConverter))]
        public double MinLevel { get; set; } = 0.5;

        [DisplayName("容量")]
        public double Capacity { get; set; }

        [DisplayName("底面积")]
        public virtual double Area { get; set; }

        [DisplayName("水量现存")]
        public double StoredVolume
        {
            get
            {
                // Example: Capacity 10000, MaxLevel 3.8 and LiquidLevel 2 give 2 × 10000 / 3.8 ≈
                // 5263. A MaxLevel of 0 or below returns 0 instead of dividing, and a Capacity
                // left at 0 also yields 0.
                return MaxLevel > 0 ? LiquidLevel * (Capacity / MaxLevel) : 0;
            }
        }

        [DisplayName("水量可存")]
        public double AvailableCapacity
        {
            get
            {
                // On the same scale, (3.8 − 2) × 10000 / 3.8 ≈ 4737, so stored plus available
                // equals Capacity. A level above MaxLevel makes this negative.
                return MaxLevel > 0 ? (MaxLevel - LiquidLevel) * (Capacity / MaxLevel) : 0;
            }
        }

        [DisplayName("液位变化")]
        [TypeConverter(typeof(Tools.LiquidLevelConverter))]
        public virtual double LiquidLevelChange
        {
            // Area is 0 in this base class, so the double division gives infinity or NaN rather
            // than an exception; the subclasses shown override Area with a fixed value.
            get
            {
                // (进水流量 - 出水流量) / 底面积
                return (UpperLevelFlowRate - LowerLevelFlowRate) / Area;
            }
        }

        [DisplayName("上级泵站流量")]
        public virtual double UpperLevelFlowRate { get; set; }

        [DisplayName("下级泵站流量")]
        public virtual double LowerLevelFlowRate { get; set; }

        [DisplayName("上下级流量差")]
        public virtual double FlowDifference => UpperLevelFlowRate - LowerLevelFlowRate;

        /// <summary>
        /// 获取上游泵站总出水量
        /// </summary>
        [DisplayName("上游泵站总出水量")]
        protected virtual double GetUpstreamFlowRate()
        {
            return 0;
        }

        /// <summary>
        /// 获取下游泵站总出水量
        /// </summary>
        [DisplayName("下游泵站总出水量")]
        protected virtual double GetDownstreamFlowRate()
        {
            return 0;
        }

        /// <summary>
        /// By default these totals cover this pool alone; a pool that aggregates sub-pools
        /// overrides both.
        /// </summary>
        [DisplayName("总现存水量")]
        public virtual double TotalStoredVolume => StoredVolume;

        [DisplayName("总可存水量")]
        public virtual double TotalAvailableCapacity => AvailableCapacity;

        [DisplayName("运行状态")]
        public bool IsRunning { get; set; } = true;
    }
}

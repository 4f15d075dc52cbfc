/*
 * Models a pump station inside a time-sliced supply plan. It holds measured and original supply
 * values, station parameters and a unit list, and derives running counts, load rates, supply
 * intensity and electricity price from them. A station finds its own slice by searching for the
 * one whose first chain holds this exact instance, and that lookup feeds the price, the time
 * manager, end pressure and plan context. Changing the combo runs UpdateStationData; when the
 * station sits in a future plan, it also copies four fixed stations' unit states and combo into
 * every later row, then recalculates the Gaoerji liquid level. A static depth counter stops nested
 * combo changes from restarting this chain, and subclasses override UpdateStationData, Combo and
 * the usage and load properties.
 */
using MelleTra.DataLoader;
using MelleTra.Models;
using MelleTra.Tools;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using static MelleTra.Models.Pump;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

namespace MelleTra.Models
{
    public class PumpStation : ModelBase
    {
        // 机泵启停工况
        private string _combo;

        [DisplayName("机组总数")]
        public int UnitTotalCount
        {
            // A null UnitList gives 0 instead of throwing.
            get { return UnitList?.Count ?? 0; }
        }
        [DisplayName("当前机组运行编号")]
        public string RunningUnitIds
        {
            get
            {
                string separator = "、";
                // Units 1 and 3 running give "1#、3#"; no running units or a null list give an
                // empty string.
                return string.Join(separator, UnitList?.Where(u => u.IsRunning)
                    .Select(u => u.UnitId.ToString() + "#") ?? Enumerable.Empty<string>());
            }
        }
        [DisplayName("当前机组运行台数")]
        [Browsable(false)]
        public double RunningUnits
        {
            // Counts running units but returns them as a double; subclasses cast it back to int.
            get { return UnitList.Count(u => u.IsRunning); }
        }
        #region 供水数据
        [DisplayName("出水流量")]
        public virtual double OutletFlowRate { get; set; }

        [DisplayName("当前+下一小时出水量")]
        [JsonIgnore]
        public double 当前加下一小时出水量
        {
            get
            {
                // This adds the outlet flow of the station with this one's name in the next slice.
                // It adds 0 when there is no next slice or no such station.
                var chain = GetCurrentSlice(SliceIndex + 1)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                var next = new[] { chain?.FirstLevel, chain?.SecondLevel, chain?.ThirdLevel }
                    .SelectMany(level => level?.Stations ?? new List<PumpStation>()).FirstOrDefault(s => s?.StationName == StationName);
                return OutletFlowRate + (next?.OutletFlowRate ?? 0);
            }
        }
        [DisplayName("出水压力")]
        public double OutletPressure { get; set; }

        [DisplayName("末端压力")]
        public double EndPressure { get; set; }
        [DisplayName("末端流量")]
        public double EndFlowRate { get; set; }

        [DisplayName("进水流量")]
        public double InletFlowRate { get; set; }

        [DisplayName("进水压力")]
        public double InletPressure { get; set; }

        [DisplayName("瞬时功率")]
        public double Power { get; set; }
        [DisplayName("单位电耗")]
        public double UnitPowerConsumption { get; set; }

        [DisplayName("累计用电量")]
        [Browsable(false)]
        public virtual double TotalPowerUsage { get; set; }

        [DisplayName("模拟用电量")]
        public virtual double SimulatedPowerUsage  { get => 0; }

        [DisplayName("机组效率")]
        public double Efficiency { get; set; }


        [DisplayName("小时电费")]
        [Browsable(false)]
        public double HourlyElectricityCost { get; set; }
        [DisplayName("千吨水电费")]
        [Browsable(false)]
        public double CostPerThousandTons { get; set; }
        [DisplayName("综合效率评分")]
        [Browsable(false)]
        public double EfficiencyScore { get; set; }

        [DisplayName("当前电价")]
        public double ElectricityPrice => ElectricityPriceHelper.GetPrice(GetCurrentTimeSlice()?.DataTime ?? SliceTime.Effective);

        [DisplayName("当前电费")]
        public double CurrentElectricityCost => ElectricityPrice * SimulatedPowerUsage;

        [DisplayName("去年同月分时平均流量")]
        [Browsable(false)]
        public double LastYearMonthAverage { get; set; }

        [DisplayName("去年同日前后N天分时平均流量")]
        [Browsable(false)]
        public double LastYearNearDateAverage { get; set; }

        [DisplayName("去年同日前后N天分时平均压力")]
        [Browsable(false)]
        public double LastYearNearDateAveragePressure { get; set; }

        [DisplayName("去年同日分时值")]
        [Browsable(false)]
        public double LastYearSameDayValue
        {
            get; set;
        }
        /// <summary>
        /// 原始出水流量
        /// </summary>
        [DisplayName("原始出水流量")]
        [Browsable(false)]
        public double OriginalOutletFlowRate { get; set; }

        /// <summary>
        /// 原始出水压力
        /// </summary>
        [DisplayName("原始出水压力")]
        [Browsable(false)]
        public double OriginalOutletPressure { get; set; }

        /// <summary>
        /// 原始进水压力
        /// </summary>
        [DisplayName("原始进水压力")]
        [Browsable(false)]
        public double OriginalInletPressure { get; set; }

        /// <summary>
        /// 原始末端压力
        /// </summary>
        [DisplayName("原始末端压力")]
        [Browsable(false)]
        public double OriginalEndPressure { get; set; }

        /// <summary>
        /// 原始末端流量
        /// </summary>
        [DisplayName("原始末端流量")]
        [Browsable(false)]
        public double OriginalEndFlowRate { get; set; }

        /// <summary>
        /// 原始阻力系数
        /// </summary>
        [DisplayName("原始阻力系数")]
        [Browsable(false)]
        public double Original_S0 { get; set; }
        #endregion

        // 机组列表转换器：箭头展开，集合项就地编辑
        public class PumpUnitListConverter : ExpandableObjectConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // Shows a one-line summary such as "机组列表 [4 台]" in the grid; other conversions go
                // to ExpandableObjectConverter so the list can still be expanded.
                if (destinationType == typeof(string) && value is System.Collections.Generic.List<PumpUnit> units)
                {
                    return $"机组列表 [{units.Count} 台]";
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        [DisplayName("泵站名称")]
        public string StationName { get; set; } = string.Empty;
        [Browsable(false)]
        public PumpStationChain Chain { get; set; }

        [DisplayName("当前机组运行工况")]
        public virtual string Combo
        {
            get { return _combo; }
            set
            {
                // Writing the same text again does nothing, so no recalculation or propagation
                // runs.
                if (_combo == value) return;

                _combo = value;
                HandleComboChanged();
            }
        }

        /// <summary>
        /// Static, so it is shared by every station instance: while any station propagates, combo
        /// changes on all stations are stored but do not rerun HandleComboChanged.
        /// </summary>
        private static int _comboPropagationDepth;

        /// <summary>
        /// 为由机组状态算出工况的泵站设定工况：按工况文本（"0"、"N台"、"N大"、"N小"、"N大M小"）
        /// 按列表顺序让前 N 台 isBig 机组与前 M 台 isSmall 机组运行，其余停机，再重算并传播。
        /// 写入当前已显示的工况不算改变，即使保存的工况文本因机组被直接启停而已过时。
        /// </summary>
        protected void SetComboSwitchingUnits(string combo, Func<PumpUnit, bool> isBig, Func<PumpUnit, bool> isSmall)
        {
            if (combo == Combo) return;
            // The text "2台" or "2" gives big 2; "1大2小" gives big 1 and small 2; "3小" gives small 3
            // only. Text that does not match leaves the units untouched but is still stored below.
            var match = System.Text.RegularExpressions.Regex.Match(combo ?? "", @"^(?:(\d+)[大台]?)?(?:(\d+)小)?$");
            if (!string.IsNullOrEmpty(combo) && match.Success && UnitList != null)
            {
                int big = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : 0;
                int small = match.Groups[2].Success ? int.Parse(match.Groups[2].Value) : 0;
                foreach (var unit in UnitList)
                {
                    // The post-decrement compares the old count: with big 2, the first two big
                    // units run (2>0, 1>0), and every later big unit stops (0>0 is false). Units
                    // that are neither big nor small keep their state.
                    if (isBig(unit)) unit.IsRunning = big-- > 0;
                    else if (isSmall(unit)) unit.IsRunning = small-- > 0;
                }
            }
            // Writes the field instead of the setter so the setter's equality check is skipped and
            // HandleComboChanged runs exactly once here.
            _combo = combo;
            HandleComboChanged();
        }

        private void HandleComboChanged()
        {
            // 忽略计算过程中的派生赋值，避免递归
            if (_comboPropagationDepth > 0) return;

            // Recalculates this station first, so the values copied into later rows reflect the
            // new combo.
            UpdateStationData();

            // A station outside every future plan (history, for example) only refreshes the liquid
            // level; nothing is propagated.
            if (!TryFindCurrentPlanContext(out var currentPlan, out var currentIndex))
            {
                SliceCalculator.CalculateGaoErjiLiquidLevel();
                return;
            }

            // Raising the depth makes Combo writes made during propagation skip this handler, and
            // finally lowers it again even if propagation throws.
            _comboPropagationDepth++;
            try
            {
                PropagateComboToFutureSlicesSilently(currentPlan, currentIndex);
                SliceCalculator.CalculateGaoErjiLiquidLevel();
            }
            finally
            {
                _comboPropagationDepth--;
            }
        }

        /// <summary>
        /// 当前方案中，手动改过某个泵站后，把当前这一行之后每一行的关键泵站工况都覆盖为该值。
        /// 本方法不能再触发后续刷新，只能静默写入。
        /// </summary>
        private void PropagateComboToFutureSlicesSilently(TimeManager currentPlan, int currentIndex)
        {
            // The four stations are always read from the current row, whichever station triggered
            // the change, so all four are copied forward together.
            BaseTimeSlice currentBaseSlice = currentPlan[currentIndex];
            PumpStationChain currentChain = currentBaseSlice?.Group?.CompanyList?[0]
                ?.WaterFactoryList?[0]
                ?.PumpStationChain?[0];

            if (currentChain == null)
                return;

            // Stations are picked by fixed position; an `as` cast yields null when the type
            // differs, and the copy then skips that station.
            var currentGaoLevel = currentChain.SecondLevel?.Stations?[0] as Station_Gaoerji;
            var currentShenjing = currentChain.FirstLevel?.Stations?[0] as Station_Shenjing;
            var currentHan = currentChain.SecondLevel?.Stations?[1] as StationLevel_2_Hanlevel2;
            var currentQin = currentChain.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;

            // With currentIndex 3 and SliceCount 6, rows 4 and 5 are overwritten.
            for (int i = currentIndex + 1; i < currentPlan.SliceCount; i++)
            {
                BaseTimeSlice baseSlice = currentPlan[i];
                PumpStationChain chain = baseSlice?.Group?.CompanyList?[0]
                    ?.WaterFactoryList?[0]
                    ?.PumpStationChain?[0];

                if (chain == null)
                    continue;

                var nextGaoLevel = chain.SecondLevel?.Stations?[0] as Station_Gaoerji;
                var nextShenjing = chain.FirstLevel?.Stations?[0] as Station_Shenjing;
                var nextHan = chain.SecondLevel?.Stations?[1] as StationLevel_2_Hanlevel2;
                var nextQin = chain.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;

                CopyStationStateSilently(currentGaoLevel, nextGaoLevel);
                CopyStationStateSilently(currentShenjing, nextShenjing);
                CopyStationStateSilently(currentHan, nextHan);
                CopyStationStateSilently(currentQin, nextQin);

                // 深井按新的机组状态重新计算
                nextShenjing?.UpdateStationData();
            }

            // 只把“当前行的下一小时”再补一次并计算
            if (currentIndex + 1 < currentPlan.SliceCount)
            {
                // Only the row right after the current one gets its Gaoerji and QinJiaGang
                // stations recalculated; later rows keep copied states without recalculating those
                // two.
                BaseTimeSlice nextBaseSlice = currentPlan[currentIndex + 1];
                PumpStationChain nextChain = nextBaseSlice?.Group?.CompanyList?[0]
                    ?.WaterFactoryList?[0]
                    ?.PumpStationChain?[0];

                (nextChain?.SecondLevel?.Stations?[0] as Station_Gaoerji)?.UpdateStationData();
                (nextChain?.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang)?.UpdateStationData();
            }
        }

        /// <summary>
        /// 静默复制状态，不触发 Combo setter
        /// </summary>
        private void CopyStationStateSilently(PumpStation source, PumpStation target)
        {
            if (source == null || target == null)
                return;

            // Copies by index up to the shorter list; extra target units keep their own running
            // state.
            for (int i = 0; i < source.UnitList.Count && i < target.UnitList.Count; i++)
            {
                target.UnitList[i].IsRunning = source.UnitList[i].IsRunning;
            }

            // 直接写私有字段，绕过 setter，避免连锁刷新
            target._combo = source.Combo;
        }
        #region 参数
        [DisplayName("阻力系数S")]
        [Browsable(false)]
        public virtual double S0 { get => _s0; set => _s0 = value; }

        [DisplayName("S 同效阻力值")]
        public string S0_Display
        {
            // The default 1e-9 prints as "0.0000000010".
            get => S0.ToString("F10"); // 根据精度要求保留小数点后10位
        }

        [DisplayName("R 供水强度")]
        public virtual double R => ZoneWaterUsage <= 0 ? 1 : OutletFlowRate / ZoneWaterUsage;

        [DisplayName("原始供需比 供水强度(基准)")]
        [Browsable(false)]
        public double Original_R => OriginalOutletFlowRate <= 0 || ZoneWaterUsage <= 0 ? 1 : OriginalOutletFlowRate / ZoneWaterUsage;

        public int GetPlanSliceFlowRounded(int intervalMinutes)
        {
            // Scales the rate by intervalMinutes/60: 3500 with 15 minutes gives 875; Math.Round
            // without a mode rounds .5 to the nearest even number.
            return (int)Math.Round(OutletFlowRate / 60 * intervalMinutes, 0);
        }
        /// <summary>
        /// Backing field for S0.
        /// </summary>
        private double _s0 = 1e-9;

        [DisplayName("实时运行额定流量")]
        // 运行中机泵的额定水量之和。
        public double RunningRatedFlow
        {
            get
            {
                // A null or empty list gives 0, and FlowLoadRate then returns its own fallback.
                if (UnitList == null || UnitList.Count == 0) return 0;
                double sum = 0;
                foreach (var u in UnitList)
                {
                    // Units without a Pump add nothing even when running.
                    if (u.IsRunning && u.Pump != null) sum += u.Pump.RatedFlowRate;
                }
                return sum;
            }
        }

        [DisplayName("φ 机组流量负荷率")]
        [Description("φ 流量负荷率 = 额定水量 / 出水量。λ > 1：堵水，出水量小 ；λ < 1：缺水，出水量大；λ = 1：最佳")]
        public virtual double FlowLoadRate
        {
            get
            {
                // This returns 0 when no running unit has a rated flow or the outlet reads 0. For
                // example, rated 4000 and outlet 3500 give about 1.14.
                if (RunningRatedFlow <= 0 || OutletFlowRate == 0) return 0;
                return RunningRatedFlow / OutletFlowRate;
            }
        }
        #endregion
        /// <summary>
        /// 出水流量数据状态：true - 异常，false - 正常
        /// </summary>
        [DisplayName("出水流量数据状态")]
        [Browsable(false)]

        [TypeConverter(typeof(BoolToStatusConverter))]
        public bool IsOutletFlowRateAbnormal { get; set; } = false;

        // 状态转换器
        public class BoolToStatusConverter : BooleanConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string) && value is bool)
                    return (bool)value ? "机组切换中" : "正常";
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        // 更新泵站数据
        public virtual void UpdateStationData()
        {
            // The base only writes a debug line; subclasses supply the real calculation, which
            // HandleComboChanged and propagation call.
            Debug.WriteLine("[基类PumpStation] UpdateStationData调用");
        }

        /// <summary>
        /// 获取当前站点所属切片对应的 TimeManager（历史或计划）
        /// </summary>
        [DisplayName("时间管理器")]
        [JsonIgnore]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public TimeManager CurrentTimeManager
        {
            get
            {
                // 1. 获取当前切片（泵站所属的切片）
                var currentSlice = GetCurrentTimeSlice();
                // Null when no slice holds this exact station instance.
                if (currentSlice == null) return null;


                // 2. 分析切片名，确定是历史还是计划
                string sliceName = currentSlice.SliceName;
                // The slice name decides the manager: "History" maps to the history store, a
                // "Plan_" prefix to the future plan of that name, and any other name gives null.
                if (sliceName == "History")
                    return DataCube.History;
                if (sliceName?.StartsWith("Plan_") == true)
                    return DataCube.Future.GetPlan(sliceName);
                return null;
            }
        }
        [DisplayName("当前切片前缀")]
        [JsonIgnore]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BaseTimeSlice CurrentSlice
        {
            get
            {
                return GetCurrentSlice(SliceIndex);
            }
        }


        // 判断切片是否包含当前站点
        private bool IsContainedInSlice(BaseTimeSlice slice)
        {
            // Only the first company, first water factory and first chain are searched.
            var chain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
            if (chain == null) return false;

            return ContainsStation(chain.FirstLevel?.Stations)
                || ContainsStation(chain.SecondLevel?.Stations)
                || ContainsStation(chain.ThirdLevel?.Stations);
        }
        /// <summary>
        /// 获取包含当前站点的切片
        /// </summary>
        public BaseTimeSlice GetCurrentTimeSlice()
        {
            // Returns the first slice that SliceWalker.FindFirst reports as holding this instance.
            return SliceWalker.FindFirst(IsContainedInSlice);
        }

        /// <summary>
        /// 获取当前站点在计划中的切片位置
        /// </summary>
        protected int GetStationIndexInPlan(TimeManager plan)
        {
            // Uses the same containment test as GetCurrentTimeSlice, applied inside one plan.
            return SliceWalker.FindIndexInPlan(plan, IsContainedInSlice);
        }

        private bool ContainsStation(System.Collections.Generic.IList<PumpStation> stations)
        {
            if (stations == null) return false;

            for (int i = 0; i < stations.Count; i++)
            {
                // Compares references, so a copy with equal values in another slice does not count
                // as this station.
                if (ReferenceEquals(stations[i], this))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 查找当前站在未来计划中所属的 TimeManager 和切片索引。
        /// 依据：任意位置只要包含当前站点。
        /// </summary>
        protected bool TryFindCurrentPlanContext(out TimeManager currentPlan, out int currentIndex)
        {
            // Reports false when no future plan holds this instance; HandleComboChanged then skips
            // propagation.
            return SliceWalker.TryFindInFuturePlans(IsContainedInSlice, out currentPlan, out currentIndex);
        }

        protected virtual double GetCurrentEndPressure()
        {
            try
            {
                var currentSlice = GetCurrentTimeSlice();
                var chain = currentSlice?.Group?.CompanyList?[0]
                    ?.WaterFactoryList?[0]
                    ?.PumpStationChain?[0];

                // Falls back to 0.25 when there is no slice or chain.
                return chain?.SecondLevelEndPressure ?? 0.25;
            }
            catch
            {
                // Any exception during the lookup also gives 0.25.
                return 0.25;
            }
        }
        public bool TryFindInPlan(TimeManager plan)
        {
            // True when any slice of the given plan holds this instance.
            return SliceWalker.ExistsInPlan(plan, IsContainedInSlice);
        }
        /// <summary>
        /// 判断当前站点是否在未来计划切片中
        /// </summary>
        protected bool IsInPlanSlice()
        {
            // Checks every future plan with the same containment test.
            return SliceWalker.ExistsInAnyFuturePlan(IsContainedInSlice);
        }

        #region 设备属性
        [DisplayName("设备地址")]
        public virtual string DeviceAddress
        {
            // The base has no address; subclasses return their path in the group hierarchy.
            get { return string.Empty; }
        }
        public virtual PLCBase_1 PLC_01 { get; set; }
        public virtual PLCBase_2 PLC_02 { get; set; }
        #endregion

        #region 机泵配置— 站级固定
        [DisplayName("供水链名称")]
        [Browsable(false)]
        public string ChainName { get; set; } = string.Empty;
        [DisplayName("加压站级别")]
        public string PressStationLevel { get; set; } = string.Empty;

        // 机组列表（纯数据，无计算）—— 箭头点开就地编辑集合项
        [DisplayName("机组列表")]
        [TypeConverter(typeof(PumpUnitListConverter))]
        public System.Collections.Generic.List<PumpUnit> UnitList { get; set; } = new List<PumpUnit>();

        [DisplayName("原始工况")]
        [Browsable(false)]
        public string OriginalCombo { get; set; } = string.Empty;
        #endregion End

        #region 真实感官的供水数据

        // 供水数据
        [DisplayName("用户用水量")]
        public virtual double ZoneWaterUsage { get; set; } = 0;
        /// <summary>
        /// 虚拟水量 - 节点B（水厂出水）
        /// </summary>
        [Browsable(false)]
        public virtual double ZoneWaterUsage_B { get; set; } = 0;
        /// <summary>
        /// 虚拟水量 - 节点C（管网末端）
        /// </summary>
        [Browsable(false)]
        public virtual double ZoneWaterUsage_C { get; set; } = 0;
        /// <summary>
        /// Plain stored value with no calculation in this class.
        /// </summary>
        [DisplayName("目标水量")]
        public virtual double TargetFlow { get; set; } = 0;

        public virtual double LastYearZoneWaterUsage { get; set; } = 0;
        #endregion
    }
}

/*
 * Acts as the controller for the deep-well pump station that fills the pool ahead of the
 * second-level station, and decides each cycle how many pumps should run. Compute first forecasts
 * the pool level. It then either takes the operator's manual count or, in auto mode, spreads the
 * required volume over the regulating window by electricity price, checks the first slice against
 * the pool's level band and clamps it to the unit limits, storing the result in FinalRunningCount.
 * WriteAO turns that count into an outlet flow and a set of running units. RunAcrossAllSlices
 * steps the controller through every slice of the future plan in time order, carrying each slice's
 * end level into the next slice's pool. Compute also back-calculates safe starting-level ranges
 * for the 0:00 and 20:00 slices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using MelleTra.DataLoader;
using MelleTra.Tools;

namespace MelleTra.Models
{
    /// <summary>
    /// Every flow this controller produces is a whole number of pumps times the nameplate flow. All
    /// water balance uses the pool reached through this instance's own Group chain.
    /// </summary>
    [DisplayName("深井PLC 01")]
    public class Station_Shenjing_PLC_1 : PLCBase_1
    {
        /// <summary>
        /// One slot of the price schedule: the plan slice it maps to, that slice's second-level
        /// outflow and price, and the unit count proposed for it. The count starts at MinUnitLimit
        /// and the greedy pass raises it one unit at a time.
        /// </summary>
        internal class SliceScheduleContext
        {
            public int SliceIndex { get; set; }
            public double GaoErJiFlow { get; set; }
            public double ElectricityPrice { get; set; }
            public int ProposedRunningCount { get; set; }
        }

        /// <summary>
        /// Nameplate flow per pump. GetFlowByCount multiplies by it, so 2 pumps give 7000.
        /// </summary>
        private const double 单台铭牌流量 = 3500.0;

        // ── 护栏校验（可追溯） ─────────────────────────────
        private void 护栏校验并修正(ref int 台数, out string 消息)
        {
            int 原始 = 台数;
            // A count whose one-slice forecast already lies inside the level band is returned
            // untouched with an empty message.
            if (下一片安全(台数))
            {
                消息 = "";
                return;
            }

            double 下一片水位 = 预估下一片水位(台数);

            // Below MinLevel the count climbs until one more unit would land in range, then takes
            // that unit, stopping at MaxUnitLimit. Example: with Area 10000, level 3.0, downstream
            // 7000 and MinLevel 2.8, 1 unit forecasts 3.0+(3500-7000)/10000=2.65, so the count
            // moves to 2 units, which forecast 3.0 and are safe.
            if (下一片水位 < MinLevel)
            {
                while (台数 < MaxUnitLimit && !下一片安全(台数 + 1)) 台数++;
                if (台数 < MaxUnitLimit && 下一片安全(台数 + 1)) 台数++;

                // If even MaxUnitLimit leaves the forecast out of range, the count stays at the
                // limit and the message becomes an alarm carrying the level forecast at that
                // count.
                消息 = 下一片安全(台数)
                    ? $"护栏加机 | 原{原始}台→{台数}台 | 下一片将打空({下一片水位:F2}<{MinLevel:F2})"
                    : $"护栏告警 | 拉满{台数}台仍打空 | 下一片: {预估下一片水位(台数):F2}m";
            }
            else if (下一片水位 > MaxLevel)
            {
                while (台数 > MinUnitLimit && !下一片安全(台数 - 1)) 台数--;
                // Mirrors the raising branch: the loop has stepped down until one fewer unit would
                // be in range, and this takes that step, never going below MinUnitLimit.
                if (台数 > MinUnitLimit && 下一片安全(台数 - 1)) 台数--;

                消息 = 下一片安全(台数)
                    ? $"护栏减机 | 原{原始}台→{台数}台 | 下一片将溢水({下一片水位:F2}>{MaxLevel:F2})"
                    : $"护栏告警 | 降到{台数}台仍溢水 | 下一片: {预估下一片水位(台数):F2}m";
            }
            else
            {
                // Only a forecast that compares false both ways reaches here, such as NaN from a
                // zero Area with zero net flow; the count is left unchanged.
                消息 = "";
            }
        }

        private bool 下一片安全(int 台数)
        {
            // Safe means the forecast lies within the inclusive band from MinLevel to MaxLevel.
            double 水位 = 预估下一片水位(台数);
            return 水位 >= MinLevel && 水位 <= MaxLevel;
        }

        // ── 物理平衡计算 ────────────────────────────────────
        private double 预估下一片水位(int 台数)
        {
            // One-slice mass balance from the current pool level and the second-level station's
            // current outflow. For example, level 3.0, 2 units (7000), outflow 5000 and Area 10000
            // give 3.2.
            double 进水 = GetFlowByCount(台数);
            return CurrentLevel + (进水 - DownstreamFlow) / Area;
        }

        private void 应用物理护栏(ref int 台数)
        {
            台数 = Math.Max(MinUnitLimit, Math.Min(台数, MaxUnitLimit));
        }

        // ── 滚动沙盘推演 ───────────────────────────────────
        private double 模拟沙盘推演(List<SliceScheduleContext> 试排班表, out bool 是否溢水, out bool 是否打空)
        {
            // Walks a trial schedule slice by slice from the current level, clamping each slice's
            // count to the unit limits and draining it by the slice's recorded second-level
            // outflow. Whenever the running level passes MaxLevel or MinLevel, it is pinned to
            // that bound and the matching flag is set. The returned level is therefore the end
            // level after pinning, and the flags report whether any slice overflowed or ran dry.
            double 初始水位 = CurrentLevel;

            是否溢水 = false;
            bool 清空 = false;
            double 当前推演水位 = 初始水位;

            foreach (var 切片 in 试排班表)
            {
                int 待测台数 = Math.Max(MinUnitLimit, Math.Min(切片.ProposedRunningCount, MaxUnitLimit));
                double 进水 = GetFlowByCount(待测台数);
                double 出水 = 切片.GaoErJiFlow;

                double 升降米数 = (进水 - 出水) / Area;
                当前推演水位 += 升降米数;

                if (当前推演水位 > MaxLevel)
                {
                    是否溢水 = true;
                    当前推演水位 = MaxLevel;
                }
                if (当前推演水位 < MinLevel)
                {
                    清空 = true;
                    当前推演水位 = MinLevel;
                }
            }

            是否打空 = 清空;
            return 当前推演水位;
        }

        // ── 分时电价智能排班（可追溯） ────────
        public void 执行分时电价智能排班()
        {
            // Fails without scheduling when there is no plan or when the window length
            // RegulatingTarget is not positive; both cases share one message.
            TimeManager 时间系统 = DataCube.Future.Plan_F;
            if (时间系统 == null || RegulatingTarget <= 0)
            {
                IsScheduleSuccessful = false;
                ScheduleMessage = "排班失败 | 未找到未来规划切片树";
                return;
            }

            int 当前索引 = SliceIndex;
            if (当前索引 < 0)
            {
                IsScheduleSuccessful = false;
                ScheduleMessage = "排班失败 | 未找到当前切片索引";
                return;
            }

            // RegulatingTarget is truncated to a whole number of slices, so 4.9 gives a 4-slice
            // window starting at the current slice.
            int 控制步长 = (int)RegulatingTarget;
            List<SliceScheduleContext> 排班列表 = 创建基础排班(当前索引, 控制步长);
            // A step below 1, an index at or past the plan's end, or a window whose slices all
            // lack a group leaves nothing to schedule.
            if (排班列表.Count == 0)
            {
                IsScheduleSuccessful = false;
                ScheduleMessage = "排班失败 | 调控窗口内无可排班切片";
                return;
            }
            // Every slot starts at MinUnitLimit; the greedy pass then adds units to the cheapest
            // slots until the window's volume matches TargetTotalAdjustedFlow.
            创建电价排班(排班列表, MaxUnitLimit);

            // Only the first slot, the current slice, is acted on. Later slots only shape how the
            // window's volume is split by price.
            int 台数 = 排班列表[0].ProposedRunningCount;
            string 消息 = "排班完成";
            int 原始台数 = 台数;

            // ① 加/减机护栏（单切片慢反馈）
            护栏校验并修正(ref 台数, out var 护栏消息);
            // The base completion text is kept, and the guard's note is added only when the guard
            // changed the count or raised an alarm.
            if (!string.IsNullOrEmpty(护栏消息)) 消息 += " | " + 护栏消息;

            应用物理护栏(ref 台数);

            // Success is reported even when the guard ended in an alarm; the alarm shows only in
            // ScheduleMessage.
            IsScheduleSuccessful = true;
            FinalRunningCount = 台数;
            ScheduleMessage = 消息;
        }

        private double 计算目标流量()
        {
            // Auto mode passes the regulated total flow through. Manual mode converts
            // FinalRunningCount to flow, so it must run after 尝试执行手动模式 has set that count.
            if (IsAutoMode)
            {
                return TargetTotalAdjustedFlow;
            }

            return GetFlowByCount(FinalRunningCount);
        }

        public double 计算目标流量并赋值()
        {
            double 流量 = 计算目标流量();
            TargetFlow = 流量;
            return 流量;
        }

        /// <summary>
        /// Linear in count: 0 pumps give 0 and 3 pumps give 10500.
        /// </summary>
        public static double GetFlowByCount(int 台数)
        {
            return 台数 * 单台铭牌流量;
        }

        public static double GetSinglePumpFlow()
        {
            return 单台铭牌流量;
        }

        public void 计算0点安全水位区间()
        {
            TimeManager 计划 = DataCube.Future.Plan_F;
            // Without a plan both bounds are zeroed; StartingWaterLevelBest keeps its previous
            // value on this and the other early exits.
            if (计划 == null) { StartingWaterLevelMin = 0; StartingWaterLevelMax = 0; return; }

            // 找今天0点（hour==0 的切片），冻结水位从这里起算
            int 计算起始索引 = -1;
            // The first slice whose time has hour 0 is taken, whichever day it falls on.
            for (int j = 0; j < 计划.SliceCount; j++)
            {
                if (计划[j]?.DataTime.Hour == 0) { 计算起始索引 = j; break; }
            }
            if (计算起始索引 < 0) { StartingWaterLevelMin = 0; StartingWaterLevelMax = 0; return; }

            // 从0点往后扫描，找 PLC 的控制点水位
            int 控制点切片索引 = -1;
            double 控制点LevelH = 0;

            // The control point is the first later slice whose first-level PLC is flagged as a
            // control point with a positive level. The scan starts one slice after the 0:00 slice.
            for (int i = 计算起始索引 + 1; i < 计划.SliceCount; i++)
            {
                Station_Shenjing_PLC_1 PLC = 计划[i]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?
                    .PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.PLC_01 as Station_Shenjing_PLC_1;
                if (PLC != null && PLC.IsControlPoint && PLC.ControlPointLevel > 0)
                {
                    控制点切片索引 = i;
                    控制点LevelH = PLC.ControlPointLevel;
                    break;
                }
            }
            if (控制点切片索引 < 0) { StartingWaterLevelMin = 0; StartingWaterLevelMax = 0; return; }

            // ① 下放流量（按1台计）
            double 满载下放流量 = GetFlowByCount(1);

            // ② 纯反向推演（仅累加 (满载下放 - 高二级出水)）
            double 纯推演水位变化 = 0;
            // Sums the level change of every slice from 0:00 up to, but not including, the control
            // slice, assuming one pump runs throughout. Slices without a group add nothing, and a
            // missing second-level station counts as zero outflow. This instance's own pool Area
            // is used for every slice.
            for (int i = 计算起始索引; i < 控制点切片索引; i++)
            {
                var 当前切片 = 计划[i];
                if (当前切片?.Group == null) continue;

                PumpStationChain 链 = 当前切片.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                Station_Gaoerji 高二 = 链?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                double 出水 = 高二?.OutletFlowRate ?? 0;

                纯推演水位变化 += (满载下放流量 - 出水) / Area;
            }

            // ③ 数学逆算
            StartingWaterLevelBest = Math.Round(控制点LevelH - 纯推演水位变化, 2);

            // ④ 架起物理安全可行域
            StartingWaterLevelMax = Math.Round(MaxLevel - 纯推演水位变化, 2);
            // Subtracting the accumulated change turns end-of-path levels into starting levels.
            // Example: three slices each draining 2500 against 3500 inflow with Area 5000 add 0.2
            // each, 0.6 in total. A control level of 4.0 then gives a best start of 3.4, and
            // MaxLevel 5.0 with MinLevel 1.0 gives a range from 0.4 to 4.4.
            StartingWaterLevelMin = Math.Round(MinLevel - 纯推演水位变化, 2);
        }

        public void 计算20点安全水位区间()
        {
            TimeManager 计划 = DataCube.Future.Plan_F;
            // Same back-calculation as the 0:00 version, keyed on the first hour-20 slice and
            // writing the 20-hour fields.
            if (计划 == null) { StartingWaterLevel20Min = 0; StartingWaterLevel20Max = 0; return; }

            // 找今天20点（hour==20 的切片），2轮冻结起算点
            int 计算起始索引 = -1;
            for (int j = 0; j < 计划.SliceCount; j++)
            {
                if (计划[j]?.DataTime.Hour == 20) { 计算起始索引 = j; break; }
            }
            if (计算起始索引 < 0) { StartingWaterLevel20Min = 0; StartingWaterLevel20Max = 0; return; }

            // 从20点往后扫描，找 PLC 的控制点水位（2轮定死目标）
            int 控制点切片索引 = -1;
            double 控制点LevelH = 0;

            for (int i = 计算起始索引 + 1; i < 计划.SliceCount; i++)
            {
                Station_Shenjing_PLC_1 PLC = 计划[i]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?
                    .PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.PLC_01 as Station_Shenjing_PLC_1;
                if (PLC != null && PLC.IsControlPoint && PLC.ControlPointLevel > 0)
                {
                    控制点切片索引 = i;
                    控制点LevelH = PLC.ControlPointLevel;
                    break;
                }
            }
            if (控制点切片索引 < 0) { StartingWaterLevel20Min = 0; StartingWaterLevel20Max = 0; return; }

            // ① 满载下放流量（强制3台，20点满载）
            double 满载下放流量 = GetFlowByCount(3);

            // ② 纯反向推演（仅累加 (满载下放 - 高二级出水)）
            double 纯推演水位变化 = 0;
            // Here the inflow is fixed at three pumps, 10500 per slice, so with 2500 outflow and
            // Area 5000 each slice adds 1.6.
            for (int i = 计算起始索引; i < 控制点切片索引; i++)
            {
                var 当前切片 = 计划[i];
                if (当前切片?.Group == null) continue;

                PumpStationChain 链 = 当前切片.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                Station_Gaoerji 高二 = 链?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                double 出水 = 高二?.OutletFlowRate ?? 0;

                纯推演水位变化 += (满载下放流量 - 出水) / Area;
            }

            // ③ 数学逆算
            StartingWaterLevel20Best = Math.Round(控制点LevelH - 纯推演水位变化, 2);

            // ④ 架起物理安全可行域
            StartingWaterLevel20Max = Math.Round(MaxLevel - 纯推演水位变化, 2);
            StartingWaterLevel20Min = Math.Round(MinLevel - 纯推演水位变化, 2);
        }

        private bool 尝试执行手动模式()
        {
            // Returns false in auto mode and changes nothing. Otherwise it adopts the operator's
            // count and derives the command by comparing it with the units running now.
            if (IsAutoMode)
            {
                return false;
            }

            FinalRunningCount = CurrentManualCount;

            if (FinalRunningCount > CurrentRunningCount)
            {
                ExecuteCommand = "增机";
            }
            else if (FinalRunningCount < CurrentRunningCount)
            {
                ExecuteCommand = "减机";
            }
            else
            {
                ExecuteCommand = "保持";
            }

            return true;
        }

        private double 前瞻预估水位()
        {
            TimeManager 预测时间系统 = DataCube.Future.Plan_F;
            if (预测时间系统 == null)
            {
                // Without a plan, or when the slice index is negative, the forecast falls back to
                // the current level, which is also stored as ControlPointPredictedLevel.
                ControlPointPredictedLevel = CurrentLevel;
                return CurrentLevel;
            }

            int 当前预测索引 = SliceIndex;
            if (当前预测索引 < 0)
            {
                ControlPointPredictedLevel = CurrentLevel;
                return CurrentLevel;
            }

            int 预测步长 = (int)RegulatingTarget;
            double 预测进水流量 = GetFlowByCount(CurrentRunningCount);
            double 预测水位 = CurrentLevel;

            // Starting at i = 1 projects only the slices after the current one, at most
            // RegulatingTarget - 1 of them; a target of 4 covers the three slices after the
            // current index. Inflow is held at the current running count for every step, and each
            // step subtracts that slice's second-level outflow.
            for (int i = 1; i < 预测步长; i++)
            {
                int 当前局部索引 = 当前预测索引 + i;
                if (当前局部索引 >= 预测时间系统.SliceCount)
                {
                    break;
                }

                BaseTimeSlice 当前切片 = 预测时间系统[当前局部索引];
                if (当前切片?.Group == null)
                {
                    continue;
                }

                double 高二级出水流量 = 当前切片.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]
                    .SecondLevel?.Stations?[0].OutletFlowRate ?? 0;
                double 本步增量 = (预测进水流量 - 高二级出水流量) / Area;
                预测水位 += 本步增量;
            }

            ControlPointPredictedLevel = 预测水位;
            return 预测水位;
        }

        private double 计算调节流量()
        {
            double 调节水位 = TargetTotalRegulatingLevel;
            // The demand sum runs before the dead-zone test, so DownstreamTotalFlow is refreshed
            // even when the method returns 0.
            double 下游需求 = 累计下游未来需水量();
            // Window demand plus the volume needed to shift the pool by
            // TargetTotalRegulatingLevel; for example, demand 30000 plus 0.5 on Area 10000 gives
            // 35000.
            double 总流量 = 下游需求 + 调节水位 * Area;

            // A level change within LevelDeadZone in either direction returns 0, dropping the
            // demand as well.
            if (Math.Abs(调节水位) <= LevelDeadZone) return 0;
            return 总流量;
        }

        private double 累计下游未来需水量()
        {
            TimeManager 时间系统 = DataCube.Future.Plan_F;
            if (时间系统 == null)
            {
                return 0;
            }

            int 当前索引 = SliceIndex;
            if (当前索引 < 0)
            {
                return 0;
            }

            // Unlike the forecast, this window includes the current slice: from the current index
            // up to RegulatingTarget - 1 beyond it, stopping at the plan end.
            int 控制步长 = (int)RegulatingTarget;
            double 累计需求 = 0;

            for (int i = 0; i < 控制步长; i++)
            {
                int 当前局部索引 = 当前索引 + i;
                if (当前局部索引 >= 时间系统.SliceCount)
                {
                    break;
                }

                BaseTimeSlice 当前切片 = 时间系统[当前局部索引];
                if (当前切片?.Group == null)
                {
                    continue;
                }

                PumpStationChain 链 = 当前切片.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (链 == null) continue;

                Station_Gaoerji 高二级 = 链.SecondLevel?.Stations?[0] as Station_Gaoerji;
                double 高二级出水 = 高二级?.OutletFlowRate ?? 0;
                累计需求 += 高二级出水;
            }

            // The sum is also stored in DownstreamTotalFlow.
            DownstreamTotalFlow = 累计需求;
            return 累计需求;
        }

        private double 计算目标总台数()
        {
            // A non-positive per-pump flow returns 0 instead of dividing.
            if (SinglePumpFlow <= 0)
            {
                return 0;
            }

            // The result is fractional: 12250 over 3500 is 3.5 pumps, with no rounding.
            return TargetTotalAdjustedFlow / SinglePumpFlow;
        }

        public double 计算目标总台数并赋值()
        {
            double 台数 = 计算目标总台数();
            TargetTotalCount = 台数;
            return 台数;
        }

        // ── 电价排班三大原子操作 ──────────────────────────
        private List<SliceScheduleContext> 创建基础排班(int 当前索引, int 控制步长)
        {
            // Assumes a non-null plan, which the caller checks first.
            TimeManager 时间系统 = DataCube.Future.Plan_F;
            var 排班列表 = new List<SliceScheduleContext>();

            // Reaching the plan end stops the window and slices without a group are skipped, so
            // the list can be shorter than the step and its SliceIndex values can have gaps.
            for (int i = 0; i < 控制步长; i++)
            {
                int 当前局部索引 = 当前索引 + i;
                if (当前局部索引 >= 时间系统.SliceCount)
                {
                    break;
                }

                BaseTimeSlice 当前切片 = 时间系统[当前局部索引];
                if (当前切片?.Group == null)
                {
                    continue;
                }

                PumpStationChain 链 = 当前切片.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                Station_Gaoerji 高二级 = 链?.SecondLevel?.Stations?[0] as Station_Gaoerji;

                double 当前电价 = ElectricityPriceHelper.GetPrice(当前切片.DataTime);

                排班列表.Add(new SliceScheduleContext
                {
                    SliceIndex = 当前局部索引,
                    GaoErJiFlow = 高二级?.OutletFlowRate ?? 0,
                    ElectricityPrice = 当前电价,
                    ProposedRunningCount = MinUnitLimit
                });
            }

            return 排班列表;
        }

        private void 创建电价排班(List<SliceScheduleContext> 排班列表, int 最大机组限制)
        {
            double 总需水量 = TargetTotalAdjustedFlow;

            // ① 底线额度：t 片 × 最小机组
            double 总下限供水量 = 排班列表.Count * GetFlowByCount(MinUnitLimit);
            // Volume that the minimum units already cover across the window is subtracted first;
            // if that covers the target, nothing is added.
            double 剩余需加机流量 = 总需水量 - 总下限供水量;
            if (剩余需加机流量 <= 0) return;

            // Extra pump-slices needed, rounded half away from zero. Example: 4 slots,
            // MinUnitLimit 1 and a target of 25000 give a baseline of 14000 and a remainder of
            // 11000; 11000/3500 = 3.14, which rounds to 3 additions.
            int 总计需加机次数 = (int)Math.Round(剩余需加机流量 / 单台铭牌流量, MidpointRounding.AwayFromZero);

            // ② 总上限：台数不能超过物理上限
            int 总可加机上限 = 排班列表.Count * (最大机组限制 - MinUnitLimit);
            // Capped by how many units the slots can still take: with MaxUnitLimit 3 that example
            // allows 4 × 2 = 8, so 3 stands.
            int 实际加机次数 = Math.Min(总计需加机次数, 总可加机上限);

            // ③ 贪心分配：每次找当前电价最便宜切片加 1 台
            for (int 已加机次数 = 0; 已加机次数 < 实际加机次数; 已加机次数++)
            {
                // Stops early once every slot has reached the limit.
                if (!尝试最便宜切片加一台(排班列表, 最大机组限制)) return;
            }
        }

        private bool 尝试最便宜切片加一台(List<SliceScheduleContext> 排班列表, int 最大机组限制)
        {
            // Picks the lowest-price slot still below the limit, taking the earliest slice on
            // equal prices, so cheap periods fill up before expensive ones.
            var 下一个切片 = 排班列表
                .Where(s => s.ProposedRunningCount < 最大机组限制)
                .OrderBy(s => s.ElectricityPrice)
                .ThenBy(s => s.SliceIndex)
                .FirstOrDefault();

            if (下一个切片 == null) return false;
            下一个切片.ProposedRunningCount++;
            return true;
        }

        // ── 写出控制指令 ───────────────────────────────────
        public override void WriteAO()
        {
            // Does nothing when the chain has no deep-well station.
            if (_深井泵站 == null) return;

            int 目标 = FinalRunningCount;

            // 流量：由算法唯一决定
            _深井泵站.OutletFlowRate = GetFlowByCount(目标);

            // 机组启停：台数不变时不碰机组名单
            int 当前 = CurrentRunningCount;
            // The flow is written even when the count is unchanged; the unit flags are rewritten
            // only when the target differs from the number running now.
            if (目标 == 当前) return;

            int 计数 = 0;
            // Runs the first target units in UnitId order and stops the rest, so which pumps run
            // depends only on ID. Example: a target of 2 with IDs 3, 1 and 2 runs 1 and 2 and
            // stops 3. A target above the unit count runs them all.
            foreach (var unit in _深井泵站.UnitList.OrderBy(u => u.UnitId))
            {
                unit.IsRunning = (计数++ < 目标);
            }
        }

        // ── 当前时间切片 ─────────────────
        private BaseTimeSlice 所在切片
            => GetCurrentSlice(SliceIndex);

        /// <summary>
        /// Every pool and station property below follows the first company, factory and chain of
        /// this instance's Group.
        /// </summary>
        private PumpStationChain _链
            => Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];

        private WaterPool_GaoErji0 _水池
            => _链?.WaterPools?.GaoErji0 as WaterPool_GaoErji0;

        private Station_Gaoerji _高二级泵站
            => _链?.SecondLevel?.Stations?[0] as Station_Gaoerji;

        private Station_Shenjing _深井泵站
            => _链?.FirstLevel?.Stations?[0] as Station_Shenjing;

        /// <summary>
        /// Pool-based inputs default to 0 when the chain or pool is missing.
        /// </summary>
        [Category("AI 输入层")]
        [DisplayName("水池面积")]
        public override double Area => _水池?.Area ?? 0;

        [Category("AI 输入层")]
        [DisplayName("最高水位")]
        public double MaxLevel => _水池?.MaxLevel ?? 0;

        [Category("AI 输入层")]
        [DisplayName("最低水位")]
        public double MinLevel => _水池?.MinLevel ?? 0;

        [Category("AI 输入层")]
        [DisplayName("当前水位")]
        public override double CurrentLevel => _水池?.LiquidLevel ?? 0;

        /// <summary>
        /// Positive when the pool is below target; for example, a target of 3.5 at level 3.2 gives
        /// 0.3.
        /// </summary>
        [Category("AI 输入层")]
        [DisplayName("水位偏差")]
        [Description("水位偏差 = 目标水位 - 当前水位")]
        public double LevelDeviation => TargetLevel - CurrentLevel;

        [Category("AI 输入层")]
        [DisplayName("下游出水量")]
        public double DownstreamFlow => _高二级泵站?.OutletFlowRate ?? 0;

        [Category("AI 输入层")]
        [DisplayName("当前运行台数")]
        public int CurrentRunningCount => _深井泵站?.UnitList?.Count(u => u.IsRunning) ?? 0;

        /// <summary>
        /// Uses the wall clock when the current slice is missing.
        /// </summary>
        [Category("AI 输入层")]
        [DisplayName("当前电价")]
        [Description("当前切片对应的分时电价")]
        public double CurrentElectricityPrice => ElectricityPriceHelper.GetPrice(所在切片?.DataTime ?? DateTime.Now);

        public override void RefreshAI()
        {
            // 支持逐步推演时，水位由 PLC 联动计算驱动，不在此级联更新。
        }

        // ── 全线 PLC 按时间顺序串行跑完（逐步推演）──────────
        //
        // 每个切片跑完 PLC 后，立刻联动推演下一个切片的水位，
        // 保证下一个切片的起始水位是上一片推演出来的水位。
        public static void RunAcrossAllSlices()
        {
            TimeManager 时间系统 = DataCube.Future.Plan_F;
            if (时间系统 == null) return;

            // Slices must be handled strictly in index order, because each PLC reads the pool
            // level that the previous iteration wrote into its slice.
            for (int i = 0; i < 时间系统.SliceCount; i++)
            {
                var 切片 = 时间系统[i];
                if (切片?.Group == null) continue;

                PumpStationChain 链 = 切片.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (链 == null) continue;

                Station_Shenjing 沙盒 = 链.FirstLevel?.Stations?[0] as Station_Shenjing;
                if (沙盒 == null) continue;

                Station_Shenjing_PLC_1 plc = 沙盒.PLC_01 as Station_Shenjing_PLC_1;
                if (plc == null)
                {
                    Debug.WriteLine($"[深井PLC_01] 切片 {i}: PLC 未初始化，跳过");
                    continue;
                }

                // 写入切片时间 → 跑 PLC
                SliceTime.ApplyFromSlice(切片);
                plc.ExecuteScanCycle();

                // 联动推演下一个切片的「高二级前置水位」
                // 公式：下一片水位 = 当前水位 + (深井进水 - 高二级出水) / 面积
                if (i + 1 < 时间系统.SliceCount)
                {
                    BaseTimeSlice 下一片 = 时间系统[i + 1];
                    // A next slice without a group ends this iteration and leaves that slice's
                    // pool level untouched.
                    if (下一片?.Group == null) continue;

                    WaterPoolBase 当前池 = 切片.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji0;
                    WaterPoolBase 下一池 = 下一片.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji0;

                    if (当前池 != null && 下一池 != null)
                    {
                        // 当前这片的进水 = 深井 PLC 刚算出来的
                        double 进水 = 链.FirstLevel.Stations[0].OutletFlowRate;
                        // 当前这片的出水 = 高二级本片自己的出水流量
                        double 出水 = 链.SecondLevel.Stations[0].OutletFlowRate;
                        // Uses the current pool's Area; for example, inflow 7000, outflow 5000 and
                        // Area 10000 raise the next slice's starting level by 0.2.
                        double 变化量米 = (进水 - 出水) / 当前池.Area;
                        下一池.LiquidLevel = 当前池.LiquidLevel + 变化量米;
                    }
                }
            }

            // Runs once, after every slice has been scanned and propagated.
            SliceCalculator.CalculateGaoErjiLiquidLevel();
        }

        public override void Compute()
        {
            // 前瞻预估控制点水位
            前瞻预估水位();

            // 写快照单台铭牌流量，只读参考
            SinglePumpFlow = GetSinglePumpFlow();

            // Both branches compute the regulating flow, target flow and target count, but only
            // auto mode schedules by price and issues a command; manual mode has already set its
            // command.
            if (尝试执行手动模式())
            {
                计算调节流量();
                TargetFlow = 计算目标流量并赋值();
                计算目标总台数并赋值();
            }
            else
            {
                计算调节流量();
                TargetFlow = 计算目标流量并赋值();
                计算目标总台数并赋值();
                执行分时电价智能排班();
                GenerateCommand();
            }

            // 计算0点安全水位区间
            计算0点安全水位区间();
            // 计算20点安全水位区间
            计算20点安全水位区间();
        }

        private void GenerateCommand()
        {
            // The same comparison as in manual mode, applied to the scheduled count.
            if (FinalRunningCount > CurrentRunningCount)
            {
                ExecuteCommand = "增机";
            }
            else if (FinalRunningCount < CurrentRunningCount)
            {
                ExecuteCommand = "减机";
            }
            else
            {
                ExecuteCommand = "保持";
            }
        }
    }
}

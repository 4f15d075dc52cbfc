/*
 * Plans how many deep-well pumps to run in each time slice of the future plan, based on the
 * downstream pool level and a time-of-use electricity price. Compute first projects the pool level
 * at the current running count. It then either copies the manual count or, in auto mode, builds a
 * schedule at the minimum count and adds pumps to the cheapest slices until the target volume is
 * met. The current slice's pick is checked against the next slice's predicted level. WriteAO turns
 * FinalRunningCount into an outlet flow and unit on/off states. RunAcrossAllSlices drives this
 * slice by slice, carrying the pool level forward.
 */
using MelleTra.DataLoader;
using MelleTra.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
namespace MelleTra.Models
{
    /// <summary>
    /// PLC for the deep-well station; every hydraulic input is read through the first company,
    /// factory and chain of this PLC's Group.
    /// </summary>
    [DisplayName("深井PLC 02")]
    public class Station_Shenjing_PLC_2 : PLCBase_2
    {
        // ==================================================================
        // 业务常量（启发式电价排班用）
        // ==================================================================

        /// <summary>单台铭牌流量。</summary>
        private const double 单台铭牌流量 = 3500.0;

        /// <summary>
        /// Moves 台数 to the nearest count that keeps the next slice's level inside [MinLevel,
        /// MaxLevel], stepping only one way. Example: CurrentLevel 3.0, MinLevel 2.5, MaxLevel 4.5,
        /// Area 2000, DownstreamFlow 12000. With 3 pumps the level goes 3.0 + (10500 − 12000)/2000
        /// = 2.25, below MinLevel. With 4 pumps it is 3.0 + 1.0 = 4.0, which is safe, so 台数 becomes
        /// 4. 消息 stays empty when no change is needed.
        /// </summary>
        private void 护栏校验并修正(ref int 台数, out string 消息)
        {
            int 原台数 = 台数;

            if (下一片安全(台数))
            {
                消息 = "";
                return;
            }

            double 预估 = 预估下一片水位(台数);

            if (预估 < MinLevel)
            {
                // Climbs while the next count is still unsafe, so it stops one short of the first
                // safe count, or at MaxUnitLimit.
                while (台数 < MaxUnitLimit && !下一片安全(台数 + 1))
                    台数++;
                // Takes the final step onto the first safe count; if MaxUnitLimit is reached
                // first, 台数 stays there and the alarm branch reports it.
                if (台数 < MaxUnitLimit && 下一片安全(台数 + 1))
                    台数++;
                if (下一片安全(台数))
                    消息 = $"护栏加机 | 原{原台数}台→{台数}台 | 下一片将打空({预估:F2}<{MinLevel:F2})";
                else
                    消息 = $"护栏告警 | 拉满{台数}台仍打空 | 下一片: {预估下一片水位(台数):F2}m";
                return;
            }

            if (预估 > MaxLevel)
            {
                // Mirror of the low case: descends toward MinUnitLimit and stops at the first
                // count that no longer overflows.
                while (台数 > MinUnitLimit && !下一片安全(台数 - 1))
                    台数--;
                if (台数 > MinUnitLimit && 下一片安全(台数 - 1))
                    台数--;
                if (下一片安全(台数))
                    消息 = $"护栏减机 | 原{原台数}台→{台数}台 | 下一片将溢水({预估:F2}>{MaxLevel:F2})";
                else
                    消息 = $"护栏告警 | 降到{台数}台仍溢水 | 下一片: {预估下一片水位(台数):F2}m";
                return;
            }

            // Reached only when the prediction is unsafe yet neither below MinLevel nor above
            // MaxLevel, which cannot happen for finite values. It also covers a NaN prediction.
            消息 = "";
        }

        private bool 下一片安全(int 台数)
        {
            double 预估 = 预估下一片水位(台数);
            return 预估 >= MinLevel && 预估 <= MaxLevel;
        }

        /// <summary>
        /// One-slice projection: flow at 台数 minus the downstream outlet flow, divided by pool area,
        /// added to the current level. With Area 0 the division yields an infinity or NaN, and
        /// 下一片安全 then reports unsafe.
        /// </summary>
        private double 预估下一片水位(int 台数)
        {
            double 出水 = GetFlowByCount(台数);
            return CurrentLevel + (出水 - DownstreamFlow) / Area;
        }

        private void 应用物理护栏(ref int 台数)
        {
            // Final clamp so the guardrail result can never fall outside the unit limits.
            台数 = Math.Max(MinUnitLimit, Math.Min(台数, MaxUnitLimit));
        }

        [Category("AI 输入层")]
        [DisplayName("下游出水量")]
        public double DownstreamFlow => _高二级泵站?.OutletFlowRate ?? 0;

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
        [DisplayName("当前运行台数")]
        public int CurrentRunningCount =>
            _深井泵站?.UnitList?.Count(u => u.IsRunning) ?? 0;

        [Category("AI 输入层")]
        [DisplayName("水位偏差")]
        public double LevelDeviation => TargetLevel - CurrentLevel;

        [Category("AI 输入层")]
        [DisplayName("当前电价")]
        public double CurrentElectricityPrice
            => Tools.ElectricityPriceHelper.GetPrice(所在切片?.DataTime ?? System.DateTime.Now);

        public override void RefreshAI() { }

        /// <summary>
        /// Walks every slice of the future plan in order. For each one it sets the slice time, runs
        /// this PLC's scan cycle, and writes the resulting pool level into the following slice's
        /// pool before that slice is processed. Slices without a group, chain, deep-well station or
        /// PLC_02 are skipped, and their successor's level is not updated.
        /// </summary>
        public static void RunAcrossAllSlices()
        {
            var 树 = DataCube.Future.Plan_F;
            if (树 == null) return;

            for (int i = 0; i < 树.SliceCount; i++)
            {
                var 切片 = 树[i];
                if (切片?.Group == null) continue;
                var 链 = 切片.Group
                    ?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (链 == null) continue;
                if (链.FirstLevel?.Stations?[0] is not Station_Shenjing 深井泵站) continue;

                if (深井泵站.PLC_02 is not Station_Shenjing_PLC_2 plc2)
                {
                    Debug.WriteLine($"[深井PLC_02] 切片 {i}: PLC 未初始化，跳过");
                    continue;
                }

                SliceTime.ApplyFromSlice(切片);
                plc2.ExecuteScanCycle();

                if (i + 1 < 树.SliceCount)
                {
                    var nextSlice = 树[i + 1];
                    if (nextSlice?.Group == null) continue;

                    var 本片水池 = 切片.Group.CompanyList[0].WaterFactoryList[0]
                        .PumpStationChain[0].WaterPools.GaoErji0;
                    var 下一片水池 = nextSlice.Group.CompanyList[0].WaterFactoryList[0]
                        .PumpStationChain[0].WaterPools.GaoErji0;
                    if (本片水池 == null || 下一片水池 == null) continue;

                    double 出水 = 链.FirstLevel.Stations[0].OutletFlowRate;
                    double 下游出水 = 链.SecondLevel.Stations[0].OutletFlowRate;
                    // Level change uses this slice's pool area and the outlet flows left on the
                    // stations after the scan cycle. Example: 14000 out, 12000 downstream, area
                    // 2000 gives +1.0 m.
                    double 变化量米 = (出水 - 下游出水) / 本片水池.Area;

                    下一片水池.LiquidLevel = 本片水池.LiquidLevel + 变化量米;
                }
            }

            // 跨切片的推演完成后，把计算好的水位反推写进各切片的水位表
            DataLoader.SliceCalculator.CalculateGaoErjiLiquidLevel();
        }
        [Category("AI 输入层")]
        [DisplayName("当前水位")]
        public override double CurrentLevel => _水池?.LiquidLevel ?? 0;
        /// <summary>
        /// Replays a trial schedule from the current level, one slice per entry, with each count
        /// clamped to the unit limits. A crossing is flagged, and the level is pinned to the bound
        /// it crossed so later slices continue from that bound. Returns the level after the last
        /// entry.
        /// </summary>
        private double 模拟沙盘推演(List<SliceScheduleContext> 试排班表, out bool 是否溢水, out bool 是否打空)
        {
            double 临时水位 = CurrentLevel;
            是否溢水 = false;
            bool 已打空 = false;

            foreach (var ctx in 试排班表)
            {
                // 试验台数钳位到机组边界
                int 推演台数 = Math.Max(MinUnitLimit, Math.Min(ctx.ProposedRunningCount, MaxUnitLimit));

                double 实时理论流量 = GetFlowByCount(推演台数);

                // 图纸公式: (当前提升机总出水量 - 下游出水量 ) / 调蓄池 面积 + 当前水位
                double 水位变化量 = (实时理论流量 - ctx.GaoErJiFlow) / Area;
                临时水位 += 水位变化量;

                if (临时水位 > MaxLevel)
                {
                    是否溢水 = true;
                    临时水位 = MaxLevel;
                }
                if (临时水位 < MinLevel)
                {
                    已打空 = true;
                    临时水位 = MinLevel; // 低位可运行但触碰红线，记录为打空并强制钳位
                }
            }

            是否打空 = 已打空;

            return 临时水位;
        }

        /// <summary>
        /// One slice's working data in a schedule: its index in the plan, downstream flow, price,
        /// and the count assigned so far.
        /// </summary>
        internal class SliceScheduleContext
        {
            public int SliceIndex { get; set; }
            public double GaoErJiFlow { get; set; }
            public double ElectricityPrice { get; set; }
            public int ProposedRunningCount { get; set; }
        }

        /// <summary>
        /// Auto-mode scheduling for the current slice. RegulatingTarget is the horizon length in
        /// slices and is truncated to int, so a value such as 0.5 passes the &gt; 0 check but
        /// yields an empty list and fails. Only the first entry's count is used. That entry is the
        /// current slice unless that slice lacks a group.
        /// </summary>
        public void 执行分时电价智能排班()
        {
            var 当前树 = DataCube.Future.Plan_F;
            if (当前树 == null || RegulatingTarget <= 0)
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

            int 步长 = (int)RegulatingTarget;
            List<SliceScheduleContext> 排班列表 = 创建基础排班(当前索引, 步长);
            // A step below 1, an index at or past the plan's end, or a horizon whose slices all
            // lack a group leaves nothing to schedule.
            if (排班列表.Count == 0)
            {
                IsScheduleSuccessful = false;
                ScheduleMessage = "排班失败 | 调控窗口内无可排班切片";
                return;
            }
            创建电价排班(排班列表, MaxUnitLimit);

            int 目标机组台数 = 排班列表[0].ProposedRunningCount;
            string 成功消息 = "排班完成";

            // The guardrail runs after price scheduling, so a next-slice overflow or empty
            // prediction overrides the cheapest-price choice; its message is appended to the
            // success text.
            护栏校验并修正(ref 目标机组台数, out string 护栏消息);
            if (!string.IsNullOrEmpty(护栏消息)) 成功消息 += " | " + 护栏消息;

            应用物理护栏(ref 目标机组台数);

            IsScheduleSuccessful = true;
            FinalRunningCount = 目标机组台数;
            ScheduleMessage = 成功消息;
        }

        /// <summary>
        /// Compares the scheduled count with the units actually running to pick increase, decrease
        /// or hold.
        /// </summary>
        private void GenerateCommand()
        {
            if (FinalRunningCount > CurrentRunningCount)
                ExecuteCommand = "增机";
            else if (FinalRunningCount < CurrentRunningCount)
                ExecuteCommand = "减机";
            else
                ExecuteCommand = "保持";
        }

        /// <summary>
        /// Manual mode returns the nameplate flow of FinalRunningCount. Auto mode returns the
        /// target adjusted flow as given.
        /// </summary>
        private double 计算目标流量()
        {
            if (!IsAutoMode)
            {
                return GetFlowByCount(FinalRunningCount);
            }

            return TargetTotalAdjustedFlow;
        }

        public double 计算目标流量并赋值()
        {
            double 目标流量 = 计算目标流量();
            TargetFlow = 目标流量;
            return 目标流量;
        }
        public static double GetFlowByCount(int 台数) => 台数 * 单台铭牌流量;

        public static double GetSinglePumpFlow() => 单台铭牌流量;
        /// <summary>
        /// Projects the safe start-level range at 00:00, assuming 1 pump runs until the first
        /// control-point slice after it. Example: 2 slices with downstream 3000 and Area 1000 give
        /// a cumulative change of +1.0. A control level of 4.0 then gives Best 3.0, and MaxLevel
        /// 4.5 / MinLevel 2.5 give Max 3.5 / Min 1.5. On any early exit, Min and Max are set to 0
        /// and Best keeps its previous value.
        /// </summary>
        public void 计算0点安全水位区间()
        {
            var 树 = DataCube.Future.Plan_F;
            if (树 == null)
            {
                StartingWaterLevelMin = 0;
                StartingWaterLevelMax = 0;
                return;
            }

            // 1. 找出 0:00 切片
            int start0 = -1;
            for (int i = 0; i < 树.SliceCount; i++)
                if (树[i]?.DataTime.Hour == 0) { start0 = i; break; }
            if (start0 < 0)
            {
                StartingWaterLevelMin = 0;
                StartingWaterLevelMax = 0;
                return;
            }

            // 2. 找出其后的第一个控制点切片
            int conIdx = -1;
            double 控制点水位 = 0;
            for (int j = start0 + 1; j < 树.SliceCount; j++)
            {
                var p = 树[j]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.PLC_02 as Station_Shenjing_PLC_2;
                // A control point counts only if its level is positive.
                if (p != null && p.IsControlPoint && p.ControlPointLevel > 0)
                { conIdx = j; 控制点水位 = p.ControlPointLevel; break; }
            }
            if (conIdx < 0)
            {
                StartingWaterLevelMin = 0;
                StartingWaterLevelMax = 0;
                return;
            }

            // 3. 累积净流量 = Σ (1台流量 − 下游出水) / 面积
            double q深 = GetFlowByCount(1);
            double 累积 = 0;
            // The end index is exclusive: the control-point slice itself adds no change, and
            // slices without a group add nothing.
            for (int i = start0; i < conIdx; i++)
            {
                var sl = 树[i];
                if (sl?.Group == null) continue;
                var chain = sl.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                var st = chain?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                double 下游出水 = st?.OutletFlowRate ?? 0;
                累积 += (q深 - 下游出水) / Area;
            }

            // 4. Min/Max/Best 按用户口径：Max = MaxLevel − 累计；Min = MinLevel − 累计
            StartingWaterLevelBest = System.Math.Round(控制点水位 - 累积, 2);
            StartingWaterLevelMax = System.Math.Round(MaxLevel - 累积, 2);
            StartingWaterLevelMin = System.Math.Round(MinLevel - 累积, 2);
        }
        /// <summary>
        /// 20:00 出发点 → 其后控制点的安全水位区间（与 0:00 版对称）。
        /// </summary>
        public void 计算20点安全水位区间()
        {
            var 树 = DataCube.Future.Plan_F;
            if (树 == null)
            {
                StartingWaterLevel20Min = 0;
                StartingWaterLevel20Max = 0;
                return;
            }

            // 1. 找出 20:00 切片
            int start20 = -1;
            for (int i = 0; i < 树.SliceCount; i++)
                if (树[i]?.DataTime.Hour == 20) { start20 = i; break; }
            if (start20 < 0)
            {
                StartingWaterLevel20Min = 0;
                StartingWaterLevel20Max = 0;
                return;
            }

            // 2. 找出其后的第一个控制点切片
            int conIdx = -1;
            double 控制点水位 = 0;
            for (int j = start20 + 1; j < 树.SliceCount; j++)
            {
                var p = 树[j]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.PLC_02 as Station_Shenjing_PLC_2;
                if (p != null && p.IsControlPoint && p.ControlPointLevel > 0)
                { conIdx = j; 控制点水位 = p.ControlPointLevel; break; }
            }
            if (conIdx < 0)
            {
                StartingWaterLevel20Min = 0;
                StartingWaterLevel20Max = 0;
                return;
            }

            // 3. 累积净流量：20:00 出发默认 3 台开启
            double q深 = GetFlowByCount(3);
            double 累积 = 0;
            for (int i = start20; i < conIdx; i++)
            {
                var sl = 树[i];
                if (sl?.Group == null) continue;
                var chain = sl.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                var st = chain?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                double 下游出水 = st?.OutletFlowRate ?? 0;
                累积 += (q深 - 下游出水) / Area;
            }

            StartingWaterLevel20Best = System.Math.Round(控制点水位 - 累积, 2);
            StartingWaterLevel20Max = System.Math.Round(MaxLevel - 累积, 2);
            StartingWaterLevel20Min = System.Math.Round(MinLevel - 累积, 2);
        }

        /// <summary>
        /// Returns false in auto mode without touching anything; otherwise it adopts the manual
        /// count and sets the command, so Compute skips scheduling.
        /// </summary>
        private bool 尝试执行手动模式()
        {
            if (IsAutoMode) return false;

            FinalRunningCount = CurrentManualCount;
            
            if (FinalRunningCount > CurrentRunningCount)
                ExecuteCommand = "增机";
            else if (FinalRunningCount < CurrentRunningCount)
                ExecuteCommand = "减机";
            else
                ExecuteCommand = "保持";
            return true;
        }

        /// <summary>前瞻预估：从当前切片起，用当前运行台数叠加 RegulatingTarget-1 个未来片的下游流量，给出 ControlPoint 预估水位（只读，不推进 CurrentRunningCount）</summary>
        private double 前瞻预估水位()
        {
            var 树 = DataCube.Future.Plan_F;
            if (树 == null)
            {
                ControlPointPredictedLevel = CurrentLevel;
                return CurrentLevel;
            }
            int 当前索引 = SliceIndex;
            if (当前索引 < 0)
            {
                ControlPointPredictedLevel = CurrentLevel;
                return CurrentLevel;
            }
            int 步长 = (int)RegulatingTarget;
            double 运行台数出水 = GetFlowByCount(CurrentRunningCount);
            double 预估 = CurrentLevel;
            for (int i = 1; i < 步长; i++)
            {
                int 未来索引 = 当前索引 + i;
                if (未来索引 >= 树.SliceCount) break;
                var 未来切片 = 树[未来索引];
                if (未来切片?.Group == null) continue;
                double 下游 = 未来切片.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0].SecondLevel?.Stations?[0].OutletFlowRate ?? 0;
                double 水位变化 = (运行台数出水 - 下游) / Area;
                预估 += 水位变化;
            }
            ControlPointPredictedLevel = 预估;
            return 预估;
        }

        /// <summary>
        /// Converts a level correction into volume: cumulative downstream demand plus the
        /// correction times area. Example: demand 20000, correction 0.3 m and area 2000 give 20600.
        /// A correction within the dead zone returns 0, but the demand total is still refreshed
        /// first.
        /// </summary>
        private double 计算调节流量()
        {
            double 调节水位 = TargetTotalRegulatingLevel;
            double 累计未来需水量 = 累计下游未来需水量();

            // 水位偏差转流量, 加回累计需水量作为目标总流量
            double 调节流量 = 累计未来需水量 + 调节水位 * Area;

            if (System.Math.Abs(调节水位) <= LevelDeadZone) return 0;
            else return 调节流量;
        }

        /// <summary>
        /// Unlike the look-ahead prediction, this includes the current slice (offset 0). It stops
        /// at the plan's end and publishes the sum in DownstreamTotalFlow.
        /// </summary>
        private double 累计下游未来需水量()
        {
            var 树 = DataCube.Future.Plan_F;
            if (树 == null) return 0;

            int 当前索引 = SliceIndex;
            if (当前索引 < 0) return 0;

            int 步长 = (int)RegulatingTarget;
            double 累计 = 0;

            for (int i = 0; i < 步长; i++)
            {
                int 未来索引 = 当前索引 + i;
                if (未来索引 >= 树.SliceCount) break;

                var 未来切片 = 树[未来索引];
                if (未来切片?.Group == null) continue;

                var 链 = 未来切片.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (链 == null) continue;
                var 高二级 = 链.SecondLevel?.Stations?[0] as Station_Gaoerji;
                double 下游 = 高二级?.OutletFlowRate ?? 0;
                累计 += 下游;
            }

            DownstreamTotalFlow = 累计;
            return 累计;
        }

        /// <summary>
        /// The result is fractional. Example: 12250 / 3500 = 3.5. It returns 0 when the single-pump
        /// flow is not positive.
        /// </summary>
        private double 计算目标总台数()
        {
            if (SinglePumpFlow <= 0) return 0;
            return TargetTotalAdjustedFlow / SinglePumpFlow;
        }

        public double 计算目标总台数并赋值()
        {
            double 目标总台数 = 计算目标总台数();
            TargetTotalCount = 目标总台数;
            return 目标总台数;
        }

        /// <summary>
        /// Every slice in the horizon starts at MinUnitLimit, so the schedule begins with the
        /// minimum volume that will run anyway.
        /// </summary>
        private List<SliceScheduleContext> 创建基础排班(int 当前索引, int 步长)
        {
            var 树 = DataCube.Future.Plan_F;
            var 列表 = new List<SliceScheduleContext>();

            for (int i = 0; i < 步长; i++)
            {
                int 索引 = 当前索引 + i;
                if (索引 >= 树.SliceCount) break;
                var 切片 = 树[索引];
                if (切片?.Group == null) continue;

                var 链 = 切片.Group
                    ?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                var 高二级泵站 = 链?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                double 电价 = Tools.ElectricityPriceHelper.GetPrice(切片.DataTime);

                列表.Add(new SliceScheduleContext
                {
                    SliceIndex = 索引,
                    GaoErJiFlow = 高二级泵站?.OutletFlowRate ?? 0,
                    ElectricityPrice = 电价,
                    ProposedRunningCount = MinUnitLimit
                });
            }

            return 列表;
        }

        /// <summary>
        /// Spreads the volume beyond the baseline as whole pumps over the cheapest slices. Example:
        /// 4 slices, MinUnitLimit 2, limit 5 and target 40000. The baseline is 4 × 7000 = 28000 and
        /// the extra is 12000. 12000 / 3500 = 3.43 rounds to 3, within the cap of 4 × 3 = 12, so
        /// three pumps are added. A half such as 1.5 rounds up to 2.
        /// </summary>
        private void 创建电价排班(List<SliceScheduleContext> 排班列表, int 最大机组限制)
        {
            double 目标总出水量 = TargetTotalAdjustedFlow;

            double 基础总出水量 = 排班列表.Count * GetFlowByCount(MinUnitLimit);
            double 额外需求量 = 目标总出水量 - 基础总出水量;

            if (额外需求量 <= 0) return;

            int 需调节台数 = (int)System.Math.Round(额外需求量 / 单台铭牌流量,
                                 System.MidpointRounding.AwayFromZero);
            int 最大可调 = 排班列表.Count * (最大机组限制 - MinUnitLimit);
            int 实际调 = System.Math.Min(需调节台数, 最大可调);

            for (int i = 0; i < 实际调; i++)
            {
                if (!尝试最便宜切片加一台(排班列表, 最大机组限制)) return;
            }
        }

        /// <summary>
        /// Adds one pump to the lowest-priced slice still below the limit, with ties going to the
        /// earliest slice. Returns false once every slice is full.
        /// </summary>
        private bool 尝试最便宜切片加一台(List<SliceScheduleContext> 排班列表, int 最大机组限制)
        {
            var 候选 = 排班列表
                       .Where(s => s.ProposedRunningCount < 最大机组限制)
                       .OrderBy(s => s.ElectricityPrice)
                       .ThenBy(s => s.SliceIndex);

            foreach (var pick in 候选)
            {
                pick.ProposedRunningCount++;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always writes the outlet flow, but changes unit states only when the count differs.
        /// Units are switched on in UnitId order. Example: a count of 2 with units 1–4 runs 1 and 2
        /// and stops 3 and 4. A count above the unit total runs them all.
        /// </summary>
        public override void WriteAO()
        {
            if (_深井泵站 == null) return;

            int 台数 = FinalRunningCount;

            _深井泵站.OutletFlowRate = GetFlowByCount(台数);

            if (台数 == CurrentRunningCount) return;

            int 计数 = 0;
            foreach (var unit in _深井泵站.UnitList.OrderBy(u => u.UnitId))
                unit.IsRunning = 计数++ < 台数;
        }
        /// <summary>
        /// The look-ahead prediction and single-pump flow are set before the mode split. Total
        /// count uses TargetTotalAdjustedFlow, so that flow must be current before scheduling reads
        /// it.
        /// </summary>
        public override void Compute()
        {
            前瞻预估水位();
            SinglePumpFlow = GetSinglePumpFlow();
            bool 是否手动模式 = 尝试执行手动模式();
            if (是否手动模式)
            {
                计算调节流量();
                TargetFlow = 计算目标流量并赋值();
                计算目标总台数并赋值();
                计算0点安全水位区间();
                计算20点安全水位区间();
                return;
            }
            else
            {
                计算调节流量();
                TargetFlow = 计算目标流量并赋值();
                计算目标总台数并赋值();
                执行分时电价智能排班();
                GenerateCommand();
                计算0点安全水位区间();
                计算20点安全水位区间();
            }
        }




        private WaterPool_GaoErji0 _水池 => _链?.WaterPools?.GaoErji0 as WaterPool_GaoErji0;

        /// <summary>
        /// Resolved anew on every access, so each pool and station property reflects the Group's
        /// current contents.
        /// </summary>
        private PumpStationChain _链 =>
            this.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];

        private Station_Gaoerji _高二级泵站 =>
            _链?.SecondLevel?.Stations?[0] as Station_Gaoerji;

        private Station_Shenjing _深井泵站 =>
            _链?.FirstLevel?.Stations?[0] as Station_Shenjing;

        private BaseTimeSlice 所在切片 => GetCurrentSlice(SliceIndex);
    }
}

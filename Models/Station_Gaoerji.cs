/*
 * Models a second-level pumping station and predicts its flow, outlet pressure and downstream
 * inlet pressures across future plan slices. The combo string is always derived from which units
 * in UnitList are running, with unit 4 as the small unit. UpdateStationData checks which of Plan_A
 * to Plan_F contain this exact instance at SecondLevel.Stations[0] and runs the routine for each
 * such plan. Plans B to E walk slices forward from this station's index, reading DataCube.Views
 * tables and falling back to a fixed-coefficient estimate when a combo has no rows. Static
 * re-entry flags and Plan B/C slice caches are shared by every instance, and PredictionSource
 * returns the per-plan text those runs store.
 */
using MelleTra.Models;
using MelleTra.Models.View;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

namespace MelleTra.Models
{
    /// <summary>
    /// 高二级泵站
    /// </summary>
    public class Station_Gaoerji : PumpStation
    {
        /// <summary>
        /// Hidden from the property grid. Within this class it is only ever set to 0, by the
        /// stopped-combo branches of Plans D and E.
        /// </summary>
        [Browsable(false)]
        [DisplayName("1#流量计出水流量")]
        public double Meter1FlowRate { get; set; }

        /// <summary>
        /// Same as meter 1. The Plan D and E stop branches always zero both meters together.
        /// </summary>
        [Browsable(false)]
        [DisplayName("2#流量计出水流量")]
        public double Meter2FlowRate { get; set; }

        // ✅ 记录匹配时的原始 S 值
        private double _matchedS = 0;

        /// <summary>
        /// 设备地址
        /// </summary>
        [DisplayName("设备地址")]
        public override string DeviceAddress
        {
            // A fixed path to this station's slot in the group tree. It is the same
            // CompanyList[0]…SecondLevel.Stations[0] path that TryFindInPlan and the plan loops
            // walk to locate the station in each slice.
            get => "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0]";
        }

        /// <summary>
        /// 用户用水量
        /// </summary>
        [DisplayName("用户用水量")]
        public override double ZoneWaterUsage { get; set; } = 0;

        /// <summary>
        /// R（供需比） = 出水量 / 用户用水量
        /// 输入：高二级泵站自身
        /// 输出：供需比 R，>1.5 供大于求，<1.5 供不应求
        /// </summary>
        [DisplayName("R 供水强度")]
        [Description("供需比 R = 出水量 / 用户用水量。R>1.5 供大于求（压力偏高），R<1.5 供不应求（压力偏低）")]
        public override double R
        {
            get
            {
                // Zero or negative usage returns a neutral 1.0 instead of dividing by zero or
                // giving a negative ratio.
                if (ZoneWaterUsage <= 0) return 1.0;
                // Example: outlet flow 6000 and usage 4000 give R = 1.5.
                return OutletFlowRate / ZoneWaterUsage;
            }
        }

        /// <summary>
        /// 模拟用电量
        /// 输入：高二级泵站的机组列表（4个普通大高机 + 1个普通小高机）
        /// 输出：当前机组组合的总电量（千瓦）
        /// </summary>
        [DisplayName("模拟用电量")]
        public override double SimulatedPowerUsage
        {
            get
            {
                // Unit 4 counts as the small unit and every other running unit counts as big. The
                // same split is used in RefreshComboFromUnitList, Combo and 设置工况.
                int bigCount = UnitList.Count(u => u.IsRunning && u.UnitId != 4);   // 大高机数量
                int smallCount = UnitList.Count(u => u.IsRunning && u.UnitId == 4); // 小高机数量
                // Example: two big units plus the small one running give 2 × 710 + 315 = 1735.
                return bigCount * 710 + smallCount * 315;
            }
        }

        /// <summary>
        /// 阻力系数S值
        /// 规划频谱中由系统自动计算，非规划频谱可手动输入
        /// </summary>
        [DisplayName("阻力系数S")]
        [Browsable(false)]
        public override double S0
        {
            get
            {
                // While IsInPlanSlice is true, the value is recomputed by CalculateCurrentS0 on
                // every read and the stored base value is bypassed.
                if (IsInPlanSlice())
                {
                    return CalculateCurrentS0();
                }
                return base.S0;
            }
            set
            {
                // Writes are silently dropped while IsInPlanSlice is true, so a value assigned in
                // that state is not kept for later.
                if (!IsInPlanSlice())
                {
                    base.S0 = value;
                }
            }
        }

        /// <summary>
        /// 计算数据来源（内部用，用户界面不再显示）
        /// </summary>
        [DisplayName("C 计算数据来源")]
        public string PredictionSource
        {
            // The getter checks plans in B-to-F order and returns the first per-plan text whose
            // plan contains this instance and which has been set. Each TryFindInPlan call walks
            // every slice of that plan, so one read can scan up to five plans before reaching the
            // fallback.
            get
            {
                // ✅ 优先级：Plan_B > Plan_C > Plan_D > Plan_E > Plan_F
                if (TryFindInPlan(DataCube.Future.Plan_B) && _predictionSourceForPlanB != null)
                    return _predictionSourceForPlanB;
                if (TryFindInPlan(DataCube.Future.Plan_C) && _predictionSourceForPlanC != null)
                    return _predictionSourceForPlanC;
                if (TryFindInPlan(DataCube.Future.Plan_D) && _predictionSourceForPlanD != null)
                    return _predictionSourceForPlanD;
                if (TryFindInPlan(DataCube.Future.Plan_E) && _predictionSourceForPlanE != null)
                    return _predictionSourceForPlanE;
                if (TryFindInPlan(DataCube.Future.Plan_F) && _predictionSourceForPlanF != null)
                    return _predictionSourceForPlanF;
                // 默认情况
                if (Combo == "0")
                    return "0工况(停机)";
                // Fallback when no plan text applies. The source counts as history only when the
                // global operating-point view has a row for this combo with at least 10 pump
                // samples.
                bool foundInHistory = DataCube.Views.v_高二级_全局工况点.Any(x => x.工况 == Combo && x.泵样本 >= 10);
                return foundInHistory ? "历史数据" : "估算值";
            }
            // A value goes to the first plan in B-to-F order that contains this instance, even if
            // that slot is already set. When no plan contains the instance, the value is
            // discarded.
            set
            {
                // ✅ 根据当前调用上下文设置对应的预测来源
                if (TryFindInPlan(DataCube.Future.Plan_B))
                    _predictionSourceForPlanB = value;
                else if (TryFindInPlan(DataCube.Future.Plan_C))
                    _predictionSourceForPlanC = value;
                else if (TryFindInPlan(DataCube.Future.Plan_D))
                    _predictionSourceForPlanD = value;
                else if (TryFindInPlan(DataCube.Future.Plan_E))
                    _predictionSourceForPlanE = value;
                else if (TryFindInPlan(DataCube.Future.Plan_F))
                    _predictionSourceForPlanF = value;
            }
        }

        /// <summary>
        /// 根据当前运行状态计算 S0
        /// 逻辑：S = (出口压力 - 末端处理后压力) / (流量²)
        /// </summary>
        private double CalculateCurrentS0()
        {
            // Every degenerate case returns the 1e-9 floor rather than 0, so callers always get a
            // positive coefficient.
            if (OutletFlowRate <= 0)
                return 0.000000001;

            // GetCurrentEndPressure supplies the downstream pressure. A zero or negative reading
            // is treated as unusable.
            double endP = GetCurrentEndPressure();
            if (endP <= 0)
                return 0.000000001;

            double deltaP = OutletPressure - endP;
            // A pressure drop of 0.001 or less also yields the floor, which avoids tiny or
            // inverted differences.
            if (deltaP <= 0.001)
                return 0.000000001;

            // Example: outlet 0.30, end 0.10 and flow 5000 give 0.2 / 25,000,000 = 8e-9, which
            // lies inside the [1e-9, 1e-6] clamp applied next.
            double s = deltaP / (OutletFlowRate * OutletFlowRate);
            return Math.Max(0.000000001, Math.Min(0.000001, s));
        }

        /// <summary>
        /// 出水量
        /// </summary>
        public new double OutletFlowRate
        {
            // Hides the base member with new and forwards both get and set to the base property,
            // so the stored value is the same whichever static type is used.
            get => base.OutletFlowRate;
            set => base.OutletFlowRate = value;
        }

        /// <summary>
        /// Writes the combo derived from running units straight into base.Combo. This bypasses this
        /// class's Combo setter, so no units are switched. The format matches the Combo getter:
        /// "0", "N大", "N小" or "N大M小".
        /// </summary>
        public void RefreshComboFromUnitList()
        {
            int bigCount = UnitList.Count(u => u.IsRunning && u.UnitId != 4);
            int smallCount = UnitList.Count(u => u.IsRunning && u.UnitId == 4);

            // Example: three big units and unit 4 running give "3大1小". Only the small unit running
            // gives "1小".
            if (bigCount == 0 && smallCount == 0)
                base.Combo = "0";
            else if (smallCount == 0)
                base.Combo = $"{bigCount}大";
            else if (bigCount == 0)
                base.Combo = $"{smallCount}小";
            else
                base.Combo = $"{bigCount}大{smallCount}小";
        }

        /// <summary>
        /// 工况字符串（根据机组运行状态自动计算）
        /// 工况格式：X大 / X大Y小
        /// </summary>
        public override string Combo
        {
            // Always rebuilt from UnitList on each read, so whatever value the base class stores
            // is not what this getter returns.
            get
            {
                int bigCount = UnitList.Count(u => u.IsRunning && u.UnitId != 4);
                int smallCount = UnitList.Count(u => u.IsRunning && u.UnitId == 4);

                // All units stopped gives "0", which every plan routine and lookup in this class
                // treats as the stop combo.
                if (bigCount == 0 && smallCount == 0) return "0";
                if (smallCount == 0)
                    return $"{bigCount}大";
                if (bigCount == 0)
                    return $"{smallCount}小";

                return $"{bigCount}大{smallCount}小";
            }
            // After this call, the getter reports whatever units SetComboSwitchingUnits left
            // running, not necessarily the string that was assigned.
            set
            {
                // 设定工况即切换机组（4# 为小机组）并重算
                SetComboSwitchingUnits(value, u => u.UnitId != 4, u => u.UnitId == 4);
            }
        }


        /// <summary>
        /// Runs the routine of every plan that contains this instance, in A-to-F order. An instance
        /// found in several plans is therefore updated once per plan in a single call.
        /// </summary>
        public override void UpdateStationData()
        {
            Debug.WriteLine($"[UpdateStationData] 被调用，泵站实例: {this.GetHashCode()}");

            // All six memberships are evaluated before any routine runs, so changes one routine
            // makes cannot alter which later routines are chosen.
            bool inA = TryFindInPlan(DataCube.Future.Plan_A);
            bool inB = TryFindInPlan(DataCube.Future.Plan_B);
            bool inC = TryFindInPlan(DataCube.Future.Plan_C);
            bool inD = TryFindInPlan(DataCube.Future.Plan_D);
            bool inE = TryFindInPlan(DataCube.Future.Plan_E);
            bool inF = TryFindInPlan(DataCube.Future.Plan_F);

            if (inA)
            {
                UpdateStationData_Plan_A();
            }
            if (inB)
            {
                UpdateStationData_Plan_B();
            }
            if (inC)
            {
                UpdateStationData_Plan_C();
            }
            if (inD)
            {
                UpdateStationData_Plan_D();
            }
            if (inE)
            {
                UpdateStationData_Plan_E();
            }
            if (inF)
            {
                UpdateStationData_Plan_F();
            }
        }

        /// <summary>
        /// 智能计算目标工况下的末端压力（折中方案）
        /// </summary>
        private double CalculateTargetEndPressure(string targetCombo, double targetOutP,
                                                  double currentR, double currentEndP, double currentOutP)
        {
            // 1. 找到目标工况对应的压力点的历史数据
            var targetData = DataCube.Views.v_高二级_全局工况点
                .Where(x => x.工况 == targetCombo)
                .OrderBy(x => Math.Abs(x.压力 - targetOutP))
                .FirstOrDefault();

            // 2. 判断是否应该使用历史数据
            if (targetData != null && targetData.泵样本 >= 10 && targetData.典型R != null)
            {
                // History is trusted only when the current R is within 0.05 of the row's typical
                // R. Example: current 1.42 against typical 1.40 gives 0.02, which passes.
                double rDiff = Math.Abs(currentR - targetData.典型R.Value);

                // 只有当工况环境非常接近时，才允许使用历史末端压力
                if (rDiff < 0.05 && targetData.历史平均末端压力.HasValue)
                {
                    double historyEndP = targetData.历史平均末端压力.Value;

                    // ✅ 额外检查：如果历史数据和当前值差距太大（比如超过 0.05MPa）
                    // 这说明工况依然存在偏差，不应该直接硬切，而应该再过一次稳定器
                    if (Math.Abs(historyEndP - currentEndP) > 0.05)
                    {
                        return 稳定器公式(currentEndP, targetOutP, currentOutP, currentR);
                    }

                    // Reached only when the R values agree within 0.05 and the history end
                    // pressure lies within 0.05 MPa of the current one.
                    return historyEndP;
                }
            }

            // 3. 否则使用稳定器公式
            return 稳定器公式(currentEndP, targetOutP, currentOutP, currentR);
        }



        /// <summary>
        /// 稳定器公式（保持系统惯性）
        /// </summary>
        private double 稳定器公式(double currentEndP, double targetOutP, double currentOutP, double currentR)
        {
            // 1. 计算出水趋势（限制在±0.05 MPa，更平滑）
            double outTrend = targetOutP - currentOutP;
            // Limits how far the outlet pressure trend can push the end pressure in one step.
            double maxSmoothChange = 0.05;
            // Example: target 0.45 and current 0.30 give a trend of 0.15, clamped to 0.05. With R
            // 1.0 (K = 0.75) and current end 0.10, the result is 0.10 + 0.0375 = 0.1375, inside
            // the 0.005–0.5 clamp.
            outTrend = Math.Max(-maxSmoothChange, Math.Min(maxSmoothChange, outTrend));

            // 2. 计算调整系数 K
            double K = GetKByR(currentR);

            // 3. 计算目标末端压力
            double targetEndP = currentEndP + outTrend * K;

            // 4. 限制范围
            return Math.Max(0.005, Math.Min(0.5, targetEndP));
        }

        /// <summary>
        /// 根据 R 值返回调整系数 K
        /// </summary>
        private double GetKByR(double r)
        {
            // There are three bands: below 0.5 returns 0.85, above 0.85 returns 0.75, and anything
            // from 0.5 to 0.85 inclusive returns 0.5. So exactly 0.5 and exactly 0.85 both get
            // 0.5.
            if (r < 0.5)
            {
                return 0.85;
            }
            else if (r > 0.85)
            {
                return 0.75;
            }
            else
            {
                return 0.5;
            }
        }

        /// <summary>
        /// Y 压力健康状态
        /// 输入：高二级泵站的 OutletPressure（出水压力，当前时刻的实际压力）
        /// 输出：根据 FlowLoadRate 判断的压力状态
        /// </summary>
        [DisplayName("Y 压力健康状态")]
        public string PressureHealthStatus
        {
            get
            {
                // The abnormal-flow flag takes precedence over the load-rate thresholds below.
                if (IsOutletFlowRateAbnormal)
                    return "机组切换中 🔄";  // 压力即将恢复

                // FlowLoadRate from 0.88 to 1.12 inclusive counts as normal. Example: 1.05 is
                // normal, 1.13 is high and 0.87 is low.
                if (FlowLoadRate > 1.12) return "高压状态 ";
                if (FlowLoadRate < 0.88) return "低压状态 ";
                return "正常 ✅";
            }
        }


        /// <summary>
        /// 目标水量
        /// 输入：二级区域用户用水量 + 管网A路流量 + 三级泵站6、7、8的目标水量
        /// 输出：目标水量 = 二级区域用户用水量 - 二级供水B目标水量 + 管网A路流量 + 三级泵站目标水量之和
        /// </summary>
        [DisplayName("目标水量")]
        [Description("目标水量 = 二级区域用户用水量 - 二级供水B目标水量 + 管网A路流量 + 三级泵站目标水量")]
        public override double TargetFlow
        {
            get
            {
                // With no current time slice, or no chain under it, the target is 0 rather than an
                // exception.
                var currentGroup = GetCurrentTimeSlice()?.Group;
                if (currentGroup == null) return 0;

                // Index [0] is taken at each level. A null list on the path yields 0, the same as
                // a missing group.
                var pumpStationChain = currentGroup?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (pumpStationChain == null) return 0;

                // 获取流量值
                double zoneWaterUsage = this.ZoneWaterUsage;  // 二级区域用户用水量
                // The target of the second-level station at index 1 is subtracted, while the
                // pipe-network A flow and the three third-level targets are added.
                double secondLevelB_targetFlow = pumpStationChain.SecondLevel?.Stations?[1]?.TargetFlow ?? 0;  // 二级供水B目标水量
                double pipeNetworkA_flow = pumpStationChain.PipeNetwork?.YangShuangLuFlowRate ?? 0;  // 管网A路流量
                double sumThirdLevel_targetFlow =
                       (pumpStationChain.ThirdLevel?.Stations?[0]?.TargetFlow ?? 0) +  // 三级泵站6目标水量
                       (pumpStationChain.ThirdLevel?.Stations?[1]?.TargetFlow ?? 0) +  // 三级泵站7目标水量
                       (pumpStationChain.ThirdLevel?.Stations?[2]?.TargetFlow ?? 0);   // 三级泵站8目标水量

                // 计算目标水量
                // Example: 6000 − 1500 + 800 + (300 + 400 + 500) = 6500. A missing member counts
                // as 0, but ?[i] only guards against null, so a list shorter than the index still
                // throws.
                return zoneWaterUsage - secondLevelB_targetFlow + pipeNetworkA_flow + sumThirdLevel_targetFlow;
            }
            // Assignments are accepted and ignored, so the value is always recomputed from the
            // current slice.
            set
            {
                // 不实现 setter
            }
        }

        /// <summary>
        /// 根据工况选择流量和压力（折中方案）
        /// </summary>
        private (double Flow, double Pressure, double S) EstimateFlowAndPressureByCombo(string combo, double endPressure)
        {
            // A stopped combo returns zeros for flow, pressure and S.
            if (combo == "0")
            {
                return (0, 0, 0);
            }

            // 根据工况计算泵的特征系数
            int bigPumpCount = 0;
            int smallPumpCount = 0;

            // 解析工况：如"3大1小" → 3大1小
            if (combo.Contains("大"))
            {
                // Splitting on 大 leaves the big count before it. Example: "3大1小" becomes ["3",
                // "1小"], giving 3.
                var bigParts = combo.Split('大');
                // A non-numeric prefix leaves the count at 0 instead of throwing.
                if (bigParts.Length > 0 && int.TryParse(bigParts[0], out int big))
                    bigPumpCount = big;
            }
            if (combo.Contains("小"))
            {
                // The text before 小 is taken. If it still contains 大, the part after 大 is parsed.
                // Example: "3大1小" gives "3大1", then ["3", "1"], so 1. "1小" gives "1", so 1.
                var smallParts = combo.Split('小');
                string beforeSmall = smallParts[0];
                if (beforeSmall.Contains("大"))
                {
                    var afterBig = beforeSmall.Split('大');
                    if (afterBig.Length > 1 && int.TryParse(afterBig[1], out int small))
                        smallPumpCount = small;
                }
                else
                {
                    if (int.TryParse(beforeSmall, out int small))
                        smallPumpCount = small;
                }
            }

            // 流量特征：大高机额定流量约2500 m³/h，小高机约1100 m³/h
            double estimatedFlow = bigPumpCount * 2500 + smallPumpCount * 1100;

            // 压力特征：固定阻力系数估算
            double baseSForCombo = 0.00000001;

            // Example: "3大1小" estimates 3 × 2500 + 1100 = 8600. With end pressure 0.10, 1e-8 ×
            // 8600² ≈ 0.7396 is added, giving about 0.84, which the next line cuts to the 0.7
            // ceiling.
            double estimatedPressure = endPressure + baseSForCombo * estimatedFlow * estimatedFlow;
            estimatedPressure = Math.Max(0.01, Math.Min(0.7, estimatedPressure));

            // The fixed 1e-8 is returned as S, not a value derived from the estimate.
            return (estimatedFlow, estimatedPressure, baseSForCombo);
        }

        /// <summary>
        /// 判断当前泵站是否属于指定规划频谱
        /// </summary>
        private bool TryFindInPlan(TimeManager plan)
        {
            // A null plan counts as not found.
            if (plan == null) return false;

            // Walks every slice and compares by reference, so only this exact object matches, not
            // an equal station from another slice.
            for (int i = 0; i < plan.SliceCount; i++)
            {
                var slice = plan[i];
                // Only the first station of the second level in each slice is compared.
                var station = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                if (station == this)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 上一末端压力区间的分档边界（每档 0.01 MPa）
        /// </summary>
        private static readonly double[] _末端压力区间 =
        {
            0, 0.01, 0.02, 0.03, 0.04, 0.05, 0.06, 0.07, 0.08, 0.09, 0.1, 0.11, 0.12, 0.13, 0.14, 0.15
        };

        /// <summary>
        /// 工况切换末端压力对照表：(上一工况, 当前工况) → 按上一末端压力分档得到的新末端压力
        /// </summary>
        private static readonly Dictionary<(string, string), double[]> _工况切换末端压力表 = new Dictionary<(string, string), double[]>
        {
            { ("1小", "1大"),       new double[] { 0, 0.01, 0.02, 0.03, 0.04 } },
            { ("1大", "1大1小"),    new double[] { 0, 0.01, 0.02, 0.03, 0.04 } },
            { ("1大", "2大"),       new double[] { 0, 0.04, 0.04, 0.06 } },
            { ("1大1小", "2大1小"), new double[] { 0, 0.04, 0.05, 0.06 } },
            { ("2大", "2大1小"),    new double[] { 0, 0.01, 0.02 } },
            { ("2大", "3大"),       new double[] { 0.02, 0.03, 0.04, 0.05, 0.05, 0.05, 0.06, 0.07, 0.08, 0.09, 0.1 } },
            { ("2大1小", "3大1小"), new double[] { 0.02, 0.02, 0.03, 0.05, 0.07, 0.08 } },
            { ("3大", "3大1小"),    new double[] { 0, 0.01, 0.02, 0.03, 0.04, 0.06, 0.09 } },
            { ("3大", "4大"),       new double[] { 0.01, 0.02, 0.03, 0.04, 0.05 } },
            { ("3大1小", "4大1小"), new double[] { 0, 0.02, 0.03, 0.04, 0.05 } },
            { ("4大", "4大1小"),    new double[] { 0, 0.01, 0.02 } },
            { ("4大1小", "4大"),    new double[] { 0, 0.01, 0.02, 0.03, 0.03, 0.04 } },
            { ("4大1小", "3大1小"), new double[] { 0, 0.01, 0.01, 0.02, 0.02, 0.03 } },
            { ("4大", "3大"),       new double[] { 0, 0.01, 0.02, 0.02, 0.03, 0.03, 0.04, 0.04, 0.04, 0.06, 0.05, 0.05, 0.09 } },
            { ("3大1小", "2大1小"), new double[] { 0, 0, 0.01, 0.02, 0.03, 0.03, 0.03, 0.03, 0.04, 0.05, 0.04 } },
            { ("3大1小", "3大"),    new double[] { 0, 0.01, 0.02, 0.02, 0.03, 0.04, 0.05, 0.05, 0.06, 0.08, 0.08 } },
            { ("3大", "2大"),       new double[] { 0, 0.01, 0.02, 0.02, 0.03, 0.03, 0.03, 0.04, 0.04, 0.05, 0.05, 0.05, 0.06, 0.06, 0.07 } },
            { ("2大1小", "2大"),    new double[] { 0, 0.01, 0.02, 0.03, 0.04, 0.04, 0.04, 0.05, 0.05, 0.05, 0.05, 0.06, 0.06, 0.07 } },
            { ("2大1小", "1大1小"), new double[] { 0, 0.01, 0.02, 0.02, 0.02, 0.02, 0.02, 0.02, 0.02, 0.02, 0.03, 0.03, 0.04 } },
            { ("1大1小", "1大"),    new double[] { 0, 0.01, 0.01, 0.02, 0.02, 0.02, 0.03, 0.03, 0.03, 0.04, 0.04, 0.04 } },
            { ("2大", "1大"),       new double[] { 0, 0.01, 0.01, 0.02, 0.02, 0.02, 0.02, 0.02, 0.02, 0.02, 0.03 } },
        };

        /// <summary>
        /// 根据工况切换和上一末端压力计算新的末端压力，无匹配时返回 -1
        /// </summary>
        private double CalculateEndPressure_Gao2Ji(string 上一工况, string 当前工况, double 上一末端压力, int hour)
        {
            // 从停机启动：按切片所在小时取初始末端压力
            if (上一工况 == "0")
            {
                // After a stop the initial end pressure depends on the slice's hour. It falls back
                // to 0.05 when the lookup returns null.
                double? 初始末端压力 = MelleTra.FutureData.CalculateFutureData_Gaoerji_EndPressure.Get高二级初始末端压力(当前工况, hour);
                return 初始末端压力 ?? 0.05;
            }

            // A transition pair not listed here returns -1. The Plan B and C loops treat -1 as no
            // match and stop walking the slices; a held combo never reaches this lookup.
            if (!_工况切换末端压力表.TryGetValue((上一工况, 当前工况), out var 压力表))
                return -1;

            // The shorter of the two arrays limits the search. Each table has at most 15 entries,
            // so index i + 1 stays inside the 16 band edges.
            for (int i = 0; i < 压力表.Length; i++)
            {
                // Bands are half-open [edge i, edge i + 1). Example: previous end pressure 0.025
                // with ("2大", "3大") falls in band 2, giving 0.04.
                if (上一末端压力 >= _末端压力区间[i] && 上一末端压力 < _末端压力区间[i + 1])
                    return 压力表[i];
            }
            // A previous pressure at or beyond the table's last band, or below 0, also returns -1.
            // Example: ("2大", "2大1小") has three entries, so any pressure of 0.03 or more gives -1.
            return -1;
        }

        // 高二级工况流量映射（大高机 ≈2500m³/h，小高机 ÷ 大高机 ≈ 0.44）
        private static readonly Dictionary<string, double> _工况流量映射 = new Dictionary<string, double>
        {
            { "0",      0 },      // 停机
            { "1大",    3015 },
            { "1大1小", 4005 },
            { "2大",    5490 },
            { "2大1小", 6505 },
            { "3大",    7841 },
            { "3大1小", 8692 },
            { "4大",    9877 },
            { "4大1小", 10658 },
        };


        // 静态字段：防止递归
        private static bool _isCalculatingPlanA = false;

        /// <summary>
        /// 计划A的预测更新（完全独立）
        /// </summary>
        private void UpdateStationData_Plan_A()
        {
            // The static flag blocks re-entry from any instance while a Plan A update runs. The
            // finally block clears it even after an early return or exception.
            if (_isCalculatingPlanA) return;
            _isCalculatingPlanA = true;
            try
            {
                // Reads slice 0's station and writes the prediction onto slice 1's station. No
                // other slice is touched.
                var station1 = DataCube.Future.Plan_A[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?
                               .PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                var station2 = DataCube.Future.Plan_A[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?
                               .PumpStationChain?[0]?.SecondLevel?.Stations?[0];

                // Stops when either slice lacks a station or slice 0's combo is empty. The combo
                // used is slice 0's, not this instance's.
                if (station1 == null || station2 == null || string.IsNullOrEmpty(station1.Combo)) return;

                // A missing second-level end pressure defaults to 0.01.
                double endPressure = DataCube.Future.Plan_A[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?
                                     .PumpStationChain?[0]?.SecondLevelEndPressure ?? 0.01;

                var (success, flow, outP, s) = MatchFlowAndPressure(endPressure, station1.Combo);

                if (!success) return;

                // 2.2 赋值
                station2.OutletPressure = outP;
                station2.OutletFlowRate = flow;

                Debug.WriteLine($"[Plan_A] 预测完成: 流量={flow}, 压力={outP}");
            }
            finally
            {
                _isCalculatingPlanA = false;
            }
        }

        /// <summary>
        /// Picks the pump-characteristic point whose recorded pressure best agrees with end
        /// pressure plus S·Q² at that point's own flow.
        /// </summary>
        private (bool Success, double Flow, double OutP, double S) MatchFlowAndPressure(double endPressure, string combo)
        {
            // ✅ 停机工况直接返回
            if (combo == "0")
            {
                // A stopped combo returns flow 0 and pressure 0.01, marked as success.
                return (true, 0, 0.01, 0);
            }

            // 如果没有历史数据，使用估算值
            if (!DataCube.Views.v_高二级_泵特性.ContainsKey(combo))
            {
                var (flow, pressure, estimatedS) = EstimateFlowAndPressureByCombo(combo, endPressure);
                Debug.WriteLine($"[MatchFlowAndPressure] 工况 {combo} 无历史数据，使用估算值: 流量={flow:F0}, 压力={pressure:F3}");
                return (true, flow, pressure, estimatedS);
            }

            // 遍历查找最佳匹配点
            var best = DataCube.Views.v_高二级_泵特性[combo]
                .Select(pumpPoint =>
                {
                    // The resistance band is chosen by the half-open flow interval [start, end).
                    // With no band, a default of 100 is used before scaling.
                    var resistance = DataCube.Views.v_高二级_管网阻力
                        .FirstOrDefault(r => pumpPoint.平均流量 >= r.流量区间起始 && pumpPoint.平均流量 < r.流量区间结束);
                    // Stored S values are divided by 1e10. Example: 100 becomes 1e-8, so at 5000
                    // m³/h S·Q² = 0.25.
                    double s = (resistance?.平均S ?? 100.0) / 1e10;

                    // Example: end pressure 0.10 plus 0.25 gives 0.35, and the point whose 压力区间 is
                    // closest to 0.35 wins.
                    double calculatedTotalPressure = endPressure + (s * Math.Pow(pumpPoint.平均流量, 2));
                    return new
                    {
                        Flow = pumpPoint.平均流量,
                        Pressure = pumpPoint.压力区间,
                        S = s,
                        Diff = Math.Abs(pumpPoint.压力区间 - calculatedTotalPressure)
                    };
                })
                .OrderBy(x => x.Diff)
                .FirstOrDefault();

            // Success is reported even when the characteristic list is empty, with flow 0 and
            // pressure 0.01.
            return best != null ? (true, best.Flow, best.Pressure, best.S) : (true, 0, 0.01, 0);
        }

        // 辅助字段
        private string _predictionSourceForPlanB = null;

        /// <summary>
        /// 设置计划B的预测来源
        /// </summary>
        public void SetPredictionSourceForPlanB(string source)
        {
            // Stores the text as given. PredictionSource returns it only while this instance is
            // found in Plan_B.
            _predictionSourceForPlanB = source;
        }

        // 静态字段：防止递归 + 切片历史工况缓存
        private static bool _isCalculatingPlanB = false;
        /// <summary>
        /// These caches are static and keyed only by slice index. They are shared by every instance
        /// and survive between runs, so a rerun starting at slice i predicts from whatever combo
        /// and pressure an earlier run stored for the slice before it, i - 1.
        /// </summary>
        private static readonly Dictionary<int, string> _sliceLastComboMap_B = new Dictionary<int, string>();
        /// <summary>
        /// Written at the same index as the combo map on every path that writes either, so a combo
        /// key always has a matching pressure key.
        /// </summary>
        private static readonly Dictionary<int, double> _sliceLastPressureMap_B = new Dictionary<int, double>();

        /// <summary>
        /// Walks Plan_B slices from this station's index, carrying the previous slice's combo and
        /// end pressure forward. Stopped slices zero everything. Slices whose combo equals their
        /// original reuse the original end pressure. Other slices get a new end pressure from the
        /// transition table, then matched flow and outlet pressure. The third-level station 1 inlet
        /// always mirrors the end pressure.
        /// </summary>
        private void UpdateStationData_Plan_B()
        {
            // A negative index from GetStationIndexInPlan ends the update before the re-entry flag
            // is taken, so an instance outside the plan never holds it.
            int startIndex = GetStationIndexInPlan(DataCube.Future.Plan_B);
            if (startIndex < 0) return;

            // ✅ 防重入：防止递归调用导致末端压力混乱
            if (_isCalculatingPlanB) return;
            _isCalculatingPlanB = true;

            try
            {
                int sliceCount = DataCube.Future.Plan_B?.SliceCount ?? 0;
                if (sliceCount == 0) return;

                string lastCombo = null;
                double lastPressure = 0;

                for (int i = startIndex; i < sliceCount; i++)
                {
                    var slice = DataCube.Future.Plan_B[i];
                    var pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    // A slice is processed only when its first second-level station is this class
                    // and its second third-level station is StationLevel_3_QinJiaGang. Skipped
                    // slices do not update lastCombo, so the next slice predicts from an older
                    // one.
                    var station = pumpStationChain?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                    var thirdStation = pumpStationChain?.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;

                    if (station == null || thirdStation == null) continue;

                    // Each slice's own station supplies the combo, derived from that station's
                    // running units.
                    string combo = station.Combo;

                    if (string.IsNullOrEmpty(combo) || combo == "0")
                    {
                        // The zero end pressure is also pushed to the third-level inlet. Carrying
                        // "0" forward makes the next running slice take the from-stop path in
                        // CalculateEndPressure_Gao2Ji.
                        station.EndPressure = 0;
                        thirdStation.InletPressure = station.EndPressure;
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0;
                        station.SetPredictionSourceForPlanB("0工况(停机)");
                        lastCombo = "0";
                        lastPressure = 0;
                        _sliceLastComboMap_B[i] = "0";
                        _sliceLastPressureMap_B[i] = 0;
                        continue;
                    }

                    // 重置时：直接用原始工况匹配，不继承
                    if (combo == station.OriginalCombo)
                    {
                        // The original combo resets end pressure to the stored original, ignoring
                        // anything carried from earlier slices.
                        station.EndPressure = station.OriginalEndPressure;
                        thirdStation.InletPressure = station.EndPressure;
                        // The fourth tuple element here is the sample count, not an S value.
                        var (success, flow, outP, sampleCount) = MatchFlowAndPressure_Gao2Ji(station.EndPressure, combo);
                        if (success)
                        {
                            // Flow is rounded to whole units and pressure to three decimals, as on
                            // the normal path below.
                            station.OutletFlowRate = Math.Round(flow, 0);
                            station.OutletPressure = Math.Round(outP, 3);
                            station.SetPredictionSourceForPlanB($"重置: {combo} 末端={station.EndPressure:F2} 样本={sampleCount}");
                        }
                        else
                        {
                            station.OutletFlowRate = 0;
                            station.OutletPressure = 0;
                            station.SetPredictionSourceForPlanB($"原始工况重置无匹配: {combo} 末端={station.EndPressure:F2}");
                        }
                        lastCombo = combo;
                        lastPressure = station.EndPressure;
                        _sliceLastComboMap_B[i] = combo;
                        _sliceLastPressureMap_B[i] = station.EndPressure;
                        continue;
                    }

                    // 计算末端压力
                    string predictFromCombo;
                    double predictFromPressure;
                    // Only the starting slice may pull state from the static caches. Later slices
                    // use the running lastCombo and lastPressure.
                    if (i == startIndex)
                    {
                        // 起始：优先使用保存的历史工况，否则使用原始工况
                        if (_sliceLastComboMap_B.ContainsKey(i - 1))
                        {
                            predictFromCombo = _sliceLastComboMap_B[i - 1];
                            predictFromPressure = _sliceLastPressureMap_B[i - 1];
                        }
                        else
                        {
                            // With nothing cached, the original combo and end pressure are the
                            // baseline. For startIndex 0 the key -1 is never stored, so this
                            // branch always applies.
                            predictFromCombo = station.OriginalCombo;
                            predictFromPressure = station.OriginalEndPressure;
                        }
                    }
                    else
                    {
                        predictFromCombo = lastCombo;
                        predictFromPressure = lastPressure;
                    }

                    // Flow and pressure are matched only after EndPressure is set, because the
                    // match is keyed on the new end pressure.
                    // 沿用上一小时的工况不是换车：末端压力保持不变
                    double newEndPressure = predictFromCombo == combo ? predictFromPressure
                        : CalculateEndPressure_Gao2Ji(predictFromCombo, combo, predictFromPressure, slice.DataTime.Hour);
                    // Zero is a valid end pressure here; only the -1 sentinel counts as a table
                    // miss.
                    if (newEndPressure >= 0)
                    {
                        station.EndPressure = newEndPressure;
                        thirdStation.InletPressure = station.EndPressure;
                    }
                    else
                    {
                        // CalculateEndPressure_Gao2Ji 表无匹配 → 末端压力归0，流量归0
                        station.SetPredictionSourceForPlanB($"{predictFromCombo}→{combo} 末端压力={station.EndPressure:F2} 无匹配数据");
                        // The source text is written before EndPressure is zeroed, so it reports
                        // the slice's prior end pressure.
                        station.EndPressure = 0;
                        thirdStation.InletPressure = station.EndPressure;
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0;
                        // break ends the walk, so later slices keep whatever values they held
                        // before this run. No cache entry is written for this slice.
                        break;
                    }

                    // 匹配流量和压力
                    var (success2, flow2, outP2, sampleCount2) = MatchFlowAndPressure_Gao2Ji(station.EndPressure, combo);
                    // A failed lookup here zeroes flow and pressure but keeps the new end pressure
                    // and still advances the carried state, unlike the table miss above.
                    if (success2)
                    {
                        station.OutletFlowRate = Math.Round(flow2, 0);
                        station.OutletPressure = Math.Round(outP2, 3);
                        station.SetPredictionSourceForPlanB($" {combo} 末端压力={station.EndPressure:F2} 样本={sampleCount2}");
                    }
                    else
                    {
                        station.SetPredictionSourceForPlanB($"{predictFromCombo}→{combo} 末端压力={station.EndPressure:F2} 无匹配数据");
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0;
                    }

                    lastCombo = combo;
                    lastPressure = station.EndPressure;
                    _sliceLastComboMap_B[i] = combo;
                    _sliceLastPressureMap_B[i] = station.EndPressure;
                }
            }
            finally
            {
                // Clears the flag on every exit, including the early return for zero slices.
                _isCalculatingPlanB = false;
            }
        }

        // 辅助字段
        private string _predictionSourceForPlanC = null;

        /// <summary>
        /// 设置计划C的预测来源
        /// </summary>
        public void SetPredictionSourceForPlanC(string source)
        {
            _predictionSourceForPlanC = source;
        }

        // 静态字段：防止递归 + 切片历史工况缓存
        private static bool _isCalculatingPlanC = false;
        /// <summary>
        /// Plan C's own slice caches, separate from Plan B's and shared by every instance. Runs on
        /// the two plans never see each other's carried state.
        /// </summary>
        private static readonly Dictionary<int, string> _sliceLastComboMap = new Dictionary<int, string>();
        private static readonly Dictionary<int, double> _sliceLastPressureMap = new Dictionary<int, double>();

        /// <summary>
        /// Same procedure as Plan B, applied to Plan_C with its own flag, caches and source text.
        /// </summary>
        private void UpdateStationData_Plan_C()
        {
            int startIndex = GetStationIndexInPlan(DataCube.Future.Plan_C);
            if (startIndex < 0) return;

            // ✅ 防重入：防止递归调用导致末端压力混乱
            if (_isCalculatingPlanC) return;
            _isCalculatingPlanC = true;

            try
            {
                int sliceCount = DataCube.Future.Plan_C?.SliceCount ?? 0;
                if (sliceCount == 0) return;

                string lastCombo = null;
                double lastPressure = 0;

                for (int i = startIndex; i < sliceCount; i++)
                {
                    var slice = DataCube.Future.Plan_C[i];
                    var pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    var station = pumpStationChain?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                    var thirdStation = pumpStationChain?.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;

                    if (station == null || thirdStation == null) continue;

                    string combo = station.Combo;

                    if (string.IsNullOrEmpty(combo) || combo == "0")
                    {
                        station.EndPressure = 0;
                        thirdStation.InletPressure = station.EndPressure;
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0;
                        station.SetPredictionSourceForPlanC("0工况(停机)");
                        lastCombo = "0";
                        lastPressure = 0;
                        _sliceLastComboMap[i] = "0";
                        _sliceLastPressureMap[i] = 0;
                        continue;
                    }

                    // 重置时：直接用原始工况匹配，不继承
                    if (combo == station.OriginalCombo)
                    {
                        station.EndPressure = station.OriginalEndPressure;
                        thirdStation.InletPressure = station.EndPressure;
                        var (success, flow, outP, sampleCount) = MatchFlowAndPressure_Gao2Ji(station.EndPressure, combo);
                        if (success)
                        {
                            station.OutletFlowRate = Math.Round(flow, 0);
                            station.OutletPressure = Math.Round(outP, 3);
                            station.SetPredictionSourceForPlanC($"重置: {combo} 末端={station.EndPressure:F2} 样本={sampleCount}");
                        }
                        else
                        {
                            station.OutletFlowRate = 0;
                            station.OutletPressure = 0;
                            station.SetPredictionSourceForPlanC($"原始工况重置无匹配: {combo} 末端={station.EndPressure:F2}");
                        }
                        lastCombo = combo;
                        lastPressure = station.EndPressure;
                        _sliceLastComboMap[i] = combo;
                        _sliceLastPressureMap[i] = station.EndPressure;
                        continue;
                    }

                    // 计算末端压力
                    string predictFromCombo;
                    double predictFromPressure;
                    // As in Plan B, only the starting slice consults the caches, and key -1 never
                    // exists when starting at slice 0.
                    if (i == startIndex)
                    {
                        // 起始：优先使用保存的历史工况，否则使用原始工况
                        if (_sliceLastComboMap.ContainsKey(i - 1))
                        {
                            predictFromCombo = _sliceLastComboMap[i - 1];
                            predictFromPressure = _sliceLastPressureMap[i - 1];
                        }
                        else
                        {
                            predictFromCombo = station.OriginalCombo;
                            predictFromPressure = station.OriginalEndPressure;
                        }
                    }
                    else
                    {
                        predictFromCombo = lastCombo;
                        predictFromPressure = lastPressure;
                    }

                    // 沿用上一小时的工况不是换车：末端压力保持不变
                    double newEndPressure = predictFromCombo == combo ? predictFromPressure
                        : CalculateEndPressure_Gao2Ji(predictFromCombo, combo, predictFromPressure, slice.DataTime.Hour);
                    if (newEndPressure >= 0)
                    {
                        station.EndPressure = newEndPressure;
                        thirdStation.InletPressure = station.EndPressure;
                    }
                    else
                    {
                        // CalculateEndPressure_Gao2Ji 表无匹配 → 末端压力归0，流量归0
                        station.SetPredictionSourceForPlanC($"{predictFromCombo}→{combo} 末端压力={station.EndPressure:F2} 无匹配数据");
                        station.EndPressure = 0;
                        thirdStation.InletPressure = station.EndPressure;
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0;
                        // As in Plan B, a table miss ends the walk without caching this slice.
                        break;
                    }

                    // 匹配流量和压力
                    var (success2, flow2, outP2, sampleCount2) = MatchFlowAndPressure_Gao2Ji(station.EndPressure, combo);
                    if (success2)
                    {
                        station.OutletFlowRate = Math.Round(flow2, 0);
                        station.OutletPressure = Math.Round(outP2, 3);
                        station.SetPredictionSourceForPlanC($" {combo} 末端压力={station.EndPressure:F2} 样本={sampleCount2}");
                    }
                    else
                    {
                        // Unlike Plan B, this message names the running lastCombo, or 起始 when no
                        // earlier slice in this run set it, rather than predictFromCombo.
                        station.SetPredictionSourceForPlanC($"{(lastCombo ?? "起始")}→{combo} 末端压力={station.EndPressure:F2} 无匹配数据");
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0;
                    }

                    lastCombo = combo;
                    lastPressure = station.EndPressure;
                    _sliceLastComboMap[i] = combo;
                    _sliceLastPressureMap[i] = station.EndPressure;
                }
            }
            finally
            {
                _isCalculatingPlanC = false;
            }
        }

        /// <summary>
        /// 根据末端压力和工况查表（v_高二级_泵特性_末端压力_10min）匹配流量和出水压力，样本数不足5时视为无匹配
        /// </summary>
        private static (bool Success, double Flow, double OutP, int SampleCount) MatchFlowAndPressure_Gao2Ji(
            double 末端压力, string combo)
        {
            // A stopped or empty combo fails with zeros instead of returning a stop point. The
            // Plan B and C loops handle stops before calling this.
            if (combo == "0" || string.IsNullOrEmpty(combo))
                return (false, 0, 0, 0);

            // If the view itself is null, the ?. chain yields null and the lookup fails. Otherwise
            // the combo's rows are ordered by distance of their end-pressure band from the
            // request.
            var entry = DataCube.Views.v_高二级_泵特性_末端压力_10min
                ?.Where(x => x.运行工况 == combo)
                .OrderBy(x => Math.Abs(x.末端压力区间 - 末端压力))
                .FirstOrDefault();

            // Only the nearest row is tried. With fewer than 5 samples the lookup fails rather
            // than moving to the next row. Example: bands 0.05 (12 samples) and 0.06 (3 samples)
            // with request 0.058 pick 0.06 and fail.
            if (entry != null && entry.样本数 >= 5)
                return (true, entry.平均流量, entry.平均出水压力, entry.样本数);

            return (false, 0, 0, 0);
        }

        // 辅助字段
        private string _predictionSourceForPlanD = null;

        /// <summary>
        /// 设置计划D的预测来源
        /// </summary>
        public void SetPredictionSourceForPlanD(string source)
        {
            _predictionSourceForPlanD = source;
        }

        private static bool _isCalculatingPlanD = false;

        /// <summary>
        /// For each Plan_D slice from this station's index, matches flow and outlet pressure from
        /// the slice's original inlet pressure. The resulting supply ratio is compared with two
        /// reference R values, and the match is either kept or corrected. Inlet pressures are then
        /// derived for third-level stations 0 to 2.
        /// </summary>
        private void UpdateStationData_Plan_D()
        {
            int startIndex = GetStationIndexInPlan(DataCube.Future.Plan_D);
            if (startIndex < 0) return;

            if (_isCalculatingPlanD) return;
            _isCalculatingPlanD = true;

            try
            {
                int sliceCount = DataCube.Future.Plan_D?.SliceCount ?? 0;
                if (sliceCount == 0) return;

                // 读取当前工况（用于查询工况R，不缓存）
                string 当前工况 = this.Combo;
                // This instance's combo drives the typical-R lookup and the stop check for every
                // slice. Matching uses each slice's own combo.
                if (string.IsNullOrEmpty(当前工况)) return;

                // 1. 查询当前工况的历史典型R（从 R偏差 表）
                var 工况R_偏差对象 = DataCube.Views.v_高二级R_偏差分析?
                    .FirstOrDefault(x => x.工况 == 当前工况);
                // A typical R is used only with at least 10 samples; otherwise 1.5 is assumed.
                double 工况R = 工况R_偏差对象 != null && 工况R_偏差对象.样本数 >= 10
                    ? (double)工况R_偏差对象.典型R
                    : 1.5; // 默认值

                // When this instance is stopped, every slice from the start index gets stopped
                // values regardless of its own combo, and the routine returns.
                if (当前工况 == "0")
                {
                    for (int i = startIndex; i < sliceCount; i++)
                    {
                        var slice = DataCube.Future.Plan_D[i];
                        var pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                        var nextStation = pumpStationChain?.SecondLevel?.Stations?[0];
                        if (nextStation == null) continue;

                        nextStation.OutletPressure = 0.01;
                        nextStation.OutletFlowRate = 0;

                        if (nextStation is Station_Gaoerji gaoErJiNext)
                        {
                            gaoErJiNext.Meter1FlowRate = 0;
                            gaoErJiNext.Meter2FlowRate = 0;
                            gaoErJiNext.SetPredictionSourceForPlanD("0工况(停机)");
                        }

                        // 覃站站压力 = 0
                        if (pumpStationChain?.ThirdLevel?.Stations?.Count > 1)
                            pumpStationChain.ThirdLevel.Stations[1].InletPressure = 0;
                    }
                    return;
                }

                // This instance's Original_R is the fallback for slices whose own value is
                // unusable.
                double 当前工况R = this.Original_R;

                for (int i = startIndex; i < sliceCount; i++)
                {
                    var slice = DataCube.Future.Plan_D[i];
                    var pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    // Typed as the base station, so slices holding another station class are still
                    // processed, though only this class receives the source text.
                    var 泵站 = pumpStationChain?.SecondLevel?.Stations?[0];
                    if (泵站 == null) continue;

                    // ✅ 优先使用 Original_R（基准R），无效时使用当前泵站的基准R
                    double targetR = 泵站.Original_R;
                    // A value of 1.0 is treated as unset, the same as zero or negative. Example: a
                    // slice Original_R of 1.0 is replaced by this instance's value.
                    if (targetR <= 0 || targetR == 1.0) targetR = 当前工况R;

                    // 2. 用原始末端压力匹配流量
                    double 原始末端压力 = 泵站.OriginalInletPressure;
                    // The slice's OriginalInletPressure serves as the end pressure for matching,
                    // with the slice's own combo.
                    var (success, 匹配流量, 出水压力, 匹配到的S值) = MatchFlowAndPressure_D(原始末端压力, 泵站.Combo);

                    // A failed match leaves that slice's values as they were.
                    if (!success) continue;

                    // 3. 计算供需比和偏差
                    // 用户用水量兜底：0 或 NaN 都不能当除数，否则供需比变 ∞/NaN，全链末端压力归零
                    double 安全用水量 = 泵站.ZoneWaterUsage > 0 ? 泵站.ZoneWaterUsage : 1.0;
                    // Example: matched flow 6000 with usage 4000 gives 1.5.
                    double 本站供需比 = 匹配流量 / 安全用水量;
                    double 环境R偏差 = (本站供需比 - targetR) / targetR; // 与基准R的偏差
                    double relativeDiff = (本站供需比 - 工况R) / 工况R;   // 与工况历史典型R的偏差

                    // Both deviations must be under 15%. Example: ratio 1.5 against targetR 1.4
                    // gives 0.071, and against typical 1.5 gives 0, so the history path is taken.
                    bool 历史匹配 = Math.Abs(环境R偏差) < 0.15 && Math.Abs(relativeDiff) < 0.15;

                    // 5. 设置来源信息
                    int sampleCount = 工况R_偏差对象?.样本数 ?? 0;
                    string sourceInfo;
                    if (历史匹配)
                    {
                        sourceInfo = $"历史匹配 (环境R偏差:{环境R偏差:P1}, 数据源R偏差:{relativeDiff:P1}, 样本数:{sampleCount})";
                    }
                    else
                    {
                        sourceInfo = $"动态修正 (环境R偏差:{环境R偏差:P1}, 数据源R偏差:{relativeDiff:P1}, 样本数:{sampleCount})";
                    }

                    (泵站 as Station_Gaoerji)?.SetPredictionSourceForPlanD(sourceInfo);

                    // 设置出水流量和压力，并计算覃站站压力
                    double 压差;
                    if (历史匹配)
                    {
                        // The history path writes the matched values unrounded; the corrected path
                        // below rounds them.
                        泵站.OutletFlowRate = 匹配流量;
                        泵站.OutletPressure = 出水压力;
                        // Stored on this instance rather than on the slice's station, and only on
                        // the history path.
                        _matchedS = 匹配到的S值;

                        // The pressure left after the pipe loss S·Q² at the matched flow.
                        压差 = 泵站.OutletPressure - 匹配到的S值 * Math.Pow(泵站.OutletFlowRate, 2);
                    }
                    else
                    {
                        // 计算校正系数：用数据源R（relativeDiff）校正，供需比不足时压力升高
                        double rAdjust = 0.4;
                        double correctionFactor;
                        // Surplus supply (positive deviation) gives a factor below 1 and a
                        // shortfall gives one above 1. Example: 0.5 gives 1 / 1.2 ≈ 0.833, and
                        // -0.5 gives 1.2.
                        if (relativeDiff > 0)
                            correctionFactor = 1.0 / (1.0 + relativeDiff * rAdjust);
                        else
                            correctionFactor = 1.0 - relativeDiff * rAdjust;
                        // The factor is held between 0.3 and 2.5.
                        correctionFactor = Math.Max(0.3, Math.Min(2.5, correctionFactor));

                        double δP = 出水压力 - 匹配到的S值 * Math.Pow(匹配流量, 2);

                        // Example: factor 1.2 and flow 6000 give 6000 × 1.2^0.7 ≈ 6817. Pressure
                        // and the pressure difference are both divided by 1.2^0.4 ≈ 1.076.
                        double correctedFlow = 匹配流量 * Math.Pow(correctionFactor, 0.7);
                        double correctedP = 出水压力 / Math.Pow(correctionFactor, 0.4);
                        压差 = δP / Math.Pow(correctionFactor, 0.4);

                        泵站.OutletFlowRate = Math.Round(correctedFlow, 0);
                        泵站.OutletPressure = Math.Round(correctedP, 3);
                    }

                    // Clamped to [1.1e-6, 0.45] before being written to third-level station 1.
                    压差 = Math.Max(1.1e-6, Math.Min(0.45, 压差));

                    // ✅ 覃站站压力
                    if (pumpStationChain.ThirdLevel?.Stations?.Count > 1)
                        pumpStationChain.ThirdLevel.Stations[1].InletPressure = Math.Round(压差, 3);

                    // ✅ 计算黄站压力（按高出压力与覃站压力之差 × 0.938 衰减）
                    if (pumpStationChain.ThirdLevel?.Stations?.Count > 0)
                    {
                        // Equals 0.062 × outlet + 0.938 × 压差. Example: outlet 0.30 and 压差 0.10
                        // give 0.30 − 0.1876 = 0.1124, within the 0–0.2 clamp.
                        double huangJuewanPressure = 泵站.OutletPressure - 0.938 * (泵站.OutletPressure - 压差);
                        huangJuewanPressure = Math.Max(0, Math.Min(0.2, huangJuewanPressure));
                        pumpStationChain.ThirdLevel.Stations[0].InletPressure = Math.Round(huangJuewanPressure, 3);
                    }

                    // ✅ 衰减站 = 高出压力 - 黄站压力（向下取整为0）
                    if (pumpStationChain.ThirdLevel?.Stations?.Count > 2)
                    {
                        // 黄桷湾 is ThirdLevel.Stations[0].
                        double 黄站压力 = pumpStationChain.ThirdLevel.Stations[0].InletPressure;
                        // Stations[0] was written just above in this same slice, because a count
                        // above 2 implies the previous block ran.
                        double 高出压力 = 泵站.OutletPressure;
                        double 衰减压力 = Math.Max(0, 高出压力 - 黄站压力);
                        // When the outlet pressure is at least the Stations[0] inlet, this reduces
                        // to that inlet − 0.008. Example: inlet 0.10 gives 0.092. Otherwise it is
                        // outlet − 0.008, capped at inlet − 0.003 below.
                        double 统计站压力 = 高出压力 - 衰减压力 - 0.008;
                        // 确保统计站 < 黄站
                        if (统计站压力 > 黄站压力 - 0.003)
                        {
                            统计站压力 = 黄站压力 - 0.003;
                        }
                        // Final range is 0 to 0.15 before rounding to three decimals.
                        统计站压力 = Math.Max(0, Math.Min(0.15, 统计站压力));
                        pumpStationChain.ThirdLevel.Stations[2].InletPressure = Math.Round(统计站压力, 3);
                    }
                }
            }
            finally
            {
                _isCalculatingPlanD = false;
            }
        }

        /// <summary>
        /// 根据末端压力匹配流量和出水压力
        /// </summary>

        private (bool Success, double Flow, double OutP, double S) MatchFlowAndPressure_D(double endPressure, string combo)
        {
            // ✅ 停机工况直接返回
            if (combo == "0")
            {
                // Same matching as MatchFlowAndPressure, including success on every path, but
                // without the debug trace on the estimate path.
                return (true, 0, 0.01, 0);
            }

            // 如果没有历史数据，使用估算值
            if (!DataCube.Views.v_高二级_泵特性.ContainsKey(combo))
            {
                var (flow, pressure, estimatedS) = EstimateFlowAndPressureByCombo(combo, endPressure);
                return (true, flow, pressure, estimatedS);
            }

            // 遍历查找最佳匹配点
            var best = DataCube.Views.v_高二级_泵特性[combo]
                .Select(pumpPoint =>
                {
                    var resistance = DataCube.Views.v_高二级_管网阻力
                        .FirstOrDefault(r => pumpPoint.平均流量 >= r.流量区间起始 && pumpPoint.平均流量 < r.流量区间结束);
                    double s = (resistance?.平均S ?? 100.0) / 1e10;

                    double calculatedTotalPressure = endPressure + (s * Math.Pow(pumpPoint.平均流量, 2));
                    return new
                    {
                        Flow = pumpPoint.平均流量,
                        Pressure = pumpPoint.压力区间,
                        S = s,
                        Diff = Math.Abs(pumpPoint.压力区间 - calculatedTotalPressure)
                    };
                })
                .OrderBy(x => x.Diff)
                .FirstOrDefault();

            return best != null ? (true, best.Flow, best.Pressure, best.S) : (true, 0, 0.01, 0);
        }

        /// <summary>
        /// 反推覃站压力
        /// </summary>
        private double 反推覃站压力(double 高出压力, double 黄站压力)
        {
            // Inverts the 0.938 blend used for station 0's inlet. Example: outlet 0.30 and 黄
            // 0.1124 give 0.30 − 0.1876 / 0.938 = 0.10, clamped to 0–0.15.
            double 覃站压力 = 高出压力 - (高出压力 - 黄站压力) / 0.938;
            return Math.Max(0, Math.Min(0.15, 覃站压力));
        }

        // 辅助字段

        private string _predictionSourceForPlanE = null;

        /// <summary>
        /// 设置计划E的预测来源
        /// </summary>
        public void SetPredictionSourceForPlanE(string source)
        {
            _predictionSourceForPlanE = source;
        }

        private static bool _isCalculatingPlanE = false;

        /// <summary>
        /// 方案E：按压差匹配出水流量和压力，并推求覃站站压力
        /// </summary>
        private void UpdateStationData_Plan_E()
        {
            // For each Plan_E slice from this station's index, matches against the delta-pressure
            // curve using this instance's outlet pressure minus its original inlet pressure. Every
            // slice therefore gets the same match input.
            int startIndex = GetStationIndexInPlan(DataCube.Future.Plan_E);
            if (startIndex < 0) return;

            // ✅ 防重入：防止递归调用
            if (_isCalculatingPlanE) return;
            _isCalculatingPlanE = true;

            try
            {
                int sliceCount = DataCube.Future.Plan_E?.SliceCount ?? 0;
                if (sliceCount == 0) return;


                // 从当前泵站对象上实时读取当前工况
                string 当前工况 = this.Combo;

                if (string.IsNullOrEmpty(当前工况)) return;

                // 1. 查询当前工况的历史典型R（从 R偏差 表）
                double 工况R = DataCube.Views.v_高二级R_偏差分析?
                    .FirstOrDefault(x => x.工况 == 当前工况)?.样本数 >= 10
                    ? (double)DataCube.Views.v_高二级R_偏差分析.First(x => x.工况 == 当前工况).典型R
                    : 1.5; // 默认值

                // Same stop handling as Plan D, keyed on this instance's combo.
                if (当前工况 == "0")
                {
                    for (int i = startIndex; i < sliceCount; i++)
                    {
                        var slice = DataCube.Future.Plan_E[i];
                        var pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                        var nextStation = pumpStationChain?.SecondLevel?.Stations?[0];
                        if (nextStation == null) continue;

                        nextStation.OutletPressure = 0.01;
                        nextStation.OutletFlowRate = 0;

                        if (nextStation is Station_Gaoerji gaoErJiNext)
                        {
                            gaoErJiNext.Meter1FlowRate = 0;
                            gaoErJiNext.Meter2FlowRate = 0;
                            gaoErJiNext.SetPredictionSourceForPlanE("0工况(停机)");
                        }

                        // 覃站站压力 = 0
                        if (pumpStationChain?.ThirdLevel?.Stations?.Count > 1)
                            pumpStationChain.ThirdLevel.Stations[1].InletPressure = 0;
                    }
                    return;
                }

                // 原始出水压力和原始进口压力（用于计算压差）
                double 原始出水压力 = this.OutletPressure;
                // Both pressures come from this instance, not from each slice's station.
                double 原始进口压力 = this.OriginalInletPressure;
                double 当前工况R = this.Original_R;

                for (int i = startIndex; i < sliceCount; i++)
                {
                    var slice = DataCube.Future.Plan_E[i];
                    var pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    // Typed as the base station, as in Plan D. Only this class receives the source
                    // text.
                    var nextStation = pumpStationChain?.SecondLevel?.Stations?[0];
                    if (nextStation == null) continue;

                    // ✅ 计算当前压差（这是MatchFlowAndPressure_E需要的输入）
                    double 当前压差 = 原始出水压力 - 原始进口压力;

                    // ✅ 用压差（而不是末端压力）匹配S值和产水
                    var (success, 匹配流量, 出水压力, 当前S值) = MatchFlowAndPressure_E(当前压差, 当前工况);

                    if (!success) continue;

                    // 3. 计算供需比偏差
                    double 安全用水量 = this.ZoneWaterUsage > 0 ? this.ZoneWaterUsage : 1.0;
                    double 本站供需比 = 匹配流量 / 安全用水量;
                    // Absolute relative differences. Example: Original_R 1.5 and ratio 1.2 give
                    // 0.2; typical 1.0 also gives 0.2. Both are under 0.35, so the match is kept.
                    double rDiff = Math.Abs(当前工况R - 本站供需比) / 当前工况R;

                    // 使用工况历史偏差判断
                    double relativeDiff = Math.Abs(工况R - 本站供需比) / 工况R;

                    // 5. 设置来源信息
                    bool 经验匹配 = rDiff < 0.35 && relativeDiff < 0.35;
                    string sourceInfo = 经验匹配
                        ? $"经验匹配 (环境R偏差:{rDiff:P1}, 数据源R偏差:{relativeDiff:P1})"
                        : $"动态修正 (环境R偏差:{rDiff:P1}, 数据源R偏差:{relativeDiff:P1})";

                    (nextStation as Station_Gaoerji)?.SetPredictionSourceForPlanE(sourceInfo);

                    // 设置出水流量和压力（动态修正时做 R 校正）
                    if (经验匹配)
                    {
                        // The kept match is written unrounded.
                        nextStation.OutletFlowRate = 匹配流量;
                        nextStation.OutletPressure = 出水压力;
                    }
                    else
                    {
                        // The correction depends only on the two R references, not on this slice's
                        // ratio. Example: 2.0 / 1.0 gives √2 ≈ 1.414, within the 0.8–2.5 clamp.
                        double correctionFactor = Math.Sqrt(当前工况R / 工况R);
                        correctionFactor = Math.Max(0.8, Math.Min(2.5, correctionFactor));

                        double correctedFlow = 匹配流量 * correctionFactor;
                        // Here pressure rises with the factor, whereas Plan D divides pressure by
                        // it.
                        double correctedP = 出水压力 * Math.Pow(correctionFactor, 0.4);

                        nextStation.OutletFlowRate = Math.Round(correctedFlow, 0);
                        nextStation.OutletPressure = Math.Round(correctedP, 3);
                    }

                    // ✅ 用当前出水压力和S值反推末端压力
                    double systemS = 当前S值;

                    // 动态修正路线：基于修正后的流量重新查管网阻力
                    if (!经验匹配)
                    {
                        // On the corrected path, S is re-read from the band holding the rounded
                        // corrected flow. With no band, the matched S stays.
                        var pipeResistance = DataCube.Views.v_高二级_管网阻力
                            ?.FirstOrDefault(r => nextStation.OutletFlowRate >= r.流量区间起始 && nextStation.OutletFlowRate < r.流量区间结束);
                        if (pipeResistance != null)
                            systemS = pipeResistance.平均S / 1e10;
                    }

                    // Example: outlet 0.30, S 1e-8 and flow 4000 give 0.30 − 0.16 = 0.14, within
                    // the 0–0.45 clamp.
                    double 计算出来的末端压力 = nextStation.OutletPressure - systemS * Math.Pow(nextStation.OutletFlowRate, 2);
                    计算出来的末端压力 = Math.Max(0, Math.Min(0.45, 计算出来的末端压力));

                    if (pumpStationChain.ThirdLevel?.Stations?.Count > 1)
                        pumpStationChain.ThirdLevel.Stations[1].InletPressure = Math.Round(计算出来的末端压力, 3);
                }
            }
            finally
            {
                _isCalculatingPlanE = false;
            }
        }


        /// <summary>
        /// 根据末端压力差匹配S值和产水排序（方案E专用）
        /// </summary>
        private (bool Success, double Flow, double OutP, double S) MatchFlowAndPressure_E(double targetDeltaP, string combo)
        {
            // A stopped combo returns S as the 1e-9 floor rather than 0.
            if (combo == "0") return (true, 0, 0.01, 0.000000001);

            // A null view leaves matchedData null, which takes the estimate path.
            var matchedData = DataCube.Views.v_高二级_压差特性曲线统计表?
                .Where(x => x.工况 == combo)
                .ToList();

            if (matchedData == null || matchedData.Count == 0)
            {
                // The estimate is made with end pressure 0.
                var (flow, pressure, estimatedS) = EstimateFlowAndPressureByCombo(combo, 0);
                return (true, flow, pressure, estimatedS);
            }

            // The nearest delta band wins, and ties go to the row with more samples.
            var best = matchedData
                .Select(p => new
                {
                    平均流量 = p.平均流量,
                    平均压力 = p.平均压力,
                    压差区间 = p.压差区间,
                    样本数 = p.样本数,
                    偏差 = Math.Abs(p.压差区间 - targetDeltaP)
                })
                .OrderBy(x => x.偏差)
                .ThenByDescending(x => x.样本数)
                .FirstOrDefault();

            if (best == null)
            {
                var (flow, pressure, estimatedS) = EstimateFlowAndPressureByCombo(combo, 0);
                return (true, flow, pressure, estimatedS);
            }

            // S defaults to 1e-9 when no resistance band covers the chosen flow.
            double s = 0.000000001;
            var resistance = DataCube.Views.v_高二级_管网阻力
                ?.FirstOrDefault(r => best.平均流量 >= r.流量区间起始 && best.平均流量 < r.流量区间结束);
            if (resistance != null)
                s = resistance.平均S / 1e10;

            return (true, best.平均流量, best.平均压力, s);
        }

        // 辅助字段
        private string _predictionSourceForPlanF = null;

        /// <summary>
        /// 设置计划F的预测来源
        /// </summary>
        public void SetPredictionSourceForPlanF(string source)
        {
            _predictionSourceForPlanF = source;
        }

        private void UpdateStationData_Plan_F()
        {
            // Only sets the Plan F source text to a fixed literal. No flow or pressure is computed
            // here.
            _predictionSourceForPlanF = "source";
        }

        /// <summary>
        /// Static. For each Plan_F slice, takes the station's TargetFlow, picks the smallest mapped
        /// combo whose flow covers it, and switches that station's units. Slices with no chain or
        /// no station of this class are skipped.
        /// </summary>
        public static void UpdateStationData_Plan_Auto()
        {
            if (DataCube.Future.Plan_F == null) return;
            for (int sliceIndex = 0; sliceIndex < DataCube.Future.Plan_F.SliceCount; sliceIndex++)
            {
                var slice = DataCube.Future.Plan_F[sliceIndex];
                if (slice == null)
                    continue;
                var pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (pumpStationChain == null) continue;
                var station = pumpStationChain.SecondLevel?.Stations?[0] as Station_Gaoerji;
                if (station == null) continue;

                // 根据目标水量匹配工况并设置机组状态
                double targetFlow = station.TargetFlow;
                string matchedCombo = 根据目标水量匹配工况(targetFlow);
                设置工况(station, matchedCombo, sliceIndex);
            }
        }

        private static string 根据目标水量匹配工况(double 目标水量)
        {
            // A zero or negative target stops the station.
            if (目标水量 <= 0) return "0";
            // At or above the largest mapped flow, 10658, the largest combo is used. This also
            // ensures First() below always finds a candidate.
            if (目标水量 >= 10658) return "4大1小";  // 超出最大工况流量，只能用最大工况

            // Example: target 6000 leaves 6505, 7841, 8692, 9877 and 10658, and the smallest gives
            // "2大1小".
            return _工况流量映射
                .Where(kv => kv.Value >= 目标水量)
                .OrderBy(kv => kv.Value)
                .First()
                .Key;
        }

        private static double 获取工况流量(string 工况)
        {
            // Combos missing from the mapping give flow 0.
            return _工况流量映射.TryGetValue(工况, out double flow) ? flow : 0;
        }

        private static void 设置工况(Station_Gaoerji 泵站, string 工况, int 切片索引)
        {
            if (泵站.UnitList == null)
            {
                Debug.WriteLine($"[Plan_F_Auto] 切片{切片索引}: UnitList为null，跳过工况设置");
                return;
            }

            // Stop turns every unit off and zeroes the outlet values, skipping the calculation at
            // the end.
            if (工况 == "0")
            {
                foreach (var unit in 泵站.UnitList)
                    unit.IsRunning = false;
                泵站.OutletPressure = 0;
                泵站.OutletFlowRate = 0;
                return;
            }

            int bigCount = 0, smallCount = 0;
            // Parses the big count before 大 and the small count after it, keeping digits only.
            // Example: "3大1小" gives 3 and 1, while "3大" gives 3 and an empty string, which leaves
            // 0.
            var parts = 工况.Split('大');
            if (parts.Length > 0)
            {
                int.TryParse(new string(parts[0].Where(char.IsDigit).ToArray()), out bigCount);
                if (parts.Length > 1)
                    int.TryParse(new string(parts[1].Where(char.IsDigit).ToArray()), out smallCount);
            }

            int bigUsed = 0, smallUsed = 0;
            // Units are switched in list order. The first bigCount units other than 4 run, and
            // unit 4 runs when smallCount is at least 1. Example: "2大1小" over ids 1 to 5 turns on
            // 1, 2 and 4.
            foreach (var unit in 泵站.UnitList)
            {
                if (unit.UnitId == 4) // 小高机
                    unit.IsRunning = smallUsed++ < smallCount;
                else // 大高机
                    unit.IsRunning = bigUsed++ < bigCount;
            }

            // ✅ 出水压力重置为0，切片计算时才由终方查表/公式动态计算
            泵站.OutletPressure = 0;
            // Flow comes from the combo mapping, so it follows the chosen combo, not the exact
            // target flow.
            泵站.OutletFlowRate = 获取工况流量(工况);

            // Called once per slice given a running combo, after its units, flow and zeroed
            // pressure are in place.
            MelleTra.DataLoader.SliceCalculator.CalculateGaoErjiLiquidLevel();
        }

    }
}

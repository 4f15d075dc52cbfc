/*
 * Defines the shared base for PLC instances: a scan cycle that, when enabled, runs RefreshAI,
 * Compute and WriteAO in that order (each may be overridden), plus the settings and computed
 * results those stages use. The decision target comes from a forward scan of
 * DataCube.Future.Plan_F that starts after this instance's SliceIndex and looks for the next slice
 * whose first Station_Shenjing PLC_01 is marked as a control point. TargetLevel, RegulatingTarget
 * and TargetTotalAdjustedFlow are all derived from that scan on every read. PLCStatus flattens
 * these values into one status line, with extra detail only for Station_Shenjing_PLC_1.
 */
using System;
using System.ComponentModel;

namespace MelleTra.Models
{
    /// <summary>
    /// PLC 实例基类（扫描执行值必需属性）
    /// 提供 RefreshAI/Compute/WriteAO/ExecuteScanCycle 四步骤接口，
    /// 每个 PLC 实例独立执行，互不干扰。
    /// RefreshAI仅仅管刷新信息，Compute只管算出关键数据，WriteAO负责将结果写入AO
    /// </summary>
    public abstract class PLCBase_1 : ModelBase
    {
        /// <summary>
        /// Rebuilds the whole status text on every read, so each read repeats the Plan_F scans
        /// behind the target values.
        /// </summary>
        [DisplayName("PLC综合状态")]
        public virtual string PLCStatus
        {
            get
            {
                var name = DeviceName;
                var modeStr = IsAutoMode ? "自动" : "手动";
                var enabledStr = IsEnabled ? "启用" : "停用";
                var timeStr = CurrentSliceTime.ToString("HH:mm");
                var flowDead = FlowDeadZone.ToString("F0");
                var hystStr = HysteresisThreshold.ToString("F0");
                // Reading TargetLevel runs the Plan_F control-point scan.
                var targetLevelStr = TargetLevel.ToString("F2");
                // 4Q21 专属属性回退
                var levelStr = "N/A"; var levelDevStr = "N/A";
                var flowStr = "N/A"; var currentCntStr = "N/A";
                var adjFlowStr = "N/A"; var tgtFlowStr = "N/A";
                var finalCntStr = "N/A"; var cmdStr = "N/A";
                var areaStr = "N/A"; var stepStr = "N/A"; var coeffStr = "N/A";
                var deadZoneStr = "N/A"; var maxLvlStr = "N/A"; var minLvlStr = "N/A";
                var tgtCntStr = "N/A";
                // Only a Station_Shenjing_PLC_1 replaces the placeholders; any other subclass
                // keeps "N/A" in those slots, and the line keeps the same layout.
                if (this is Station_Shenjing_PLC_1 plc1)
                {
                    levelStr = plc1.CurrentLevel.ToString("F2");
                    levelDevStr = plc1.LevelDeviation.ToString("F3");
                    flowStr = plc1.DownstreamFlow.ToString("F0");
                    currentCntStr = plc1.CurrentRunningCount.ToString();
                    // TargetTotalAdjustedFlow reads TargetLevel again, and RegulatingTarget below
                    // does the same, so each repeats the scan.
                    adjFlowStr = plc1.TargetTotalAdjustedFlow.ToString("F0");
                    tgtFlowStr = plc1.TargetFlow.ToString("F0");
                    finalCntStr = plc1.FinalRunningCount.ToString();
                    // A null command prints as "N/A" instead of leaving the slot empty.
                    cmdStr = plc1.ExecuteCommand ?? "N/A";
                    areaStr = plc1.Area.ToString("F0");
                    stepStr = plc1.RegulatingTarget.ToString("F2");
                    coeffStr = plc1.RegulatingCoefficient.ToString("F2");
                    deadZoneStr = plc1.LevelDeadZone.ToString("F3");
                    maxLvlStr = plc1.MaxLevel.ToString("F2");
                    minLvlStr = plc1.MinLevel.ToString("F2");
                    tgtCntStr = plc1.TargetRunningCount.ToString();
                }
                // Flows, area and thresholds print with no decimals, levels with two, and
                // deviation and level dead zone with three, so 2.5 shows as 2.50.
                return $"[{timeStr}] {name} | 模式:{modeStr} | {enabledStr} | " +
                       $"目标水位:{targetLevelStr}m | 当前水位:{levelStr}m | " +
                       $"偏差:{levelDevStr}m | " +
                       $"下游流量:{flowStr}m³/h | 当前台数:{currentCntStr}台 | " +
                       $"调节流量:{adjFlowStr}m³/h | 目标流量:{tgtFlowStr}m³/h | " +
                       $"最终台数:{finalCntStr}台 | 目标台数:{tgtCntStr}台 | 指令:{cmdStr} | " +
                       $"死区:{flowDead} 滞回:{hystStr} | " +
                       $"面积:{areaStr} 步长:{stepStr} 系数:{coeffStr} | " +
                       $"水位死区:{deadZoneStr} 最高:{maxLvlStr} 最低:{minLvlStr}";
            }
        }
        // ---------- 元数据与拓扑（Metadata & Topology）----------
        [Category("元数据与拓扑")]
        [DisplayName("PLC名称")]
        public string DeviceName { get; set; }

        [Browsable(false)]
        public string ID { get; set; }

        [Browsable(false)]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Comes from the static SliceTime.Effective, so every instance shows the same time, and it
        /// falls back to the wall clock while no slice time is applied.
        /// </summary>
        [Category("元数据与拓扑")]
        [DisplayName("当前切片时间")]
        public DateTime CurrentSliceTime => SliceTime.Effective;

        [Category("元数据与拓扑")]
        [DisplayName("当前自动模式")]
        public bool WorkMode => IsAutoMode;

        public virtual void RefreshAI() { }

        public virtual void Compute() { }

        public virtual void WriteAO() { }

        /// <summary>
        /// A disabled instance skips the whole cycle. Compute works on what RefreshAI just
        /// refreshed, and WriteAO outputs what Compute produced, so reordering the calls would act
        /// on stale values.
        /// </summary>
        public virtual void ExecuteScanCycle()
        {
            if (!IsEnabled) return;
            RefreshAI();
            Compute();
            WriteAO();
        }

        /// <summary>
        /// The base returns 0 for level and area. With both at zero, TargetTotalAdjustedFlow
        /// reduces to DownstreamTotalFlow, so a subclass must override both for the level term to
        /// count.
        /// </summary>
        [Category("AI 输入层")]
        [DisplayName("当前水位")]
        public virtual double CurrentLevel => 0;

        [Category("AI 输入层")]
        [DisplayName("水池面积")]
        public virtual double Area => 0;

        // ============================================================
        // 控制器参数（切片可独立设置，无父级传递）
        // ============================================================

        [Category("控制器参数")]
        [DisplayName("流量死区(m³/h)")]
        public double FlowDeadZone { get; set; }

        [Category("控制器参数")]
        [DisplayName("滞回阈值(m³/h)")]
        public double HysteresisThreshold { get; set; }

        // ============================================================
        // 定制化属性（切片时间绑定，随切片增删自动感知）
        // ============================================================

        [Category("定制化运行配置")]
        [DisplayName("控制点")]
        [Description("当前切片时间是否为水位考核控制点")]
        public bool IsControlPoint { get; set; }

        [Category("定制化运行配置")]
        [DisplayName("控制点水位")]
        [Description("当前切片时间对应的控制点目标水位值（米）")]
        public double ControlPointLevel { get; set; }

        [Category("定制化运行配置")]
        [DisplayName("当前手动台数")]
        [Description("当前切片时间的手动目标运行台数，仅在手动模式时生效")]
        public int CurrentManualCount { get; set; }

        [Category("定制化运行配置")]
        [DisplayName("当前工作模式")]
        [Description("当前切片时间是否为自动模式（true=自动，false=手动）")]
        public bool IsAutoMode { get; set; }

        [Category("定制化运行配置")]
        [DisplayName("测试点")]
        [Description("测试点（米）")]
        public bool testPoint { get; set; }

        // ============================================================
        // 排班相关属性（永久逻辑层 - PLC层负责写入）
        // ============================================================

        [Category("控制器参数")]
        [DisplayName("水位控制死区(m)")]
        public double LevelDeadZone { get; set; } = 0.2;

        [Category("控制器参数")]
        [DisplayName("水位调节系数")]
        public double RegulatingCoefficient { get; set; } = 1.0;

        [Category("当前计算")]
        [DisplayName("0点起点最佳水位")]
        [Description("0:00 最理想水位，到 6:00 刚好达到考核目标")]
        public double StartingWaterLevelBest { get; protected set; }

        [Category("当前计算")]
        [DisplayName("0点起点水位上限")]
        [Description("0:00 允许的最高水位，到 6:00 刚好不超过 3.8m")]
        public double StartingWaterLevelMax { get; protected set; }

        [Category("当前计算")]
        [DisplayName("0点起点水位下限")]
        [Description("0:00 必须守住的最低水位，到 6:00 刚好不低于 1m")]
        public double StartingWaterLevelMin { get; protected set; }

        [Category("当前计算")]
        [DisplayName("20点起点最佳水位")]
        [Description("20:00 最理想水位，到 23:00 刚好达到考核目标")]
        public double StartingWaterLevel20Best { get; protected set; }

        [Category("当前计算")]
        [DisplayName("20点起点水位上限")]
        [Description("20:00 允许的最高水位，到 23:00 刚好不超过 3.8m")]
        public double StartingWaterLevel20Max { get; protected set; }

        [Category("当前计算")]
        [DisplayName("20点起点水位下限")]
        [Description("20:00 必须守住的最低水位，到 23:00 刚好不低于 1m")]
        public double StartingWaterLevel20Min { get; protected set; }

        /// <summary>
        /// Positive when the target is above the current level: a target of 3.00 and a current
        /// level of 2.50 give 0.50.
        /// </summary>
        [Category("当前计算")]
        [DisplayName("目标调节总水位")]
        public double TargetTotalRegulatingLevel => TargetLevel - CurrentLevel;

        /// <summary>
        /// Turns the level gap into a flow through Area and adds the downstream flow: 1000 + 0.5 ×
        /// 800 = 1400.
        /// </summary>
        [Category("当前计算")]
        [DisplayName("目标调节总流量")]
        public double TargetTotalAdjustedFlow => DownstreamTotalFlow + TargetTotalRegulatingLevel * Area;

        [Category("当前计算")]
        [DisplayName("当前目标流量")]
        public double TargetFlow { get; protected set; }

        [Category("当前计算")]
        [DisplayName("前瞻预估水位")]
        public double ControlPointPredictedLevel { get; protected set; }

        /// <summary>
        /// The distance in slices to the next control point, or 1 whenever the scan falls back.
        /// </summary>
        [Category("当前计算")]
        [DisplayName("当前计算步长")]
        public double RegulatingTarget => (计算决策水位和步长()).步长;

        [Category("当前计算")]
        [DisplayName("目标总台数")]
        public double TargetTotalCount { get; protected set; }

        [Category("当前计算")]
        [DisplayName("当前目标台数")]
        public int TargetRunningCount { get; protected set; }

        /// <summary>
        /// DailySchedule 固化层排班计算可负责值
        /// </summary>
        [Category("控制器参数")]
        [DisplayName("最大开台数")]
        [Description("分时电价排班算法中，每个切片允许的最大开台数")]
        public int MaxUnitLimit { get; set; } = 3;

        [Category("控制器参数")]
        [DisplayName("最小开台数")]
        [Description("创建基础排班时每个切片的基线开台数，排班结果不会低于此值")]
        public int MinUnitLimit { get; set; } = 1;

        [Category("当前计算")]
        [DisplayName("最终决策台数")]
        public int FinalRunningCount { get; protected set; }

        [Category("当前计算")]
        [DisplayName("执行指令")]
        public string ExecuteCommand { get; protected set; }

        [Category("当前计算")]
        [DisplayName("单机组流量")]
        public double SinglePumpFlow { get; protected set; }

        [Category("当前计算")]
        [DisplayName("下游累计流量")]
        public double DownstreamTotalFlow { get; protected set; }

        /// <summary>
        /// Falls back to this instance's own ControlPointLevel when no later control point is
        /// found.
        /// </summary>
        [Category("当前计算")]
        [DisplayName("决策目标水位")]
        [Description("算法当前正在冲刺的下一控制点水位目标")]
        public double TargetLevel => 计算决策水位和步长().水位;

        /// <summary>
        /// 查找当前切片的下一个控制点，返回其水位与步长。
        /// 从 Plan_F 中当前切片位置的下一个切片开始向后搜索，
        /// 遇 IsControlPoint = true 的切片即停，返回该切片的水位和自身切片距离（算第几步）。
        /// 超过 Plan_F 总数的安全保底：返回 (ControlPointLevel, 1)。
        /// </summary>
        protected (double 水位, int 步长) 计算决策水位和步长()
        {
            // Plan_F is the only plan consulted. If it is absent, the fallback is returned.
            var plan = DataCube.Future.Plan_F;
            if (plan == null) return (ControlPointLevel, 1);

            int currentIndex = this.SliceIndex;
            // A negative SliceIndex gives no position to search from, so the fallback applies.
            if (currentIndex < 0) return (ControlPointLevel, 1);

            // Steps start at 1, so the current slice is never tested. With SliceIndex 5 and 120
            // slices, index 6 is checked first; if index 7 is a control point, the result is (its
            // level, 2). With SliceIndex 119, the first candidate is 120, the loop breaks, and
            // (ControlPointLevel, 1) is returned.
            int steps = 1;
            while (steps < plan.SliceCount)
            {
                int nextIndex = currentIndex + steps;
                if (nextIndex >= plan.SliceCount) break;

                var nextSlice = plan[nextIndex];
                // A missing slice is skipped but still counts toward the step distance.
                if (nextSlice == null) { steps++; continue; }

                // Only the first station of the first-level chain, under the first company's first
                // water factory, is checked, and only if it is a Station_Shenjing. A null link
                // anywhere on that path means the slice is not treated as a control point.
                var station = nextSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?
                    .PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
                var pc = station?.PLC_01;
                if (pc != null && pc.IsControlPoint)
                {
                    // Returns the control point's own level and its distance, not this instance's
                    // ControlPointLevel.
                    return (pc.ControlPointLevel, steps);
                }
                steps++;
            }

            return (ControlPointLevel, 1);
        }

        [Category("当前计算")]
        [DisplayName("排班成功")]
        public bool IsScheduleSuccessful { get; protected set; }

        [Category("当前计算")]
        [DisplayName("排班消息")]
        public string ScheduleMessage { get; protected set; }
    }
}

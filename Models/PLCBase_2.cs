/*
 * Models an abstract pump-station PLC controller. It holds configurable parameters, input
 * properties that derived classes override, and computed results whose setters are limited to this
 * class and its subclasses. A scan cycle runs RefreshAI, Compute and WriteAO in that order, but
 * only while IsEnabled is true. TargetLevel and RegulatingTarget both come from 计算决策水位和步长, which
 * looks forward through the Plan_F slices from this object's SliceIndex for the first slice whose
 * deep-well station PLC_02 is flagged as a control point. TargetTotalAdjustedFlow combines that
 * target with CurrentLevel, Area and DownstreamTotalFlow, and PLCStatus flattens these values into
 * one status line.
 */
using System.ComponentModel;
using System;

namespace MelleTra.Models
{
    public abstract class PLCBase_2 : ModelBase
    {
        #region 控制器配置参数 (公共可配置属性)

        /// <summary>
        /// Defaults to 0.2 m. This class only prints it, with three decimals, in PLCStatus through
        /// the Station_Shenjing_PLC_2 branch.
        /// </summary>
        [Category("控制器参数")][DisplayName("水位控制死区(m)")] public double LevelDeadZone { get; set; } = 0.2;
        /// <summary>
        /// Defaults to 1.0 and is printed with two decimals as 系数 in PLCStatus. Nothing in this
        /// class uses it in a calculation.
        /// </summary>
        [Category("控制器参数")][DisplayName("水位调节系数")] public double RegulatingCoefficient { get; set; } = 1.0;
        /// <summary>
        /// Together with MinUnitLimit, the defaults allow between 1 and 3 running units. Both
        /// setters accept any integer.
        /// </summary>
        [Category("控制器参数")][DisplayName("最大开台数")] public int MaxUnitLimit { get; set; } = 3;
        [Category("控制器参数")][DisplayName("最小开台数")] public int MinUnitLimit { get; set; } = 1;

        /// <summary>
        /// Every instance starts with this device name, including derived ones. A derived
        /// constructor runs after this one, so it can still replace the name, and so can any later
        /// set of DeviceName.
        /// </summary>
        public PLCBase_2()
        {
            DeviceName = "深井泵站PLC_02";
        }

        #endregion

        #region 元数据与系统状态 (所有 PLC 共享的基类属性，PropertyGrid 的第二大块)

        /// <summary>
        /// PLC 综合状态
        /// </summary>
        [DisplayName("PLC综合状态")]
        public virtual string PLCStatus
        {
            // The string is rebuilt on every read, so it always reflects current values. Each read
            // evaluates 计算决策水位和步长 several times: once through TargetLevel and, for a
            // Station_Shenjing_PLC_2, again through RegulatingTarget and TargetTotalAdjustedFlow.
            get
            {
                // 基本属性
                string deviceName = DeviceName;
                string workMode = IsAutoMode ? "自动" : "手动";
                string enableStatus = IsEnabled ? "启用" : "停用";
                // HH:mm drops the date and seconds, so a slice time of 17:00:30 shows as 17:00.
                string sliceTime = CurrentSliceTime.ToString("HH:mm");

                // 控制器参数
                string flowDeadZone = FlowDeadZone.ToString("F0");
                string hysteresisThreshold = HysteresisThreshold.ToString("F0");
                string targetLevel = TargetLevel.ToString("F2");

                // PLC_02 计算值
                string currentLevel = "N/A";
                string levelDeviation = "N/A";
                string downstreamFlow = "N/A";
                string currentRunningCount = "N/A";
                string targetTotalAdjustedFlow = "N/A";
                string targetFlow = "N/A";
                string finalRunningCount = "N/A";
                string executeCommand = "N/A";

                // 基本参数
                string area = "N/A";
                string regulatingTarget = "N/A";
                string regulatingCoefficient = "N/A";
                string levelDeadZone = "N/A";
                string maxLevel = "N/A";
                string minLevel = "N/A";
                string targetRunningCount = "N/A";

                // Only an instance of Station_Shenjing_PLC_2 fills the station fields below. Any
                // other derived type leaves them at N/A, while mode, enable state, slice time,
                // dead zones and target level are always filled.
                if (this is Station_Shenjing_PLC_2 plc2)
                {
                    currentLevel = plc2.CurrentLevel.ToString("F2");
                    // Deviation uses three decimals while levels use two. For example, a deviation
                    // of 0.05 shows as 0.050 next to a level of 3.00.
                    levelDeviation = plc2.LevelDeviation.ToString("F3");
                    downstreamFlow = plc2.DownstreamFlow.ToString("F0");
                    currentRunningCount = plc2.CurrentRunningCount.ToString();
                    targetTotalAdjustedFlow = plc2.TargetTotalAdjustedFlow.ToString("F0");
                    targetFlow = plc2.TargetFlow.ToString("F0");
                    finalRunningCount = plc2.FinalRunningCount.ToString();
                    // A null command appears as N/A rather than as an empty slot in the status
                    // line.
                    executeCommand = plc2.ExecuteCommand ?? "N/A";

                    // 基本参数
                    area = plc2.Area.ToString("F0");
                    regulatingTarget = plc2.RegulatingTarget.ToString("F2");
                    regulatingCoefficient = plc2.RegulatingCoefficient.ToString("F2");
                    levelDeadZone = plc2.LevelDeadZone.ToString("F3");
                    maxLevel = plc2.MaxLevel.ToString("F2");
                    minLevel = plc2.MinLevel.ToString("F2");
                    targetRunningCount = plc2.TargetRunningCount.ToString();
                }

                // 综合状态串
                return $"[{sliceTime}] {deviceName} | 模式:{workMode} | {enableStatus} | " +
                       $"目标水位:{targetLevel}m | 当前水位:{currentLevel}m | " +
                       $"偏差:{levelDeviation}m | " +
                       $"下游流量:{downstreamFlow}m³/h | 当前台数:{currentRunningCount}台 | " +
                       $"调节流量:{targetTotalAdjustedFlow}m³/h | 目标流量:{targetFlow}m³/h | " +
                       $"最终台数:{finalRunningCount}台 | 目标台数:{targetRunningCount}台 | 指令:{executeCommand} | " +
                       $"死区:{flowDeadZone} 滞回:{hysteresisThreshold} | " +
                       $"面积:{area} 步长:{regulatingTarget} 系数:{regulatingCoefficient} | " +
                       $"水位死区:{levelDeadZone} 最高:{maxLevel} 最低:{minLevel}";
            }
        }

        /// <summary>
        /// PLC名称
        /// </summary>
        [Category("元数据与拓扑")]
        [DisplayName("PLC名称")]
        public string DeviceName { get; set; }

        /// <summary>
        /// Hidden from the property grid by Browsable(false). Nothing in this class reads it.
        /// </summary>
        [Browsable(false)]
        public string ID { get; set; }

        /// <summary>
        /// Hidden from the property grid. Because it has no initializer it starts as false, so
        /// ExecuteScanCycle does nothing until a caller enables the PLC.
        /// </summary>
        [Browsable(false)]
        public bool IsEnabled { get; set; }

        /// <summary>
        /// 当前切片时间
        /// </summary>
        [Category("元数据与拓扑")]
        [DisplayName("当前切片时间")]
        public DateTime CurrentSliceTime => SliceTime.Effective;

        /// <summary>
        /// 当前工作模式
        /// </summary>
        [Category("元数据与拓扑")]
        [DisplayName("当前自动模式")]
        public bool WorkMode => IsAutoMode;
        #endregion

        #region 核心心跳方法

        /// <summary>
        /// 刷新AI输入 (虚方法，由派生类实现)
        /// </summary>
        public virtual void RefreshAI() { }


        /// <summary>
        /// 执行计算 (虚方法，由派生类实现)
        /// </summary>
        public virtual void Compute() { }


        /// <summary>
        /// 写出AO命令(虚方法，由派生类实现)
        /// </summary>
        public virtual void WriteAO() { }


        /// <summary>
        /// 执行一次完整的扫描周期：刷新AI -> 计算 -> 写出AO
        /// </summary>
        public virtual void ExecuteScanCycle()
        {
            // A disabled PLC skips the whole cycle. Every computed value therefore keeps whatever
            // the last enabled cycle left in it.
            if (!IsEnabled)
                return;
            // Inputs are refreshed first so that Compute works on this scan's values, and WriteAO
            // then writes what this scan computed. The base versions of all three methods are
            // empty, so a derived class must override them for the cycle to have any effect.
            RefreshAI();
            Compute();
            WriteAO();
        }

        #endregion

        #region 绑定的硬件输入 (AI) - 从关联的子站自动获取


        /// <summary>
        /// The base value is 0. Until a derived class overrides it, TargetTotalRegulatingLevel
        /// simply equals TargetLevel.
        /// </summary>
        [Category("AI 输入层")]
        [DisplayName("当前水位")]
        public virtual double CurrentLevel => 0;


        /// <summary>
        /// The base value is 0, which removes the level term from TargetTotalAdjustedFlow. With an
        /// override of 400 and a target 0.5 above the current level, the term adds 400 × 0.5 = 200
        /// to DownstreamTotalFlow; with a downstream flow of 1000 the result is 1200.
        /// </summary>
        [Category("AI 输入层")]
        [DisplayName("水池面积")]
        public virtual double Area => 0;


        /// <summary>
        /// Printed with no decimals as 死区 in PLCStatus. Nothing in this class applies it.
        /// </summary>
        [Category("控制器参数")]
        [DisplayName("流量死区(m³/h)")]
        public double FlowDeadZone { get; set; }


        /// <summary>
        /// Printed with no decimals as 滞回 in PLCStatus, next to the flow dead zone.
        /// </summary>
        [Category("控制器参数")]
        [DisplayName("滞回阈值(m³/h)")]
        public double HysteresisThreshold { get; set; }


        /// <summary>
        /// When this is true on the PLC_02 of a plan slice's first deep-well station, 计算决策水位和步长
        /// stops at that slice and uses that PLC's ControlPointLevel as the target.
        /// </summary>
        [Category("定制化运行配置")]
        [DisplayName("控制点")]
        public bool IsControlPoint { get; set; }

        /// <summary>
        /// This is the level that other PLCs take as their target when this PLC is a control point.
        /// It is also this PLC's own fallback target when Plan_F is missing, SliceIndex is
        /// negative, or no later control point exists.
        /// </summary>
        [Category("定制化运行配置")]
        [DisplayName("控制点水位")]
        public double ControlPointLevel { get; set; }

        [Category("定制化运行配置")]
        [DisplayName("当前手动台数")]
        public int CurrentManualCount { get; set; }

        /// <summary>
        /// Shown as 自动 or 手动 in PLCStatus and mirrored read-only by WorkMode.
        /// </summary>
        [Category("定制化运行配置")]
        [DisplayName("当前工作模式")]
        public bool IsAutoMode { get; set; }

        [Category("定制化运行配置")]
        [DisplayName("测试点")]
        public bool testPoint { get; set; }
        #endregion

        #region 内部计算结果 (当前计算值)

        /// <summary>
        /// Only this class and derived types can set this value, and nothing in this class assigns
        /// it. It stays 0 unless a derived class writes it; the same holds for the other
        /// starting-level values below.
        /// </summary>
        [Category("当前计算")]
        [DisplayName("0点起点最佳水位")]
        public double StartingWaterLevelBest { get; protected set; }

        [Category("当前计算")]
        [DisplayName("0点起点水位上限")]
        public double StartingWaterLevelMax { get; protected set; }

        [Category("当前计算")]
        [DisplayName("0点起点水位下限")]
        public double StartingWaterLevelMin { get; protected set; }

        [Category("当前计算")]
        [DisplayName("20点起点最佳水位")]
        public double StartingWaterLevel20Best { get; protected set; }

        [Category("当前计算")]
        [DisplayName("20点起点水位上限")]
        public double StartingWaterLevel20Max { get; protected set; }

        [Category("当前计算")]
        [DisplayName("20点起点水位下限")]
        public double StartingWaterLevel20Min { get; protected set; }

        /// <summary>
        /// 分时调度水位差
        /// 计算公式 = 决策目标水位 - 当前水位
        /// </summary>
        [Category("当前计算")]
        [DisplayName("目标调节总水位")]
        public double TargetTotalRegulatingLevel => TargetLevel - CurrentLevel;

        /// <summary>
        /// 目标调节总流量
        /// 计算公式 = 下游总流量 + (目标调节总水位 * 面积)
        /// </summary>
        [Category("当前计算")]
        [DisplayName("目标调节总流量")]
        public double TargetTotalAdjustedFlow => DownstreamTotalFlow + (TargetTotalRegulatingLevel * Area);

        /// <summary>
        /// 当前计算的目标流量 
        /// </summary>
        [Category("当前计算")]
        [DisplayName("当前目标流量")]
        public double TargetFlow { get; protected set; }

        /// <summary>
        /// 控制点前瞻预估水位
        /// </summary>
        [Category("当前计算")]
        [DisplayName("前瞻预估水位")]
        public double ControlPointPredictedLevel { get; protected set; }

        /// <summary>
        /// 当前计算步长（距下一控制点的切片数）
        /// </summary>
        [Category("当前计算")]
        [DisplayName("当前计算步长")]
        public double RegulatingTarget => 计算决策水位和步长().Item2;

        /// <summary>
        /// 目标总台数 (未取整))
        /// </summary>
        [Category("当前计算")]
        [DisplayName("目标总台数")]
        public double TargetTotalCount { get; protected set; }

        /// <summary>
        /// 当前目标台数
        /// </summary>
        [Category("当前计算")]
        [DisplayName("当前目标台数")]
        public int TargetRunningCount { get; protected set; }

        /// <summary>
        /// 计算后的最终决策台数
        /// </summary>
        [Category("当前计算")]
        [DisplayName("最终决策台数")]
        public int FinalRunningCount { get; protected set; }

        /// <summary>
        /// 执行指令
        /// </summary>
        [Category("当前计算")]
        [DisplayName("执行指令")]
        public string ExecuteCommand { get; protected set; }

        /// <summary>
        /// 单机流量
        /// </summary>
        [Category("当前计算")]
        [DisplayName("单机组流量")]
        public double SinglePumpFlow { get; protected set; }

        /// <summary>
        /// 下游总流量
        /// </summary>
        [Category("当前计算")]
        [DisplayName("下游累计流量")]
        public double DownstreamTotalFlow { get; protected set; }
        #endregion

        /// <summary>
        /// 调度目标水位 读取下一控制点的目标水位
        /// </summary>
        [Category("当前计算")]
        [DisplayName("决策目标水位")]
        [Description("算法当前正在冲刺的下一控制点水位目标")]
        public double TargetLevel => this.计算决策水位和步长().Item1;


        /// <summary>
        /// Only this class and derived types can set this value, and this class never does. It
        /// stays false until a derived class assigns it.
        /// </summary>
        [Category("当前计算")]
        [DisplayName("排班成功")]
        public bool IsScheduleSuccessful { get; protected set; }


        [Category("当前计算")]
        [DisplayName("排班消息")]
        public string ScheduleMessage { get; protected set; }

        /// <summary>
        /// 护栏是否触发
        /// </summary>
        [Category("当前计算")]
        [DisplayName("护栏触发")]
        public bool IsGuardTriggered { get; set; }

        /// <summary>
        /// 护栏类型
        /// </summary>
        [Category("当前计算")]
        [DisplayName("护栏类型")]
        public string GuardType { get; set; }

        /// <summary>
        /// 最终指令
        /// </summary>
        [Category("当前计算")]
        [DisplayName("最终指令")]
        public string FinalCommand { get; set; }


        #region 方法区

        /// <summary>
        /// Returns the target level and the number of slices to reach it, with fallback (own
        /// ControlPointLevel, 1). TargetLevel uses Item1 and RegulatingTarget uses Item2, so each
        /// read of either property repeats the whole search.
        /// </summary>
        protected (double, int) 计算决策水位和步长()
        {
            // Always reads Plan_F, whatever this object's SliceName is. An object working in
            // History or another plan still looks ahead in Plan_F.
            var plan = DataCube.Future.Plan_F;
            if (plan == null) return (this.ControlPointLevel, 1);
            // SliceIndex defaults to -1, so an object whose index was never set takes the fallback
            // immediately.
            int currentIdx = this.SliceIndex;
            if (currentIdx < 0) return (this.ControlPointLevel, 1);

            // The search starts one slice past the current one, so a control point in the current
            // slice is never chosen. It stops at plan.SliceCount - 1.
            for (int i = currentIdx + 1; i < plan.SliceCount; i++)
            {
                // Counts slices ahead of the current one. With SliceIndex 3 and the first control
                // point found at slice 6, the step is 6 - 3 = 3.
                int stepCounter = i - currentIdx;
                var f1Slice = plan[i];
                if (f1Slice == null) continue;
                // Only the first company, plant, pump-station chain entry and station are followed
                // at each level. A null anywhere along the ?. chain makes this slice fail the type
                // test below, and the loop moves on.
                var otherCompany = f1Slice.Group?.CompanyList?[0];
                var otherWaterPlant = otherCompany?.WaterFactoryList?[0];
                var otherPumpStation = otherWaterPlant?.PumpStationChain?[0];
                var otherFirstLevel = otherPumpStation?.FirstLevel;
                PumpStation? otherDeepWell = otherFirstLevel?.Stations?[0];

                // A slice only counts when its station is a Station_Shenjing that has a PLC_02.
                if (otherDeepWell is Station_Shenjing realOtherDeepWell && realOtherDeepWell.PLC_02 != null)
                {
                    var otherPLC = realOtherDeepWell.PLC_02;

                    if (otherPLC.IsControlPoint)
                    {
                        // Returns the other slice's PLC level, not this object's, together with
                        // the distance to it.
                        return (otherPLC.ControlPointLevel, stepCounter);
                    }
                }
            }
            // When no later slice holds a control point, the result matches the early exits: this
            // object's own ControlPointLevel with step 1.
            return (this.ControlPointLevel, 1);
        }
        #endregion
    }

}

using System;
using System.Collections.Generic;

namespace MelleTra.Models
{
    /// <summary>
    /// 未来规划维度管理器。
    /// 内置多个时间轴方案，通过 GetPlan(name) 按名称切换。
    /// ActivePlan 指向当前激活方案。
    /// 所有方案共用同一基准时间作为计算基准，确保时间戳完全同步。
    /// </summary>
    public class FutureTimeManager
    {
        /// <summary>
        /// Shared anchor for every plan created by CreatePlan, including plans added after
        /// construction.
        /// </summary>
        private readonly DateTime _baseTime;
        private readonly int _planCount;

        /// <summary>
        /// 计划方案字典：Key = 方案名称，Value = 独立的 TimeManager 实例
        /// </summary>
        public Dictionary<string, TimeManager> Plans { get; private set; } = new();

        /// <summary>
        /// 当前激活方案名称，默认 Plan_A
        /// </summary>
        public string ActivePlanName { get; set; } = "Plan_A";

        /// <summary>
        /// 构造函数 — 按指定基准时间和规划数量初始化所有方案（Plan_A ~ Plan_Z）。
        /// </summary>
        /// <param name="baseTime">计算基准时间</param>
        /// <param name="planCount">每个方案的数据切片数量</param>
        public FutureTimeManager(DateTime baseTime, int planCount)
        {
            // Both fields must be set before the plan loop, because CreatePlan reads them.
            _baseTime = baseTime;
            _planCount = planCount;

            // 默认初始化 Plan_A ~ Plan_Z，共 26 个方案
            for (char c = 'A'; c <= 'Z'; c++)
                CreatePlan($"Plan_{c}");
        }

        /// <summary>
        /// 根据名称获取计划方案。
        /// 方案不存在时返回 null。
        /// </summary>
        /// <param name="planName">方案名称，如 "Plan_A"</param>
        /// <returns>TimeManager 实例或 null</returns>
        public TimeManager GetPlan(string planName)
        {
            // An unknown name gives null, but a null name throws from Dictionary.TryGetValue.
            return Plans.TryGetValue(planName, out var plan) ? plan : null;
        }

        // ========== 快捷属性 — 免去调用方字符串拼写 ==========

        /// <summary>时间轴方案 A，对应 GetPlan("Plan_A")</summary>
        public TimeManager Plan_A => Plans.TryGetValue("Plan_A", out var p) ? p : null;
        /// <summary>时间轴方案 B，对应 GetPlan("Plan_B")</summary>
        public TimeManager Plan_B => Plans.TryGetValue("Plan_B", out var p) ? p : null;
        /// <summary>时间轴方案 C，对应 GetPlan("Plan_C")</summary>
        public TimeManager Plan_C => Plans.TryGetValue("Plan_C", out var p) ? p : null;
        /// <summary>时间轴方案 D，对应 GetPlan("Plan_D")</summary>
        public TimeManager Plan_D => Plans.TryGetValue("Plan_D", out var p) ? p : null;
        /// <summary>时间轴方案 E，对应 GetPlan("Plan_E")</summary>
        public TimeManager Plan_E => Plans.TryGetValue("Plan_E", out var p) ? p : null;
        /// <summary>时间轴方案 F，对应 GetPlan("Plan_F")</summary>
        public TimeManager Plan_F => Plans.TryGetValue("Plan_F", out var p) ? p : null;
        /// <summary>时间轴方案 G，对应 GetPlan("Plan_G")</summary>
        public TimeManager Plan_G => Plans.TryGetValue("Plan_G", out var p) ? p : null;
        /// <summary>时间轴方案 H，对应 GetPlan("Plan_H")</summary>
        public TimeManager Plan_H => Plans.TryGetValue("Plan_H", out var p) ? p : null;
        /// <summary>时间轴方案 I，对应 GetPlan("Plan_I")</summary>
        public TimeManager Plan_I => Plans.TryGetValue("Plan_I", out var p) ? p : null;
        /// <summary>时间轴方案 J，对应 GetPlan("Plan_J")</summary>
        public TimeManager Plan_J => Plans.TryGetValue("Plan_J", out var p) ? p : null;
        /// <summary>时间轴方案 K，对应 GetPlan("Plan_K")</summary>
        public TimeManager Plan_K => Plans.TryGetValue("Plan_K", out var p) ? p : null;
        /// <summary>时间轴方案 L，对应 GetPlan("Plan_L")</summary>
        public TimeManager Plan_L => Plans.TryGetValue("Plan_L", out var p) ? p : null;
        /// <summary>时间轴方案 M，对应 GetPlan("Plan_M")</summary>
        public TimeManager Plan_M => Plans.TryGetValue("Plan_M", out var p) ? p : null;
        /// <summary>时间轴方案 N，对应 GetPlan("Plan_N")</summary>
        public TimeManager Plan_N => Plans.TryGetValue("Plan_N", out var p) ? p : null;
        /// <summary>时间轴方案 O，对应 GetPlan("Plan_O")</summary>
        public TimeManager Plan_O => Plans.TryGetValue("Plan_O", out var p) ? p : null;
        /// <summary>时间轴方案 P，对应 GetPlan("Plan_P")</summary>
        public TimeManager Plan_P => Plans.TryGetValue("Plan_P", out var p) ? p : null;
        /// <summary>时间轴方案 Q，对应 GetPlan("Plan_Q")</summary>
        public TimeManager Plan_Q => Plans.TryGetValue("Plan_Q", out var p) ? p : null;
        /// <summary>时间轴方案 R，对应 GetPlan("Plan_R")</summary>
        public TimeManager Plan_R => Plans.TryGetValue("Plan_R", out var p) ? p : null;
        /// <summary>时间轴方案 S，对应 GetPlan("Plan_S")</summary>
        public TimeManager Plan_S => Plans.TryGetValue("Plan_S", out var p) ? p : null;
        /// <summary>时间轴方案 T，对应 GetPlan("Plan_T")</summary>
        public TimeManager Plan_T => Plans.TryGetValue("Plan_T", out var p) ? p : null;
        /// <summary>时间轴方案 U，对应 GetPlan("Plan_U")</summary>
        public TimeManager Plan_U => Plans.TryGetValue("Plan_U", out var p) ? p : null;
        /// <summary>时间轴方案 V，对应 GetPlan("Plan_V")</summary>
        public TimeManager Plan_V => Plans.TryGetValue("Plan_V", out var p) ? p : null;
        /// <summary>时间轴方案 W，对应 GetPlan("Plan_W")</summary>
        public TimeManager Plan_W => Plans.TryGetValue("Plan_W", out var p) ? p : null;
        /// <summary>时间轴方案 X，对应 GetPlan("Plan_X")</summary>
        public TimeManager Plan_X => Plans.TryGetValue("Plan_X", out var p) ? p : null;
        /// <summary>时间轴方案 Y，对应 GetPlan("Plan_Y")</summary>
        public TimeManager Plan_Y => Plans.TryGetValue("Plan_Y", out var p) ? p : null;
        /// <summary>时间轴方案 Z，对应 GetPlan("Plan_Z")</summary>
        public TimeManager Plan_Z => Plans.TryGetValue("Plan_Z", out var p) ? p : null;

        /// <summary>
        /// 当前激活的时间轴方案。PLC 通过 ActivePlanName 字符串在 Plans 字典中查找。
        /// 如果方案不存在，返回 null。
        /// </summary>
        public TimeManager ActivePlan
        {
            get
            {
                // ActivePlanName has a public setter that is not checked, so this can be null even
                // though the default names exist. Use SetActivePlan to get the existence check.
                return Plans.TryGetValue(ActivePlanName, out var plan) ? plan : null;
            }
        }

        /// <summary>
        /// 创建一个新的计划方案并加入 Plans 字典。
        /// 每个方案的 TimeManager 共用同一 _baseTime 作为时间锚点。
        /// </summary>
        public TimeManager CreatePlan(string name)
        {
            // Each plan has its own TimeManager with a 60-minute step, indexed forward from
            // _baseTime.
            var plan = new TimeManager(_planCount, _baseTime, 60, TimeIndexMode.ForwardFromStart);
            // The indexer replaces an existing plan of the same name and drops its slices. A plan
            // created here gets no groups, because SliceInitializer only runs from Reinitialize.
            Plans[name] = plan;
            return plan;
        }

        /// <summary>
        /// 快速切换到指定时间轴方案。
        /// </summary>
        /// <param name="planName">方案名称</param>
        /// <returns>切换成功返回 true，方案不存在返回 false</returns>
        public bool SetActivePlan(string planName)
        {
            // A null planName throws here rather than returning false.
            if (Plans.ContainsKey(planName))
            {
                ActivePlanName = planName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取所有可用方案名称列表。
        /// </summary>
        public List<string> GetAllPlanNames()
        {
            // Read from Plans, so plans created under other names are listed after Plan_A to Plan_Z.
            return new List<string>(Plans.Keys);
        }
    }
}

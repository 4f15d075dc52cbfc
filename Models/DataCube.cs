using System;
using System.Collections.Generic;

namespace MelleTra.Models
{
    /// <summary>
    /// 程序级数据立方体容器，管理历史时间维度和未来时间维度。
    /// 
    /// 所有 BaseTimeSlice 命名空间 数据切片在运行时通过此类集中管理。
    /// 调用者通过 DataCube.History[j] 或 DataCube.Future[j] 取切片。
    /// </summary>
    public static class DataCube
    {
        /// <summary>
        /// 144 hourly history slices with centered indexing; Reinitialize starts them 144 / 2 = 72
        /// hours before BaseTime.
        /// </summary>
        private const int DEFAULT_HISTORY_COUNT = 144;
        /// <summary>
        /// Slices per future plan. All 26 plans get this count, so the defaults build 144 + 26 ×
        /// 120 = 3264 slices, each with its own group.
        /// </summary>
        private const int DEFAULT_PLAN_COUNT = 120;

        /// <summary>
        /// 历史时间维度管理器。
        /// 按 60 分钟步长创建数据切片，中心偏移模式。
        /// </summary>
        public static TimeManager History { get; private set; }

        /// <summary>
        /// 未来规划维度管理器。
        /// 内置多个时间轴方案（Plan_A ~ Plan_Z），支持多方案快速切换。
        /// </summary>
        public static FutureTimeManager Future { get; private set; }

        /// <summary>
        /// 全局统一基准时间。
        /// 所有数据表的时间查询必须以此为基础，确保多台PLC之间的时间戳完全一致。
        /// </summary>
        public static DateTime BaseTime { get; private set; }

        /// <summary>
        /// Runs on first touch of any DataCube member, so the first read builds every slice and
        /// anchors them to the clock at that moment.
        /// </summary>
        static DataCube()
        {
            InitializeTimeDimensions(DateTime.Now);
        }

        /// <summary>
        /// 按指定基准时间重建时间维度，用于多实例 Company 场景。
        /// </summary>
        public static void Reinitialize(DateTime baseTime, int historyCount = DEFAULT_HISTORY_COUNT, int planCount = DEFAULT_PLAN_COUNT)
        {
            // BaseTime is assigned before the managers are built. Callers still holding the old
            // History or Future objects keep the old slices.
            BaseTime = baseTime;
            // Integer division: 144 gives a start 72 hours back, and an odd count such as 145 also
            // gives 72.
            History = new TimeManager(historyCount, baseTime.AddHours(-(historyCount / 2)), 60, TimeIndexMode.Centered);
            // Every plan is anchored at baseTime itself, not after the end of History.
            Future = new FutureTimeManager(baseTime, planCount);
            // Must run after both managers are assigned, because it reads History and Future. The
            // Views collections are not touched here and keep their contents.
            InitializeAllSlices();
        }

        /// <summary>
        /// 按 Reinitialize 的布局重建数据立方体，并给 History 与每个方案的每个小时切片
        /// 加上 6 个 10 分钟子切片。子切片的 Group 由调用方设置。
        /// </summary>
        public static void Initialize(DateTime baseTime)
        {
            Reinitialize(baseTime);
            AddMinSubSlices(History, "History");
            foreach (var plan in Future.Plans)
                AddMinSubSlices(plan.Value, plan.Key);
        }

        private static void AddMinSubSlices(TimeManager manager, string sliceName)
        {
            for (int hour = 0; hour < manager.SliceCount; hour++)
            {
                var slice = manager.BaseSlices[hour];
                slice.SubSlices.Clear();
                for (int minute = 0; minute < 6; minute++)
                {
                    var start = slice.SetTime.AddMinutes(10 * minute);
                    slice.SubSlices.Add(new MinSubTimeSlice
                    {
                        ParentSliceNumber = slice.SliceNumber,
                        SubSliceNumber = minute + 1,
                        SetTime = start,
                        EndTime = start.AddMinutes(10),
                        DataTime = start,
                        SliceName = sliceName,
                        MainSliceIndexHour = hour,
                        SubSliceIndexMin10 = minute,
                        SliceFlatIndex = hour * 6 + minute,
                    });
                }
            }
        }

        /// <summary>
        /// 初始化时间维度管理器 — 以传入的基准时间为锚点
        /// </summary>
        private static void InitializeTimeDimensions(DateTime baseTime)
        {
            Reinitialize(baseTime, DEFAULT_HISTORY_COUNT, DEFAULT_PLAN_COUNT);
        }

        /// <summary>
        /// 初始化所有时间切片的数据 — 职责：遍历时间维度，为每个切片借调 Initialization 命名空间创建数据对象
        /// </summary>
        private static void InitializeAllSlices()
        {
            // Each slice gets its own CreateFirstGroup result, so filling all slices costs one
            // group per slice.
            SliceInitializer.Initialize_History_Slices(History);
            SliceInitializer.Initialize_Plan_Slices(Future);
        }

        // ============================================================
        // 表级确定视图集中挂载
        // 用法：DataCube.Views.v_xxx;
        // 单例：DataCube.Views.v_xxx = new v_xxx();
        // ============================================================
        /// <summary>
        /// 集中式视图容器 — 按数据表恒定的视图统一挂载
        /// </summary>
        public static class Views            
        {
            /// <summary>
            /// 高二级泵特性字典：Key = 运行工况，Value = 该工况下各压力区间的泵特性列表
            /// 由 ViewFetcher 从 v_高二级_泵特性 视图按运行工况分组填充。
            /// </summary>
            public static Dictionary<string, List<MelleTra.Models.View.v_高二级_泵特性>> v_高二级_泵特性 { get; set; } = new Dictionary<string, List<MelleTra.Models.View.v_高二级_泵特性>>();



            /// <summary>
            /// 管网阻力计算结果列表
            /// </summary>
            public static List<MelleTra.Models.View.v_高二级_管网阻力> v_高二级_管网阻力 { get; set; } = new List<MelleTra.Models.View.v_高二级_管网阻力>();

            /// <summary>
            /// 深井泵特征曲线统计表 — 按河床水位区间与运行台数统计的取水流量
            /// </summary>
            public static List<MelleTra.Models.View.v_深井泵特征曲线统计表> v_深井泵特征曲线统计表 { get; set; } = new List<MelleTra.Models.View.v_深井泵特征曲线统计表>();

            /// <summary>
            /// 全局工况点视图
            /// 泵站流量与扬程关系计算结果，供 PLC 层查询
            /// </summary>
            public static List<MelleTra.Models.View.v_高二级_全局工况点> v_高二级_全局工况点 { get; set; } = new List<MelleTra.Models.View.v_高二级_全局工况点>();

            /// <summary>
            /// 高二级 R 偏差分析结果（按工况）
            /// 参见：<see cref="MelleTra.Models.View.v_高二级R_偏差分析"/>
            /// </summary>
            public static List<MelleTra.Models.View.v_高二级R_偏差分析> v_高二级R_偏差分析 { get; set; } = new List<MelleTra.Models.View.v_高二级R_偏差分析>();

            /// <summary>
            /// 压差补偿关系表 — 中间表格（已填充最优管网阻力）
            /// 压差补偿反算时消费
            /// </summary>
            public static List<MelleTra.Models.View.v_高二级_压差特性曲线统计表> v_高二级_压差特性曲线统计表 { get; set; } = new List<MelleTra.Models.View.v_高二级_压差特性曲线统计表>();

            /// <summary>
            /// 单机组泵特性查找表 — v_lanmelio_泵特性
            /// 用自变量流量二分查找对应的因变量压力
            /// </summary>
            public static List<MelleTra.Models.View.v_lanmelio_泵特性> v_lanmelio_泵特性 { get; set; } = new List<MelleTra.Models.View.v_lanmelio_泵特性>();

            /// <summary>
            /// 等效阻力计算结果 — v_lanmelio_等效阻力
            /// </summary>
            public static List<MelleTra.Models.View.v_lanmelio_等效阻力> v_lanmelio_等效阻力 { get; set; } = new List<MelleTra.Models.View.v_lanmelio_等效阻力>();

            /// <summary>
            /// 偏差分析结果 — v_覃家岗R_偏差分析
            /// </summary>
            public static List<MelleTra.Models.View.v_覃家岗R_偏差分析> v_覃家岗R_偏差分析 { get; set; } = new List<MelleTra.Models.View.v_覃家岗R_偏差分析>();

            /// <summary>
            /// 泵特性 + 最接近末端压力 查找表（中间表）
            /// 给定流量，查对应最优阻力点，供末端压力计算消费
            /// </summary>
            public static List<MelleTra.Models.View.v_lanmelio_泵特性_末端压力> v_lanmelio_泵特性_末端压力 { get; set; } = new List<MelleTra.Models.View.v_lanmelio_泵特性_末端压力>();

            /// <summary>
            /// 换车末端压力修正 表（终端表）
            /// 按 GroupSetTime 逆序遍历结果，判定换车末端压力是否超出修正
            /// </summary>
            public static List<MelleTra.Models.View.v_lanmelio_换车末端压力修正> v_lanmelio_换车末端压力修正 { get; set; } = new List<MelleTra.Models.View.v_lanmelio_换车末端压力修正>();

            /// <summary>
            /// 泵特性 + 末端压力 + 10min 换车修正 （终端表）
            /// 流量连续变化但压力离散阶梯保持，15min后整体回到 SetMaxPressure 的闭环修正
            /// </summary>
            public static List<MelleTra.Models.View.v_lanmelio_泵特性_末端压力_10min> v_lanmelio_泵特性_末端压力_10min { get; set; } = new List<MelleTra.Models.View.v_lanmelio_泵特性_末端压力_10min>();

            /// <summary>
            /// 高二级 泵特性 + 末端压力 + 10min 换车修正 （终端表）
            /// 流量连续变化但压力离散阶梯保持，15min后整体回到 SetMaxPressure 的闭环修正
            /// </summary>
            public static List<MelleTra.Models.View.v_高二级_泵特性_末端压力_10min> v_高二级_泵特性_末端压力_10min { get; set; } = new List<MelleTra.Models.View.v_高二级_泵特性_末端压力_10min>();

            /// <summary>
            /// 高二级 等效阻力 + ApiPressure + 10min SetPressure 修正（终端表）
            /// </summary>
            public static List<MelleTra.Models.View.v_高二级_等效阻力_10min> v_高二级_等效阻力_10min { get; set; } = new List<MelleTra.Models.View.v_高二级_等效阻力_10min>();
        }
    }
}

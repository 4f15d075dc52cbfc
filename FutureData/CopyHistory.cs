/*
 * Copies the first history slice into the time slices of the future plans. The Group graph of
 * DataCube.History[0] is serialized to JSON once, and each (plan, slice) pair gets its own
 * deserialized copy, filled in parallel. In each copy the times are shifted by one hour per slice
 * index, and the first-level Station_Shenjing is pointed at the history chain. Pool levels are
 * then taken from history, and units are relinked to their stations, with each station's values
 * saved as its Original* state. CopyHistoryToPlan returns false only when there is no history
 * slice or a step before the parallel loop throws.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MelleTra.Models;

namespace MelleTra.FutureData
{
    /// <summary>
    /// 历史数据复制功能
    /// 将DataCube_History的数据复制到计划方案ABCDEFGH
    /// </summary>
    public class CopyHistory
    {
        /// <summary>
        /// 将历史数据复制到计划方案（向量化并行版本）
        /// </summary>
        /// <param name="copyToPlanB">是否复制到方案B，默认为true</param>
        /// <param name="copyToPlanC">是否复制到方案C，默认为true</param>
        /// <param name="copyToPlanD">是否复制到方案D，默认为true</param>
        /// <param name="copyToPlanE">是否复制到方案E，默认为true</param>
        /// <param name="copyToPlanF">是否复制到方案F，默认为true</param>
        /// <param name="copyToPlanG">是否复制到方案G，默认为true</param>
        /// <param name="copyToPlanH">是否复制到方案H，默认为true</param>
        /// <param name="sliceCount">时间切片数量，默认为720</param>
        /// <returns>是否成功</returns>
        public static bool CopyHistoryToPlan(
            bool copyToPlanB = true,
            bool copyToPlanC = true,
            bool copyToPlanD = true,
            bool copyToPlanE = true,
            bool copyToPlanF = true,
            bool copyToPlanG = true,
            bool copyToPlanH = true,
            int sliceCount = 720)
        {
            try
            {
                // 1. 配置序列化设置
                var settings = new JsonSerializerSettings
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    PreserveReferencesHandling = PreserveReferencesHandling.None,
                    TypeNameHandling = TypeNameHandling.Auto
                };

                // 2. 序列化历史数据
                var historySlice = DataCube.History?[0];
                // Returns false when History is null or its first slice is null; no plan is
                // touched.
                if (historySlice == null)
                {
                    return false;
                }

                // TypeNameHandling.Auto writes type names where the runtime type differs from the
                // declared one, so derived stations such as Station_Shenjing come back as their
                // own type and the is check below can match. ReferenceLoopHandling.Ignore leaves
                // out any reference that would close a loop.
                var json = JsonConvert.SerializeObject(historySlice.Group, settings);

                // 2.5 保存历史方案的Chain引用（用于建立Station_Shenjing的Chain引用）
                var historyChain = historySlice.Group?.CompanyList?[0]?
                    .WaterFactoryList?[0]?.PumpStationChain?[0];

                // 3. 收集所有目标方案
                var targetPlans = new List<TimeManager>();

                // Plan_A has no flag and is included whenever it exists; every other plan needs
                // both its flag and a non-null plan.
                if (DataCube.Future.Plan_A != null)
                    targetPlans.Add(DataCube.Future.Plan_A);

                if (copyToPlanB && DataCube.Future.Plan_B != null)
                    targetPlans.Add(DataCube.Future.Plan_B);

                if (copyToPlanC && DataCube.Future.Plan_C != null)
                    targetPlans.Add(DataCube.Future.Plan_C);

                if (copyToPlanD && DataCube.Future.Plan_D != null)
                    targetPlans.Add(DataCube.Future.Plan_D);

                if (copyToPlanE && DataCube.Future.Plan_E != null)
                    targetPlans.Add(DataCube.Future.Plan_E);

                if (copyToPlanF && DataCube.Future.Plan_F != null)
                    targetPlans.Add(DataCube.Future.Plan_F);

                if (copyToPlanG && DataCube.Future.Plan_G != null)
                    targetPlans.Add(DataCube.Future.Plan_G);

                if (copyToPlanH && DataCube.Future.Plan_H != null)
                    targetPlans.Add(DataCube.Future.Plan_H);

                // 4. 构建并行任务列表（所有分片都执行，包括[0]）
                var tasks = new List<(TimeManager plan, int sliceIndex)>();
                foreach (var plan in targetPlans)
                {
                    // The requested count is capped by the plan's own slice count: with sliceCount
                    // 720 and a plan of 500 slices, indices 0 to 499 are queued for that plan.
                    int totalSlices = Math.Min(sliceCount, plan.SliceCount);
                    for (int i = 0; i < totalSlices; i++)
                    {
                        tasks.Add((plan, i));
                    }
                }

                // 5. 向量化并行执行（重新创建数据，包括[0]）
                Parallel.ForEach(tasks, task =>
                {
                    try
                    {
                        var slice = task.plan[task.sliceIndex];
                        // Each task deserializes its own Group from the shared JSON string, so no
                        // two slices share objects of the copied graph and tasks write to disjoint
                        // objects.
                        if (slice != null)
                        {
                            // 每次都重新创建Group对象（避免赋值传递影响）
                            slice.Group = JsonConvert.DeserializeObject<Group>(json, settings);
                            // 设置时间
                            slice.DataTime = DataCube.History[0].DataTime.AddHours(task.sliceIndex);
                            slice.SetTime = DataCube.History[0].DataTime.AddHours(task.sliceIndex);
                            // All times derive from the history slice: with a history DataTime of
                            // 08:00, slice 3 gets DataTime and SetTime 11:00 and EndTime 12:00,
                            // one hour later.
                            slice.EndTime = DataCube.History[0].DataTime.AddHours(task.sliceIndex + 1);

                            // 6. 建立Station_Shenjing的Chain引用
                            var planChain = slice.Group?.CompanyList?[0]?
                                .WaterFactoryList?[0]?.PumpStationChain?[0];

                            // A copy lacking the first company, factory or chain gets only the new
                            // Group and times.
                            if (planChain != null)
                            {
                                // 建立Station_Shenjing的Chain引用
                                if (planChain.FirstLevel?.Stations?[0] is Station_Shenjing shenjing && historyChain != null)
                                {
                                    // The same history chain object is assigned in every slice of
                                    // every plan, not the slice's own copied chain.
                                    shenjing.Chain = historyChain;
                                }

                                // 同步液位数据（从历史梯级到计划梯级）
                                if (historyChain?.WaterPools != null)
                                {
                                    SyncWaterLevels(historyChain.WaterPools, planChain.WaterPools);
                                }

                                // 设置SliceLocator（确保为当前分片）
                                ReconnectSliceLocators(planChain);
                            }
                        }
                    }
                    catch
                    {
                        // 忽略单个分片的失败，不影响并行处理的其他任务
                    }
                });

                return true;
            }
            catch
            {
                // Reached when serialization or building the task list throws; no slice has been
                // changed at that point.
                return false;
            }
        }

        /// <summary>
        /// 在每个Slice副本中设置SliceLocator，并记下各站的原始状态（Original*）
        /// 确保业务逻辑读写的是当前slice的数据
        /// </summary>
        private static void ReconnectSliceLocators(PumpStationChain chain)
        {
            if (chain == null) return;

            // 设置所有站点的所有机组的SliceLocator
            var stationLists = new[]
            {
                chain.FirstLevel?.Stations,
                chain.SecondLevel?.Stations,
                chain.ThirdLevel?.Stations
            };

            foreach (var stations in stationLists)
            {
                if (stations == null) continue;

                foreach (var station in stations)
                {
                    // A null station, or one without a UnitList, is skipped entirely, including
                    // the Original* snapshot below.
                    if (station?.UnitList == null) continue;

                    foreach (var unit in station.UnitList)
                    {
                        if (unit != null)
                        {
                            // Each unit is pointed at the station in this same copy, so a
                            // SliceLocator lookup lands on this slice's station rather than on one
                            // from history or from another slice.
                            unit.SliceLocator = station;
                        }
                    }
                    // 计划的起始状态：从历史填入时的工况与压力、流量
                    station.OriginalCombo = station.Combo;
                    // Runs after deserialization, so these Original* values are the history values
                    // as copied into this slice.
                    station.OriginalOutletFlowRate = station.OutletFlowRate;
                    station.OriginalOutletPressure = station.OutletPressure;
                    station.OriginalInletPressure = station.InletPressure;
                    station.OriginalEndPressure = station.EndPressure;
                    station.OriginalEndFlowRate = station.EndFlowRate;
                }
            }
        }

        /// <summary>
        /// 同步液位数据（从历史梯级到计划梯级）
        /// </summary>
        /// <param name="historyPools">历史梯级水池系统</param>
        /// <param name="planPools">计划梯级水池系统</param>
        private static void SyncWaterLevels(WaterPoolSystem historyPools, WaterPoolSystem planPools)
        {
            if (historyPools == null || planPools == null) return;

            // Each pool is copied only when it is present on both sides; a pool missing on either
            // side keeps its deserialized level.
            try
            {
                // 同步所有水池的液位
                if (historyPools.GaoErji1 != null && planPools.GaoErji1 != null)
                    planPools.GaoErji1.LiquidLevel = historyPools.GaoErji1.LiquidLevel;

                if (historyPools.GaoErji2 != null && planPools.GaoErji2 != null)
                    planPools.GaoErji2.LiquidLevel = historyPools.GaoErji2.LiquidLevel;

                if (historyPools.QinJiaGang != null && planPools.QinJiaGang != null)
                    planPools.QinJiaGang.LiquidLevel = historyPools.QinJiaGang.LiquidLevel;

                if (historyPools.LiShuwan1 != null && planPools.LiShuwan1 != null)
                    planPools.LiShuwan1.LiquidLevel = historyPools.LiShuwan1.LiquidLevel;

                if (historyPools.LiShuwan2 != null && planPools.LiShuwan2 != null)
                    planPools.LiShuwan2.LiquidLevel = historyPools.LiShuwan2.LiquidLevel;
            }
            catch
            {
                // 忽略液位同步失败
            }
        }

    }
}

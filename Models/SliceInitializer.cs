/*
 * Fills every base slice of the History manager and of each future plan with a fresh group from
 * GroupInitializer.CreateFirstGroup. It then stamps the slice's name and index and hands the
 * group's first pump station to AssignSliceInfo. DataCube.Reinitialize calls both methods right
 * after building new managers, so each rebuild replaces all the groups.
 */
using MelleTra.initialization;

namespace MelleTra.Models
{
    /// <summary>
    /// 切片初始化器 — 借调 Initialization 命名空间的初始化方法给 TimeManager
    /// </summary>
    internal static class SliceInitializer
    {
        /// <summary>
        /// 为历史时间维度的所有切片初始化数据
        /// </summary>
        internal static void Initialize_History_Slices(TimeManager timeManager)
        {
            if (timeManager == null) return;

            // Slices are fetched 1-based through GetBaseSlice, and SliceIndex is the offset that
            // GetOffsetBySlice reports for that slice number.
            for (int i = 1; i <= timeManager.SliceCount; i++)
            {
                var slice = timeManager.GetBaseSlice(i);
                if (slice != null)
                {
                    slice.Group = GroupInitializer.CreateFirstGroup();
                    //不能走SetData 因为此刻我还没有组网，所以我等价于PIA上手动写入指令
                    slice.SliceName = "History";
                    slice.SliceIndex = timeManager.GetOffsetBySlice(i);

                    var firstPumpStation = slice.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    // Name and index are set before this call because they are passed into it.
                    MelleTra.DataFiller.SliceInfoAssigner.AssignSliceInfo(firstPumpStation, slice.SliceName, slice.SliceIndex, slice.Group);
                }
            }
        }

        /// <summary>
        /// 为未来规划维度的所有时间轴方案的所有切片初始化数据
        /// </summary>
        internal static void Initialize_Plan_Slices(FutureTimeManager future)
        {
            if (future == null) return;

            foreach (var kvp in future.Plans)
            {
                var plan = kvp.Value;
                for (int i = 1; i <= plan.SliceCount; i++)
                {
                    var slice = plan.GetBaseSlice(i);
                    if (slice != null)
                    {
                        slice.Group = GroupInitializer.CreateFirstGroup();
                        //不能走SetData 因为此刻我还没有组网，所以我等价于PIA上手动写入指令

                        slice.SliceIndex = plan.GetOffsetBySlice(i);

                        // Each plan's slices are named after their dictionary key, such as Plan_A.
                        slice.SliceName = kvp.Key;

                        var firstPumpStation = slice.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                        MelleTra.DataFiller.SliceInfoAssigner.AssignSliceInfo(firstPumpStation, slice.SliceName, slice.SliceIndex, slice.Group);
                    }
                }
            }
        }
    }



}

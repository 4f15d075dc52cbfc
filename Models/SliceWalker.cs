/*
 * Searches the slices held by DataCube for the first one a predicate accepts, and returns that
 * slice, its index, or just whether one exists. FindFirst goes through History and then through
 * plans looked up by the names Plan_A to Plan_Z. The Try and Exists helpers instead go through
 * every plan in the Plans dictionary, whatever its name, in the dictionary's enumeration order. A
 * null predicate yields null, -1 or false.
 */
using System;

namespace MelleTra.Models
{
    /// <summary>
    /// 统一轮询游走器。
    /// 搜索顺序：历史 -> 未来各方案。
    /// </summary>
    public static class SliceWalker
    {
        public static BaseTimeSlice FindFirst(Func<BaseTimeSlice, bool> predicate)
        {
            if (predicate == null) return null;

            // 1) History walk: start from -72 and move forward.
            if (DataCube.History != null)
            {
                // Indexes run from -72 up to SliceCount - 1, and null slices are skipped.
                for (int i = -72; i < DataCube.History.SliceCount; i++)
                {
                    var slice = DataCube.History[i];
                    if (slice != null && predicate(slice))
                        return slice;
                }
            }

            // 2) Future walk: only traverse already-created plan instances.
            if (DataCube.Future != null)
            {
                // Plans stored under other names are not visited here.
                for (char c = 'A'; c <= 'Z'; c++)
                {
                    var plan = DataCube.Future.GetPlan($"Plan_{c}");
                    if (plan == null) continue;

                    for (int i = 0; i < plan.SliceCount; i++)
                    {
                        var slice = plan[i];
                        if (slice != null && predicate(slice))
                            return slice;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a position from 0 that can be used with the plan's indexer; -1 means no match, a
        /// null plan or a null predicate.
        /// </summary>
        public static int FindIndexInPlan(TimeManager plan, Func<BaseTimeSlice, bool> predicate)
        {
            if (plan == null || predicate == null) return -1;
            for (int i = 0; i < plan.SliceCount; i++)
            {
                var slice = plan[i];
                if (slice != null && predicate(slice))
                    return i;
            }

            return -1;
        }

        public static bool TryFindInFuturePlans(Func<BaseTimeSlice, bool> predicate, out TimeManager plan, out int index)
        {
            plan = null;
            index = -1;

            if (predicate == null || DataCube.Future?.Plans == null) return false;

            // Stops at the first plan with a match, so later plans are not searched.
            foreach (var p in DataCube.Future.Plans.Values)
            {
                if (p == null) continue;
                var idx = FindIndexInPlan(p, predicate);
                if (idx >= 0)
                {
                    plan = p;
                    index = idx;
                    return true;
                }
            }

            return false;
        }

        public static bool ExistsInPlan(TimeManager plan, Func<BaseTimeSlice, bool> predicate)
        {
            return FindIndexInPlan(plan, predicate) >= 0;
        }

        public static bool ExistsInAnyFuturePlan(Func<BaseTimeSlice, bool> predicate)
        {
            return TryFindInFuturePlans(predicate, out _, out _);
        }
    }
}

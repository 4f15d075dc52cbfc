/*
 * Stamps the same group, slice name and slice index onto every model reachable from a pump station
 * chain. AllModels lazily walks the three levels, yielding each station with its PLCs and its
 * units with their motors and pumps, then all water pools. The ten-minute overload ignores its
 * extra arguments and stamps the hour offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelleTra.Models;

namespace MelleTra.DataFiller
{
    /// <summary>
    /// 把切片信息（Group、SliceName、SliceIndex）写到链上每个 ModelBase：
    /// 泵站、机组、电机、水泵、PLC 与清水池。它们靠这些信息经 GetCurrentSlice 找到相邻切片。
    /// </summary>
    public static class SliceInfoAssigner
    {
        public static void AssignSliceInfo(PumpStationChain chain, string sliceName, int sliceIndex, Group group)
        {
            // A null chain changes nothing and throws nothing.
            if (chain == null) return;
            // Every yielded model gets identical values, so a model reached twice is harmlessly
            // overwritten with the same stamp.
            foreach (var model in AllModels(chain))
            {
                model.Group = group;
                model.SliceName = sliceName;
                model.SliceIndex = sliceIndex;
            }
        }

        /// <summary>
        /// 10 分钟子切片的树：与小时切片相同的盖章，SliceIndex 为所在小时的偏移，
        /// 因此经 GetCurrentSlice 找到的相邻切片与小时树一致。
        /// </summary>
        public static void AssignSliceInfo(PumpStationChain chain, string sliceName, int mainOffset,
            int flatIndex, int subIndexMin10, DateTime dataTime, Group group) =>
            AssignSliceInfo(chain, sliceName, mainOffset, group);

        private static IEnumerable<ModelBase> AllModels(PumpStationChain chain)
        {
            // Null levels, null station lists and null stations are skipped, so a partly built
            // chain still yields everything present.
            var stations = new[] { chain.FirstLevel, chain.SecondLevel, chain.ThirdLevel }
                .Where(level => level?.Stations != null).SelectMany(level => level.Stations).Where(s => s != null);
            foreach (var station in stations)
            {
                yield return station;
                if (station.PLC_01 != null) yield return station.PLC_01;
                if (station.PLC_02 != null) yield return station.PLC_02;
                foreach (var unit in station.UnitList ?? [])
                {
                    yield return unit;
                    if (unit.Motor != null) yield return unit.Motor;
                    if (unit.Pump != null) yield return unit.Pump;
                }
            }
            // Pools come after all stations; a null WaterPools yields none.
            foreach (var pool in chain.WaterPools?.GetAllPools() ?? [])
                yield return pool;
        }
    }
}

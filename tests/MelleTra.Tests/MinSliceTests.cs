/*
 * Each test first rebuilds the static DataCube with DataCube.Initialize, because History and the
 * plans are shared state. The tests check three things: each hourly slice holds six ten-minute
 * sub-slices, MinTimeResolver returns those same objects, and a sub-slice's station tree links
 * back to the hourly slices.
 */
using MelleTra.DataFiller;
using MelleTra.DataResolver;
using MelleTra.initialization;
using MelleTra.Models;

namespace MelleTra.Tests
{
    public class MinSliceTests
    {
        [Fact]
        public void InitializeGivesEveryHourSixTenMinuteSubSlices()
        {
            // A start 20 minutes past the hour shows whether slice times keep that offset.
            var t = new DateTime(2026, 3, 10, 8, 20, 0);
            DataCube.Initialize(t);
            Assert.Equal(144 * 6, DataCube.History.SubSliceCount);
            var plan = DataCube.Future.Plan_C;
            var subs = plan.GetAllSubSlices().ToList();
            Assert.Equal(120 * 6, subs.Count);
            // Flat indexes run from 0 to 719 across the whole plan, with no gaps and no restart
            // for each hour.
            Assert.Equal(Enumerable.Range(0, subs.Count), subs.Select(s => s.SliceFlatIndex));
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, plan[7].SubSlices.Cast<MinSubTimeSlice>().Select(s => s.SubSliceIndexMin10));
            Assert.Equal(plan[7].SetTime.AddMinutes(50), plan[7][5].SetTime);
            // Sub-slice i starts 10·i minutes after its hour slice, so minute 50 for index 3 means
            // History[0] starts at 8:20, not 8:00.
            Assert.Equal(50, DataCube.History[0][3].SetTime.Minute);
        }

        [Fact]
        public void ResolverFindsSubSlicesAndNullPastTheHour()
        {
            DataCube.Initialize(new DateTime(2026, 3, 10, 8, 0, 0));
            Assert.Same(DataCube.History[0].SubSlices[2], MinTimeResolver.GetSubSlice("History", 0, 2));
            Assert.Same(DataCube.Future.Plan_D[4].SubSlices[5], MinTimeResolver.GetSubSlice("Plan_D", 4, 5));
            Assert.Null(MinTimeResolver.GetSubSlice("History", 0, 6));
            // Index 6 lies past the hour, and hour 120 is one past a plan's 120 hours (0 to 119),
            // so both give null rather than throwing.
            Assert.Null(MinTimeResolver.GetSubSlice("Plan_F", 120, 0));
        }

        [Fact]
        public void SubSliceTreeFindsItsNeighboursLikeAnHourTree()
        {
            DataCube.Initialize(new DateTime(2026, 3, 10, 8, 0, 0));
            var sub = DataCube.History[-3][4];
            sub.Group = GroupInitializer.CreateFirstGroup();
            var chain = sub.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0];
            SliceInfoAssigner.AssignSliceInfo(chain, "History", -3, sub.SliceFlatIndex, sub.SubSliceIndexMin10, sub.DataTime, sub.Group);

            var hourChain = DataCube.History[-3].Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0];
            var plc = chain.FirstLevel.Stations[0].PLC_01;
            Assert.Same(sub.Group, plc.Group);
            // The sub-slice's PLC keeps the hour's SliceIndex of -3, so one step ahead lands on
            // the next hourly slice, not on the next sub-slice.
            Assert.Same(DataCube.History[-2], plc.GetCurrentSlice(plc.SliceIndex + 1));
            Assert.Equal(hourChain.WaterPools.GaoErji0.SliceIndex, chain.WaterPools.GaoErji0.SliceIndex);
        }
    }
}

/*
 * Tests loading from the test database: a full load fills the history slices, last year's averages
 * and the views; the history fetcher falls back from live rows to a saved file and then to
 * generated rows; copying history into the plans restamps and relinks every slice before the
 * forecast; and the views group the rows by combo. Each test first calls TestDatabase.Ensure, so
 * the rows that GaoerjiFlow and Combo recompute in the assertions are present. The MELLETRA_DATA
 * environment variable picks the data folder, and the fallback test always sets it back to the
 * test folder.
 */
using MelleTra.DataLoader;
using MelleTra.FutureData;
using MelleTra.Initialization;
using MelleTra.Models;
using static MelleTra.Tests.DataCubeTests;

namespace MelleTra.Tests
{
    public class DataLoadTests
    {
        /// <summary>
        /// The database's own base time, so the values recomputed from TestDatabase line up with
        /// the loaded slices.
        /// </summary>
        static readonly DateTime T = TestDatabase.BaseTime;

        [Fact]
        public void FullLoadFillsHistoryLastYearProfilesAndViews()
        {
            TestDatabase.Ensure();
            DataCube_Initializer.FullDataInitialize(T);

            Assert.Equal(T, DataCube.History[0].DataTime);
            // History slices are hourly, so IntervalMinutes is 60.
            Assert.Equal(60, DataCube.History[0].IntervalMinutes);
            Assert.Equal(TestDatabase.GaoerjiFlow(T), Gaoerji(DataCube.History[0]).OutletFlowRate);
            Assert.Equal(TestDatabase.GaoerjiFlow(T.AddHours(-30)), Gaoerji(DataCube.History[-30]).OutletFlowRate);
            Assert.Equal(TestDatabase.Combo(T.AddHours(-30)), Gaoerji(DataCube.History[-30]).Combo);
            // Last year's rows carry a flow one lower than this year's at the same hour.
            Assert.Equal(TestDatabase.GaoerjiFlow(T) - 1, Gaoerji(DataCube.History[0]).LastYearMonthAverage, 6);
            Assert.Equal(TestDatabase.GaoerjiFlow(T) - 1, Gaoerji(DataCube.History[0]).LastYearNearDateAverage, 6);
            Assert.NotEmpty(DataCube.Views.v_高二级_泵特性);
            Assert.NotEmpty(DataCube.Views.v_lanmelio_换车末端压力修正);
            Assert.NotEmpty(DataCube.Views.v_高二级_等效阻力_10min);
        }

        [Fact]
        public void HistoryFallsBackFromLiveRowsToTheFileToGeneratedRows()
        {
            TestDatabase.Ensure();
            // The saved file sits beside the test binaries; deleting it first keeps the first
            // fetch from reading it.
            var demoFile = Path.Combine(AppContext.BaseDirectory, "demo_data.json");
            var empty = Path.Combine(Path.GetTempPath(), "melletra-empty-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);
            try
            {
                File.Delete(demoFile);
                // An empty folder gives no live rows, and with the file gone the fetcher must
                // generate all 144 rows, none of which may carry the database's flow at T.
                Environment.SetEnvironmentVariable("MELLETRA_DATA", empty);
                var generated = DemoDataFetcher.FetchAllHistoryData(T, 144);
                Assert.Equal(144, generated.Count);
                Assert.DoesNotContain(generated, row => (DateTime)row.time == T && (double)row.fields["!高二级总出水瞬时流量合计"] == TestDatabase.GaoerjiFlow(T));

                Environment.SetEnvironmentVariable("MELLETRA_DATA", TestDatabase.Folder);
                // Pointing at the test folder gives live rows that carry the database's flow at T.
                var live = DemoDataFetcher.FetchAllHistoryData(T, 144);
                Assert.Contains(live, row => row.time == T && (double)row.fields["!高二级总出水瞬时流量合计"] == TestDatabase.GaoerjiFlow(T));

                Environment.SetEnvironmentVariable("MELLETRA_DATA", empty);
                // Back on the empty folder, the fetch must return the same hours as the live
                // fetch, which only the saved file can now supply.
                var fromFile = DemoDataFetcher.FetchAllHistoryData(T, 144);
                Assert.Equal(live.Select(row => row.time), fromFile.Select(row => row.time));
            }
            finally
            {
                // Runs even when an assertion fails, so later tests read the test database again.
                Environment.SetEnvironmentVariable("MELLETRA_DATA", TestDatabase.Folder);
            }
        }

        [Fact]
        public void PlansCopiedFromHistoryAreStampedRelinkedAndForecast()
        {
            TestDatabase.Ensure();
            DataCube_Initializer.FullDataInitialize(T);
            // The copy must report success; the forecast then fills plans B to F, whose demand the
            // second loop checks is positive for the first 24 hours.
            Assert.True(CopyHistory.CopyHistoryToPlan());
            FutureDataInitializer.FutureDataInitialize_ALL();

            foreach (var name in new[] { "Plan_A", "Plan_B", "Plan_F" })
            {
                var plan = DataCube.Future.GetPlan(name);
                var pool = Chain(plan[5]).WaterPools.GaoErji0;
                // After the copy each pool carries its plan's name and index, the station's Group
                // is that plan slice's group, and OriginalCombo records History[0]'s combo.
                Assert.Equal(name, pool.SliceName);
                Assert.Equal(5, pool.SliceIndex);
                Assert.Same(plan[5].Group, Gaoerji(plan[5]).Group);
                Assert.True(pool.LiquidLevel > 0);
                Assert.Equal(Gaoerji(DataCube.History[0]).Combo, Gaoerji(plan[5]).OriginalCombo);
            }
            foreach (var plan in new[] { DataCube.Future.Plan_B, DataCube.Future.Plan_C, DataCube.Future.Plan_D, DataCube.Future.Plan_E, DataCube.Future.Plan_F })
                Assert.All(Enumerable.Range(0, 24), i => Assert.True(Gaoerji(plan[i]).ZoneWaterUsage > 0));

            // A Plan B walk from hour 4 takes hour 3 as the hour before: a switch 1大 → 1大1小
            // gets the view's correction on hour 3's end pressure.
            var (hour3, hour4) = ((StationLevel_3_QinJiaGang)Chain(DataCube.Future.Plan_B[3]).ThirdLevel.Stations[1],
                (StationLevel_3_QinJiaGang)Chain(DataCube.Future.Plan_B[4]).ThirdLevel.Stations[1]);
            // Stopping unit 1 leaves hour 3 on 1大 while hour 4 still runs 1大1小, so hour 4's update
            // applies the view's 1大 → 1大1小 correction of 0.01 to 0.25, giving 0.26.
            hour3.UnitList[1].IsRunning = false;
            hour3.EndPressure = 0.25;
            hour4.UpdateStationData();
            Assert.Equal(0.26, hour4.EndPressure, 6);
        }

        [Fact]
        public void ViewsGroupTheWarehouseRowsByCombo()
        {
            TestDatabase.Ensure();
            DataCube_Initializer.FullDataInitialize(T);
            // The 3大 hours are counted over 193 history hours centred on T, plus 40 days of last
            // year's hours starting 20 days before T a year back, and the view's sample count must
            // match.
            var hours = Enumerable.Range(-96, 193).Select(h => T.AddHours(h))
                .Concat(Enumerable.Range(-20 * 24, 40 * 24).Select(h => T.AddYears(-1).AddHours(h)))
                .Where(t => TestDatabase.Combo(t) == "3大").ToList();
            var row = DataCube.Views.v_高二级R_偏差分析.Single(v => v.工况 == "3大");
            Assert.Equal(hours.Count, row.样本数);
            // 典型R is the mean of the flow divided by the truncated flow / 1.2: a flow of 6001
            // gives 6001 / 5000 = 1.2002, to four decimals.
            Assert.Equal(hours.Average(t => TestDatabase.GaoerjiFlow(t) / (int)(TestDatabase.GaoerjiFlow(t) / 1.2)), (double)row.典型R, 4);

            // 覃家岗 starts its second unit at 08:00 and stops it at 00:00.
            var start = DataCube.Views.v_lanmelio_换车末端压力修正.Single(v => v.上一工况 == "1大" && v.当前工况 == "1大1小");
            // The switch into 1大1小 falls in interval 3 with +0.01, the correction the plan-copy
            // test expects on its hour-4 walk.
            Assert.Equal(3, start.区间编号);
            Assert.Equal(0.01, start.修正Δ, 6);
            var stop = DataCube.Views.v_lanmelio_换车末端压力修正.Single(v => v.上一工况 == "1大1小" && v.当前工况 == "1大");
            Assert.Equal(4, stop.区间编号);
            Assert.Equal(-0.11, stop.修正Δ, 6);
        }
    }
}

/*
 * Tests the in-memory cube of hourly slices: that each history and plan slice gets its own device
 * tree wired back to it, that a combo set on a plan slice switches units and carries to later
 * hours, and that the Plan_F scheduling and the Plan B and Plan C walks derive flows, levels and
 * end pressures from the hour before. The static helpers here reach into a slice's first chain and
 * its two main stations, and the other test classes reuse them through using static. Every test
 * first rebuilds the shared static DataCube, so none relies on what another test left behind.
 */
using MelleTra.DataResolver;
using MelleTra.FutureData;
using MelleTra.Models;

namespace MelleTra.Tests
{
    public class DataCubeTests
    {
        /// <summary>
        /// Shared base time; FreshCube stamps plan slice i at this time plus i hours.
        /// </summary>
        public static readonly DateTime BaseTime = new(2026, 3, 10, 8, 0, 0);

        /// <summary>
        /// Always the first company, first water factory and first chain; the casts in the two
        /// helpers below throw if another station type sits at those positions.
        /// </summary>
        public static PumpStationChain Chain(BaseTimeSlice slice) => slice.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0];
        public static Station_Gaoerji Gaoerji(BaseTimeSlice slice) => (Station_Gaoerji)Chain(slice).SecondLevel.Stations[0];
        public static Station_Shenjing Shenjing(BaseTimeSlice slice) => (Station_Shenjing)Chain(slice).FirstLevel.Stations[0];

        /// <summary>A fresh cube whose plan slices carry their clock hours, as the copy from history leaves them.</summary>
        public static void FreshCube()
        {
            DataCube.Reinitialize(BaseTime, 144, 120);
            // Stamping real clock hours matters wherever a value depends on the hour: with the
            // base at hour 8, plan[2] reads hour 10 in the Plan B test.
            foreach (var plan in DataCube.Future.Plans.Values)
                for (int i = 0; i < plan.SliceCount; i++) plan[i].DataTime = BaseTime.AddHours(i);
        }

        [Fact]
        public void EverySliceHasItsOwnStampedTree()
        {
            DataCube.Reinitialize(BaseTime, 144, 120);
            // Slices at offsets -71 and 72 of the 144 history hours and one plan slice are each
            // checked for the full station layout, eight pools, an enabled PLC that resolves back
            // to this very slice, the pool's slice name, and motors and stations linked to this
            // slice's group and chain.
            foreach (var (slice, name) in new[] { (DataCube.History[-71], "History"), (DataCube.History[72], "History"), (DataCube.Future.Plan_F[5], "Plan_F") })
            {
                var chain = Chain(slice);
                Assert.IsType<Station_Shenjing>(chain.FirstLevel.Stations[0]);
                Assert.IsType<Station_Gaoerji>(chain.SecondLevel.Stations[0]);
                Assert.IsType<StationLevel_2_Hanlevel2>(chain.SecondLevel.Stations[1]);
                Assert.IsType<StationLevel_3_HuangJuewan>(chain.ThirdLevel.Stations[0]);
                Assert.IsType<StationLevel_3_QinJiaGang>(chain.ThirdLevel.Stations[1]);
                Assert.IsType<StationLevel_3_LiShuWan>(chain.ThirdLevel.Stations[2]);
                Assert.Equal(8, chain.WaterPools.GetAllPools().Count());
                var plc = (Station_Shenjing_PLC_1)chain.FirstLevel.Stations[0].PLC_01;
                Assert.True(plc.IsEnabled);
                Assert.Same(slice, plc.GetCurrentSlice(plc.SliceIndex));
                Assert.Equal(name, chain.WaterPools.GaoErji0.SliceName);
                Assert.Same(slice.Group, chain.SecondLevel.Stations[0].UnitList[5].Motor.Group);
                Assert.Same(chain, Shenjing(slice).Chain);
            }
            // Neighbouring plan slices must not share a group object, or an edit on one hour would
            // show on the next.
            Assert.NotSame(DataCube.Future.Plan_F[5].Group, DataCube.Future.Plan_F[6].Group);
        }

        [Fact]
        public void PlanFSchedulingChangesUnitsFlowsAndPoolLevel()
        {
            FreshCube();
            var plan = DataCube.Future.Plan_F;
            for (int i = 0; i < plan.SliceCount; i++)
                Gaoerji(plan[i]).ZoneWaterUsage = 5000 + 3000 * Math.Sin(i / 4.0);

            // 高二级's plan scheduling runs before both 深井 PLCs pass over every slice; the assertions
            // below read the combos, flows and levels these three calls leave.
            Station_Gaoerji.UpdateStationData_Plan_Auto();
            Station_Shenjing_PLC_1.RunAcrossAllSlices();
            Station_Shenjing_PLC_2.RunAcrossAllSlices();

            var hours = Enumerable.Range(0, 24).Select(i => plan[i]).ToList();
            Assert.True(hours.Select(s => Gaoerji(s).Combo).Distinct().Count() > 2);
            Assert.True(hours.Select(s => Shenjing(s).Combo).Distinct().Count() > 1);
            // Each running 深井 unit must add exactly 3500 to the outlet flow, so two running units
            // give 7000.
            Assert.All(hours, s => Assert.Equal(Shenjing(s).UnitList.Count(u => u.IsRunning) * 3500, Shenjing(s).OutletFlowRate));
            var levels = hours.Select(s => Chain(s).WaterPools.GaoErji0.LiquidLevel).ToList();
            Assert.True(levels.Distinct().Count() > 10);
            // Each hour's level follows from the hour before: in minus out over the pool area.
            var (before, after) = (Chain(plan[3]), Chain(plan[4]));
            // The 24-hour status text of hour 0 holds one 高二级 line per hour.
            Assert.Equal(24, Chain(plan[0]).Future24HoursStatus.Split('\n').Count(line => line.Contains("| 高二级 ")));
            // Worked case: if 深井 sends 7000 in hour 3 and 高二级 draws 6000, the hour-4 level must be
            // the hour-3 level plus 1000 / 5000 = 0.2, to six decimals.
            Assert.Equal(before.WaterPools.GaoErji0.LiquidLevel + (Shenjing(plan[3]).OutletFlowRate - Gaoerji(plan[3]).OutletFlowRate) / 5000, after.WaterPools.GaoErji0.LiquidLevel, 6);
        }

        [Fact]
        public void SettingAComboSwitchesUnitsReadsBackAndCarriesToLaterHours()
        {
            FreshCube();
            var plan = DataCube.Future.Plan_F;
            // Setting 3大1小 on hour 3 must start units 0 to 3, leave 4 and 5 stopped, read back as
            // the same text and hold on hour 4 as well.
            Gaoerji(plan[3]).Combo = "3大1小";
            Assert.Equal("3大1小", Gaoerji(plan[3]).Combo);
            Assert.Equal(new[] { true, true, true, true, false, false }, Gaoerji(plan[3]).UnitList.Select(u => u.IsRunning));
            Assert.Equal("3大1小", Gaoerji(plan[4]).Combo);

            Shenjing(plan[3]).Combo = "2台";
            Assert.Equal("2台", Shenjing(plan[3]).Combo);
            // 2台 set on hour 3 carries to hour 4, where two running units give 2 × 3500 = 7000.
            Assert.Equal(7000, Shenjing(plan[4]).OutletFlowRate);

            var qin = (StationLevel_3_QinJiaGang)Chain(plan[6]).ThirdLevel.Stations[1];
            qin.Combo = "1大1小";
            Assert.Equal("1大1小", qin.Combo);
            // For 覃家岗, 1大1小 leaves the fourth unit stopped.
            Assert.False(qin.UnitList[3].IsRunning);
        }

        [Fact]
        public void PlanBWalkStartsFromStopAtTheSliceHourAndHoldsAHeldCombo()
        {
            FreshCube();
            var plan = DataCube.Future.Plan_B;
            // Hour 3 already holds 2大 before hour 2 changes, so the check on hour 3 shows that a
            // held combo keeps the start pressure.
            Gaoerji(plan[3]).Combo = "2大";
            // An OriginalCombo of 0 makes the start slice switch from stop, so its end pressure
            // comes from the initial-pressure lookup for 2大 at the slice's clock hour, 10 here.
            Gaoerji(plan[2]).OriginalCombo = "0";
            Gaoerji(plan[2]).Combo = "2大";

            double start = Gaoerji(plan[2]).EndPressure;
            Assert.Equal(CalculateFutureData_Gaoerji_EndPressure.Get高二级初始末端压力("2大", plan[2].DataTime.Hour), start);
            Assert.Equal(start, Gaoerji(plan[3]).EndPressure);

            // A second change on the start slice switches from the hour before it, not from its own first change.
            (Gaoerji(plan[2]).OriginalCombo, Gaoerji(plan[2]).OriginalEndPressure) = ("2大", 0.015);
            // Hour 2 now reads as already running 2大 at 0.015; after its update, the switches on
            // hour 3 must give 0.03 for 3大 and 0.01 for 2大1小, each taken from hour 2 and not from
            // hour 3's earlier change.
            Gaoerji(plan[2]).UpdateStationData();
            Gaoerji(plan[3]).Combo = "3大";
            Assert.Equal(0.03, Gaoerji(plan[3]).EndPressure);
            Gaoerji(plan[3]).Combo = "2大1小";
            Assert.Equal(0.01, Gaoerji(plan[3]).EndPressure);
        }

        [Fact]
        public void PlanCSwitchesQinJiaGangFromTheHourBeforeAndHoldsAHeldCombo()
        {
            FreshCube();
            var plan = DataCube.Future.Plan_C;
            StationLevel_3_QinJiaGang Qin(int i) => (StationLevel_3_QinJiaGang)Chain(plan[i]).ThirdLevel.Stations[1];
            // Hours 0 to 7 all run only units 0 and 1, as 1大1小 at 0.20 with an end flow of 300, so
            // every walk has a known hour before.
            for (int i = 0; i < 8; i++)
            {
                var qin = Qin(i);
                for (int unit = 0; unit < 4; unit++) qin.UnitList[unit].IsRunning = unit < 2;
                (qin.OriginalCombo, qin.OriginalEndPressure, qin.EndFlowRate) = ("1大1小", 0.20, 300);
            }
            Qin(3).UpdateStationData();
            // Two changes on hour 4: the second one, 1小, is measured from hour 3's 1大1小, not from
            // the 1大 just set.
            Qin(4).Combo = "1大";
            Qin(4).Combo = "1小";
            // 1大1小 → 1小 from 0.20 gives 0.19; the later hours now hold 1小 at that pressure.
            Assert.Equal(0.19, Qin(4).EndPressure);
            // Hour 5 does not change its combo, so its update keeps hour 4's 0.19 and applies no
            // correction.
            Qin(5).UpdateStationData();
            Assert.Equal(0.19, Qin(5).EndPressure);
        }

        [Fact]
        public void SchedulingAndSliceEditsRefuseWhatTheyCannotHold()
        {
            // The third argument shortens the plans to 48 hours, so a history slice at offset 60
            // has no plan hour to schedule into and both PLCs must report failure.
            DataCube.Reinitialize(BaseTime, 144, 48);
            // History[60] lies past Plan_F's 48 hours: nothing to schedule.
            var (plc1, plc2) = ((Station_Shenjing_PLC_1)Shenjing(DataCube.History[60]).PLC_01, (Station_Shenjing_PLC_2)Shenjing(DataCube.History[60]).PLC_02);
            plc1.执行分时电价智能排班();
            plc2.执行分时电价智能排班();
            Assert.False(plc1.IsScheduleSuccessful || plc2.IsScheduleSuccessful);

            var plan = DataCube.Future.Plan_A;
            // Moving slice 2's end to slice 3's end would leave slice 3 no span; the call must
            // refuse with a message and leave slice 3 starting before it ends.
            Assert.False(plan.TryUpdateSliceEndTime(2, plan.GetBaseSlice(3).EndTime, out var error));
            Assert.NotEmpty(error);
            Assert.True(plan.GetBaseSlice(3).SetTime < plan.GetBaseSlice(3).EndTime);
        }

        [Fact]
        public void HistoryNamesCoverTheOffsetsHistoryHolds()
        {
            DataCube.Reinitialize(BaseTime, 144, 120);
            // TimeResolver must parse negative offsets too and return the very slice object held
            // in History.
            Assert.Same(DataCube.History[-71], TimeResolver.GetSlice("History[-71]"));
            Assert.Same(DataCube.History[72], TimeResolver.GetSlice("History[72]"));
        }
    }
}

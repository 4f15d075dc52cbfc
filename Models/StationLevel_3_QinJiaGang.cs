/*
 * Models one third-level pump station in a sliced forecast: the combo string comes from which
 * units run, simulated power from fixed per-unit figures, and R from outlet flow over zone usage.
 * UpdateStationData picks the first of Plan_B, Plan_C, Plan_D containing this station and walks
 * that plan's slices from its index to the end. It writes outlet flow, outlet pressure and
 * sometimes end pressure onto each slice's station by matching combo and end pressure against
 * DataCube.Views history tables. Each walk stores a per-slice label that PredictionSource reads
 * back; static flags block re-entry per plan, and Plan C's static maps outlive a run.
 */
using MelleTra.FutureData;
using MelleTra.Models.View;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MelleTra.Models
{
    public class StationLevel_3_QinJiaGang : PumpStation
    {
        // R = 出水量 / 用户用水量
        [System.ComponentModel.DisplayName("R 供水强度")]
        [System.ComponentModel.Description("供需比 R = 出水量 / 用户用水量。覃站以1.0为平衡中心")]
        public override double R
        {
            // Example: OutletFlowRate 600 and ZoneWaterUsage 500 give R = 1.2. Any usage of zero
            // or below returns 1.0 before the division, so the getter never divides by zero.
            get
            {
                if (ZoneWaterUsage <= 0) return 1.0; // 无用水量时默认平衡
                return OutletFlowRate / ZoneWaterUsage;
            }
        }

        /// <summary>
        /// One label per plan, written by that plan's walk through the SetPredictionSourceForPlan
        /// methods or by the setter below. Each stays null until written, and a null label makes
        /// PredictionSource fall through to the next check.
        /// </summary>
        private string _predictionSourceForPlanB = null;
        private string _predictionSourceForPlanC = null;
        private string _predictionSourceForPlanD = null;

        // 【计算数据来源】
        [System.ComponentModel.DisplayName("C 计算数据来源")]
        public string PredictionSource
        {
            // Checks plans in the order D, C, B, and returns a plan's label only if this station
            // is found in that plan and the label is non-null. Otherwise the text depends on
            // Combo: "0" reports a stop, a row in the end-pressure pump view with the same combo
            // and at least 10 samples reports a history match, and anything else reports an
            // estimate.
            get
            {
                //方案D优先
                if (TryFindInPlan(DataCube.Future.Plan_D) && _predictionSourceForPlanD != null)
                    return _predictionSourceForPlanD;


                //方案C次优                
                if (TryFindInPlan(DataCube.Future.Plan_C) && _predictionSourceForPlanC != null)
                    return _predictionSourceForPlanC;


                //方案B最差
                if (TryFindInPlan(DataCube.Future.Plan_B) && _predictionSourceForPlanB != null)
                    return _predictionSourceForPlanB;


                if (Combo == "0")
                    return "0工况(停机)";


                if (DataCube.Views.v_lanmelio_泵特性_末端压力.Any(x => x.运行工况 == this.Combo && x.样本数 >= 10))
                    return "历史数据匹配";


                return "估算值";
            }
            // Stores the value as the label of the first plan, in the order D, C, B, that contains
            // this station. If no plan contains it, the value is dropped and the getter falls back
            // to the Combo-based text.
            set
            {
                if (TryFindInPlan(DataCube.Future.Plan_D))
                    _predictionSourceForPlanD = value;
                else if (TryFindInPlan(DataCube.Future.Plan_C))
                    _predictionSourceForPlanC = value;
                else if (TryFindInPlan(DataCube.Future.Plan_B))
                    _predictionSourceForPlanB = value;
            }
        }

        // 【运行工况】
        public override string Combo
        {
            // Counts running units with UnitId 1 as big and running units with UnitId 2 or 3 as
            // small; other ids, such as 4, never affect the string. Example: units 1 and 3 running
            // give "1大1小", units 2 and 3 give "2小", unit 1 alone gives "1大", and nothing running
            // gives "0". The lookups in the Plan B, C and D code compare against these exact
            // strings.
            get
            {
                int 大鱼 = UnitList.Count(u => u.IsRunning && u.UnitId == 1);
                int 小鱼 = UnitList.Count(u => u.IsRunning && (u.UnitId == 2 || u.UnitId == 3));

                if (大鱼 == 0 && 小鱼 == 0) return "0";//0还是睡吧
                if (小鱼 == 0) return $"{大鱼}大";//则仅运行大鱼
                if (大鱼 == 0) return $"{小鱼}小";//则仅运行小鱼
                return $"{大鱼}大{小鱼}小";//如题
            }
            // The getter recomputes from UnitList, so setting a combo first switches the units to it.
            set
            {
                SetComboSwitchingUnits(value, u => u.UnitId == 1, u => u.UnitId == 2 || u.UnitId == 3);
            }
        }
        /// <summary>
        /// Uses the same counting and string rules as the Combo getter but writes the result into
        /// base.Combo. The override's getter rebuilds the string from UnitList every time and never
        /// reads the base value, so this is how the stored base value is brought in line with the
        /// units.
        /// </summary>
        public void RefreshComboFromUnitList()
        {
            int 大鱼 = UnitList.Count(u => u.IsRunning && u.UnitId == 1);
            int 小鱼 = UnitList.Count(u => u.IsRunning && (u.UnitId == 2 || u.UnitId == 3));

            if (大鱼 == 0 && 小鱼 == 0) base.Combo = "0";
            else if (小鱼 == 0) base.Combo = $"{大鱼}大";
            else if (大鱼 == 0) base.Combo = $"{小鱼}小";
            else base.Combo = $"{大鱼}大{小鱼}小";
        }

        [System.ComponentModel.DisplayName("模拟用电量")]
        public override double SimulatedPowerUsage
        {
            // Adds a fixed figure for each running unit: 315 for UnitId 1, 200 each for UnitId 2
            // and 3, and nothing for UnitId 4 or any unlisted id. Example: units 1 and 2 running
            // give 515, and all units stopped give 0.
            get
            {
                double 能耗 = 0;
                foreach (PumpUnit pumpUnit in UnitList)
                {
                    if (!pumpUnit.IsRunning)
                        continue;
                    switch (pumpUnit.UnitId)
                    {
                        case 1:
                            能耗 += 315;
                            break;
                        case 2:
                        case 3:
                            能耗 += 200;
                            break;
                        case 4:
                            能耗 += 0;
                            break;
                    }
                }
                return 能耗;
            }
        }

        // 【更新站点数据】
        public override void UpdateStationData()
        {
            // Runs only one plan per call, tried in the order B, C, D, which is the reverse of the
            // order PredictionSource reads labels in. A station found in none of the plans is left
            // unchanged. The chosen walk updates every later slice of that plan, not just this
            // instance.
            if (TryFindInPlan(DataCube.Future.Plan_B))
            {
                UpdateStationData_Plan_B();
            }
            else if (TryFindInPlan(DataCube.Future.Plan_C))
            {
                UpdateStationData_Plan_C();
            }
            else if (TryFindInPlan(DataCube.Future.Plan_D))
            {
                UpdateStationData_Plan_D();
            }
        }

        /// <summary>
        /// The fixed path matches the navigation used by the Plan B seeding step and the Plan C
        /// walk to reach this station in a slice: Stations[1] of the third level of the first
        /// chain.
        /// </summary>
        [System.ComponentModel.DisplayName("设备地址")]
        public override string DeviceAddress => "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1]";

        /// <summary>
        /// Static, so it is shared by every instance. While a Plan B walk is running, any call to
        /// UpdateStationData_Plan_B on any station returns at once, and the running walk alone
        /// writes the slices.
        /// </summary>
        private static bool _isCalculatingPlanB = false;//仅方案B中避免递归

        // 记录方案B的计算数据来源
        public void SetPredictionSourceForPlanB(string source) =>
            _predictionSourceForPlanB = source;

        /// <summary>
        /// Walks Plan_B from this station's slice to the last slice, keeping the previous slice's
        /// combo and end pressure. On a combo switch it corrects end pressure from the switch
        /// correction view, then picks the pump-history row that best fits that end pressure and
        /// writes outlet flow, outlet pressure and a label. A negative start index means this
        /// station is not in Plan_B; the early return also happens while another walk holds the
        /// flag.
        /// </summary>
        private void UpdateStationData_Plan_B()
        {
            int startIndex = GetStationIndexInPlan(DataCube.Future.Plan_B);
            if (startIndex < 0 || _isCalculatingPlanB) return;

            _isCalculatingPlanB = true;
            try
            {
                // The flag is already set here, so this return still passes through the finally
                // block that clears it.
                int total = DataCube.Future.Plan_B?.SliceCount ?? 0;
                if (total == 0) return;

                string _上一工况 = null;
                double 上一末端压力 = 0.0;


                // The previous combo and end pressure are seeded from the slice before the start
                // (History[0] before Plan_B[0]), so the first slice walked can count as a switch. If
                // that station is missing, the previous combo stays null and no correction applies.
                BaseTimeSlice previousSlice = startIndex > 0 ? DataCube.Future.Plan_B[startIndex - 1] : DataCube.History[0];
                // Reaches the previous slice's station by fixed indexes and an as-cast. Any null
                // link, or a station of another type, leaves previousStation null.
                StationLevel_3_QinJiaGang previousStation = previousSlice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;
                if (previousStation != null)
                {
                    _上一工况 = previousStation.Combo;
                    上一末端压力 = previousStation.EndPressure;
                }


                for (int i = startIndex; i < total; i++)
                {
                    // Unlike the seeding step, this helper takes the first station of this type in
                    // the slice's third level rather than Stations[1]. A slice without one is
                    // skipped and leaves the carried combo and pressure as they were.
                    StationLevel_3_QinJiaGang station = 获取切片中的覃站_B(i);
                    if (station == null)
                        continue;

                    string _当前工况 = station.Combo;
                    // An empty combo becomes the previous combo, so the next slice cannot count as
                    // a switch, because the switch test needs a non-empty previous combo. The
                    // carried end pressure is not changed.
                    if (string.IsNullOrEmpty(_当前工况))
                    {
                        _上一工况 = _当前工况;
                        continue;
                    }

                    // A stopped slice zeroes outlet pressure and flow but leaves end pressure
                    // alone. Recording "0" as the previous combo means the next running slice is
                    // not treated as a switch, and the carried end pressure still holds the value
                    // from before the stop.
                    if (_当前工况 == "0")
                    {
                        station.OutletPressure = 0;
                        station.OutletFlowRate = 0;
                        station.SetPredictionSourceForPlanB("0工况(停机)");
                        _上一工况 = _当前工况;
                        continue;
                    }

                    // Starts as the slice's own end pressure and is replaced only when a switch
                    // finds a usable correction row.
                    double modifiedEndPressure = station.EndPressure;

                    // 1_换车修正
                    bool 是换车 = !string.IsNullOrEmpty(_上一工况) && _上一工况 != "0" && _上一工况 != _当前工况;
                    // A switch needs a known, non-stop previous combo that differs from the
                    // current one. Example: "1大" to "1大1小" is a switch, while "0" to "1大" and "1大"
                    // to "1大" are not.
                    if (是换车)
                    {
                        // 压力分级修正
                        int 区间编号;
                        // Bands of the previous end pressure: below 0.15 is 0, [0.15, 0.2) is 1,
                        // [0.2, 0.25) is 2, [0.25, 0.3) is 3, and 0.3 or above is 4. Example: 0.22
                        // falls in band 2.
                        if (上一末端压力 < 0.15) 区间编号 = 0;
                        else if (上一末端压力 < 0.2) 区间编号 = 1;
                        else if (上一末端压力 < 0.25) 区间编号 = 2;
                        else if (上一末端压力 < 0.3) 区间编号 = 3;
                        else 区间编号 = 4;

                        // The first row matching previous combo, current combo and band wins. A
                        // null view yields a null record, and end pressure then stays unchanged.
                        var correctionRecord = DataCube.Views.v_lanmelio_换车末端压力修正
                            ?.FirstOrDefault(x => x.上一工况 == _上一工况 && x.当前工况 == _当前工况 && x.区间编号 == 区间编号);

                        // Rows whose 数据来源 is "缺失" are treated the same as no row.
                        if (correctionRecord != null && correctionRecord.数据来源 != "缺失")
                        {
                            double delta = correctionRecord.修正Δ;
                            double corrected = 上一末端压力 + delta;
                            // The corrected value is built from the previous slice's end pressure,
                            // not this slice's, and is clamped to [0.1, 0.35]. Example: previous
                            // 0.30 with delta 0.08 gives 0.38, clamped to 0.35. Previous 0.18 with
                            // delta -0.1 gives 0.08, raised to 0.1.
                            corrected = Math.Max(0.1, Math.Min(0.35, corrected));
                            modifiedEndPressure = corrected;
                            station.EndPressure = modifiedEndPressure;
                            // 强制使用已校验的新压力，不受排序和兜底影响
                        }

                    }

                    // A usage of zero or below is replaced by 1.0 so the R ratio below never
                    // divides by zero; in that case rOut equals the matched flow.
                    double 用户用水量 = station.ZoneWaterUsage > 0 ? station.ZoneWaterUsage : 1.0;
                    // 2_一次匹配（基于换车后压力）
                    var match = MatchFlowAndPressure_B(modifiedEndPressure, _当前工况);
                    // The match runs on the corrected end pressure when a switch applied,
                    // otherwise on the slice's own end pressure.
                    bool found = match.found;
                    double 匹配流量 = match.流量;
                    double 匹配压力 = match.压力;
                    double 匹配S = match.S;

                    // 3_验效应用最终结果
                    string 数据来源;
                    if (found)
                    {

                        // The matched flow is a 平均流量 value taken from this same view, so the exact
                        // equality below normally finds the row it came from. With no row, 实际R
                        // falls back to 1.0 and the sample count to 0.
                        var 历史记录 = DataCube.Views.v_lanmelio_泵特性?.Where(x => x.运行工况 == _当前工况).ToList();
                        var 当前记录 = 历史记录?.FirstOrDefault(x => x.平均流量 == 匹配流量);
                        double 实际R = 当前记录?.典型R ?? 1.0;
                        int 样本数 = 当前记录?.样本数 ?? 0;

                        double rOut = 匹配流量 / 用户用水量;
                        // Relative deviation of the output ratio from the typical ratio, printed
                        // as a percent with one decimal. Example: matched flow 600, usage 500 and
                        // 典型R 1.0 give rOut 1.2 and a deviation of 0.2, shown as 20.0%.
                        double 偏差比 = (rOut - 实际R) / 实际R;
                        数据来源 = $"一次匹配 数据源R偏差:{偏差比:P1}, 样本数:{样本数}";

                        if (是换车)
                            数据来源 = "[换车]" + 数据来源;
                    }
                    else
                    {
                        数据来源 = "无匹配数据";
                    }

                    // 末端压力不再此处写入，已在换车修正处预设
                    station.SetPredictionSourceForPlanB(数据来源);
                    // Outputs are written only on a match, with flow rounded to a whole number and
                    // pressure to three decimals. Without a match the slice keeps its earlier
                    // outlet values but still gets the no-match label.
                    if (found)
                    {
                        station.OutletFlowRate = Math.Round(匹配流量, 0);
                        station.OutletPressure = Math.Round(匹配压力, 3);
                    }

                    // Carries this slice forward. The pressure carried is the slice's end pressure
                    // after any switch correction, so corrections chain from slice to slice.
                    _上一工况 = _当前工况;
                    上一末端压力 = station.EndPressure;
                }
            }
            finally
            {
                // Cleared in finally so an exception or an early return cannot leave Plan B
                // blocked for later calls.
                _isCalculatingPlanB = false;
            }
        }

        // 工具方法1_基于末端压力与工况匹配历史
        private static (bool found, double 流量, double 压力, double S) MatchFlowAndPressure_B(double 末端压力, string combo)
        {
            // Chooses, among pump-feature rows for the combo, the row whose mean outlet pressure
            // is closest to end pressure plus S times flow squared. S comes from the resistance
            // row whose flow band [起始, 结束) contains that row's flow. Example: end pressure 0.2, S
            // 2e-7 and flow 500 predict 0.2 + 2e-7 × 250000 = 0.25, so a row with outlet pressure
            // 0.26 differs by 0.01. Stop and empty combos, and missing tables, report no match.
            if (combo == "0" || string.IsNullOrEmpty(combo))
                return (false, 0, 0, 0);

            var featureRecords = DataCube.Views.v_lanmelio_泵特性?.Where(x => x.运行工况 == combo)?.ToList();
            if (featureRecords == null || !featureRecords.Any())
                return (false, 0, 0, 0);

            var sLookup = DataCube.Views.v_lanmelio_等效阻力?.Where(x => x.工况 == combo)?.ToList();
            if (sLookup == null || !sLookup.Any())
                return (false, 0, 0, 0);  // 没 S 值就絕不推算

            double minDiff = double.MaxValue;
            double bestFlow = 0, bestPressure = 0, bestS = 0;

            foreach (var record in featureRecords)
            {
                double flow = record.平均流量;
                double pumpPressure = record.平均出水压力;

                var sMatch = sLookup.FirstOrDefault(x => flow >= x.流量区间起始 && flow < x.流量区间结束);
                if (sMatch == null)
                    continue;  // 此流量段無參數，跳過

                double s = sMatch.平均S;
                double predictedEnd = 末端压力 + s * Math.Pow(flow, 2);
                double diff = Math.Abs(pumpPressure - predictedEnd);

                // Strict less-than keeps the earlier row on a tie, so list order decides between
                // equal fits.
                if (diff < minDiff)
                {
                    minDiff = diff;
                    bestFlow = flow;
                    bestPressure = pumpPressure;
                    bestS = s;
                }
            }

            // A best flow of 0 means either that no row had a resistance band or that the winning
            // row's flow was 0; both report no match.
            if (bestFlow == 0)
                return (false, 0, 0, 0);

            return (true, bestFlow, bestPressure, bestS);
        }

        // 取得指定切片索引中的覃家岗站（不猜测，只从索引拿）
        private StationLevel_3_QinJiaGang 获取切片中的覃站_B(int sliceIndex)
        {
            // 从 Future.Plan_B 取，因为取值的 sliceIndex 来自 Plan_B.SliceCount
            var slice = DataCube.Future.Plan_B[sliceIndex];
            // Returns the first station of this type in that slice's third level, or null if any
            // link on the way is null.
            return (slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]
                ?.ThirdLevel?.Stations?.OfType<StationLevel_3_QinJiaGang>()?.FirstOrDefault());
        }



        // 记录方案C的计算数据来源，供UI显示
        public void SetPredictionSourceForPlanC(string source) => _predictionSourceForPlanC = source;

        /// <summary>
        /// These maps are static, keyed by slice index and never cleared here, so they outlive a
        /// single run. At the start slice, the value an earlier run stored for the slice before it
        /// is used instead of OriginalCombo and OriginalEndPressure.
        /// </summary>
        private static readonly Dictionary<int, string> _sliceLastComboMap = new Dictionary<int, string>();//指定切片当前工况在方案C中发生替换，记录于此，供下一切片匹配历史工况

        /// <summary>
        /// Written together with the combo map at every slice that is not skipped, so the two maps
        /// hold a pair for each such index.
        /// </summary>
        private static readonly Dictionary<int, double> _sliceLastPressureMap = new Dictionary<int, double>();//指定切片当前工况在方案C中发生替换，末端压力记录于此，供下一切片匹配历史工况

        /// <summary>
        /// Static like the Plan B flag, so any Plan C walk started during a running one returns at
        /// once.
        /// </summary>
        private static bool _isCalculatingPlanC = false;//仅方案C中避免递归

        /// <summary>
        /// Walks Plan_C from this station's slice to the end. Each slice's end pressure is reset to
        /// its original value when the combo equals OriginalCombo. Otherwise it is moved through
        /// the switch table CalculateEndPressure_1 from the previous combo and pressure. Outlet
        /// flow and pressure then come from the nearest end-pressure row in the 10-minute pump
        /// view. Only slices whose end flow maps to a 歌一级 count of 1 are computed; the others are
        /// labelled and skipped.
        /// </summary>
        private void UpdateStationData_Plan_C()
        {
            int startIndex = GetStationIndexInPlan(DataCube.Future.Plan_C);
            if (startIndex < 0) return;

            if (_isCalculatingPlanC)
            { return; }

            _isCalculatingPlanC = true;

            try
            {
                // Returns inside try, so the finally still clears the flag.
                int total = DataCube.Future.Plan_C?.SliceCount ?? 0;
                if (total == 0) return;

                // These carried values are read for every slice after the start slice. If the
                // start slice is skipped, the next slice sees null and 0.
                string _上一工况 = null;//初始化
                double _上一末端压力 = 0.0;

                for (int i = startIndex; i < total; i++)
                {
                    BaseTimeSlice slice = DataCube.Future.Plan_C[i];
                    PumpStationChain pumpStationChain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    // Reaches the station by the fixed index Stations[1]. A missing slice or link,
                    // or a station of another type, skips the slice without updating the carried
                    // values or the maps.
                    StationLevel_3_QinJiaGang station = pumpStationChain?.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;

                    if (station == null)
                    { continue; }


                    string 当前工况 = station.Combo;//从CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1]取Combo

                    // A stopped or empty combo forces end pressure and flow to 0 and outlet
                    // pressure to 0.01, and records "0" with pressure 0 both in the carried values
                    // and in the maps. The next running slice whose combo differs from its
                    // OriginalCombo then goes through the stop-to-start branch of
                    // CalculateEndPressure_1.
                    if (string.IsNullOrEmpty(当前工况) || 当前工况 == "0")
                    {
                        station.EndPressure = 0;
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0.01;
                        station.SetPredictionSourceForPlanC("0工况(停机)");
                        _上一工况 = "0";
                        _上一末端压力 = 0;
                        _sliceLastComboMap[i] = "0";
                        _sliceLastPressureMap[i] = 0;
                        continue;
                    }

                    string useLastCombo;
                    double useLastPressure;
                    // At the start slice, values a previous run stored for index i - 1 take
                    // priority over OriginalCombo and OriginalEndPressure. Keys are only ever
                    // written for indexes 0 and up, so a start index of 0 always falls back to the
                    // original values.
                    if (i == startIndex)
                    {
                        useLastCombo = _sliceLastComboMap.ContainsKey(i - 1) ? _sliceLastComboMap[i - 1] : station.OriginalCombo;
                        useLastPressure = _sliceLastPressureMap.ContainsKey(i - 1) ? _sliceLastPressureMap[i - 1] : station.OriginalEndPressure;
                    }
                    else
                    {
                        useLastCombo = _上一工况;
                        useLastPressure = _上一末端压力;
                    }

                    // Only a result of 1 lets the slice be computed; 0, 2 and -1 lead to a
                    // labelled skip.
                    int 歌一级运行台数 = this.GetGeleishanRunningUnits(station.EndFlowRate);

                    // When the combo is unchanged from the original, no table is used, and with
                    // one unit the end pressure goes back to OriginalEndPressure. Both skip
                    // branches use continue, which also skips writing outlet values, the carried
                    // combo and pressure, and the maps. The next slice therefore still sees the
                    // last computed slice.
                    if (当前工况 == station.OriginalCombo) // 工况未变，不查转折表
                    {
                        if (歌一级运行台数 == 1)
                        {
                            station.EndPressure = station.OriginalEndPressure;
                            station.SetPredictionSourceForPlanC($"原始工况: {当前工况} 末端={station.EndPressure:F2}");
                        }
                        else
                        {
                            station.SetPredictionSourceForPlanC($"原始工况: {当前工况} 歌一级={歌一级运行台数}台 跳过");
                            continue;
                        }
                    }
                    else // 工况已变，走转折表
                    {
                        // The table is called on the slice's own station, so its stop-to-start
                        // branch reads that station's slice hour. Example: previous "1小" at 0.125
                        // switching to "2小" returns 0.22, which becomes the new end pressure.
                        if (歌一级运行台数 == 1)
                        {
                            // A negative result means the transition table has no row. End
                            // pressure then keeps whatever value the slice already had, and
                            // matching below still runs on it. Holding the previous hour's combo
                            // is no switch: the end pressure carries over.
                            double 转折后压力 = useLastCombo == 当前工况 ? useLastPressure
                                : station.CalculateEndPressure_1(useLastCombo, 当前工况, useLastPressure);
                            if (转折后压力 >= 0)
                            {
                                station.EndPressure = 转折后压力;
                                station.SetPredictionSourceForPlanC($"换车: {useLastCombo}→{当前工况} 末端{useLastPressure:F2}→{转折后压力:F2}");
                            }
                            else
                            {
                                station.SetPredictionSourceForPlanC($"换车失败: {useLastCombo}→{当前工况} 无匹配");
                            }
                        }
                        else
                        {
                            station.SetPredictionSourceForPlanC($"换车跳过: {useLastCombo}→{当前工况} 歌一级={歌一级运行台数}台");
                            continue;
                        }
                    }

                    // 通用匹配流量压力
                    var match = MatchFlowAndPressure_C(station.EndPressure, 当前工况);
                    // Matches on station.EndPressure. That is either the value just set above or,
                    // after a failed table lookup, the value the slice already had.
                    bool found = match.found;
                    double 匹配流量 = match.流量;
                    double 匹配压力 = match.出口压力;

                    if (found)
                    {
                        station.OutletFlowRate = Math.Round(匹配流量, 0);
                        station.OutletPressure = Math.Round(匹配压力, 3);
                    }
                    else
                    {
                        // Unlike Plan B, a failed match zeroes both outlet values instead of
                        // leaving the old ones.
                        station.OutletFlowRate = 0;
                        station.OutletPressure = 0;
                    }

                    // Carries the computed slice forward and stores it in the static maps, so a
                    // later run starting at i + 1 can use it as its previous slice.
                    _上一工况 = 当前工况;
                    _上一末端压力 = station.EndPressure;
                    _sliceLastComboMap[i] = 当前工况;
                    _sliceLastPressureMap[i] = station.EndPressure;
                }
            }
            finally
            {
                // Cleared in finally so Plan C is not left blocked.
                _isCalculatingPlanC = false;
            }
        }

        // 工具方法1_基于当前流量判断歌一级运行台数
        private int GetGeleishanRunningUnits(double 流量)
        {
            // Maps end flow to a count. 200 to 330 inclusive gives 1, above 330 up to 650 gives 2,
            // and exactly 0 gives 0. Anything else, such as 150, 700 or a negative value, gives
            // -1. Example: 330 gives 1, and 330.5 gives 2.
            if (流量 >= 200 && 流量 <= 330) return 1;
            if (流量 > 330 && 流量 <= 650) return 2;
            if (流量 == 0) return 0;
            return -1;
        }

        // 工具方法2_基于上一工况和上一末端压力通过换车矩阵计算流经歌一级时的末端压力
        private double CalculateEndPressure_1(string 上一工况, string 当前工况, double 上一末端压力)
        {
            // 停机 → 开机：按当前时段取初始末端压力
            if (上一工况 == "0")
            {
                // The hour is the slice's own hour. With no stored value, 0.15 is returned.
                int hour = (GetCurrentSlice(SliceIndex)?.DataTime ?? SliceTime.Effective).Hour;
                // Looks up a nullable start pressure by combo and hour; a null result leads to the
                // 0.15 fallback below.
                var 初始末端压力 = CalculateFutureData.Get初始末端压力(当前工况, hour);

                if (初始末端压力 != null)
                {
                    return 初始末端压力.Value; // 找到了，直接返回

                }
                else
                {
                    return 0.15; // 实在没有，返回一个保底值
                }
            }

            // 1小 → 2小
            if (上一工况 == "1小" && 当前工况 == "2小")
            {
                // Each table row is a half-open band 0.01 wide on the previous end pressure,
                // checked in order, and the first band containing the value returns its figure.
                // Example: 0.125 lies in [0.12, 0.13) and returns 0.22. A negative pressure, or
                // one at 0.31 or above, misses every band and returns -1.
                if (上一末端压力 >= 0.0 && 上一末端压力 < 0.01) return 0.12;
                if (上一末端压力 >= 0.01 && 上一末端压力 < 0.02) return 0.13;
                if (上一末端压力 >= 0.02 && 上一末端压力 < 0.03) return 0.13;
                if (上一末端压力 >= 0.03 && 上一末端压力 < 0.04) return 0.14;
                if (上一末端压力 >= 0.04 && 上一末端压力 < 0.05) return 0.14;
                if (上一末端压力 >= 0.05 && 上一末端压力 < 0.06) return 0.15;
                if (上一末端压力 >= 0.06 && 上一末端压力 < 0.07) return 0.15;
                if (上一末端压力 >= 0.07 && 上一末端压力 < 0.08) return 0.15;
                if (上一末端压力 >= 0.08 && 上一末端压力 < 0.09) return 0.17;
                if (上一末端压力 >= 0.09 && 上一末端压力 < 0.10) return 0.18;
                if (上一末端压力 >= 0.10 && 上一末端压力 < 0.11) return 0.21;
                if (上一末端压力 >= 0.11 && 上一末端压力 < 0.12) return 0.21;
                if (上一末端压力 >= 0.12 && 上一末端压力 < 0.13) return 0.22;
                if (上一末端压力 >= 0.13 && 上一末端压力 < 0.14) return 0.22;
                if (上一末端压力 >= 0.14 && 上一末端压力 < 0.15) return 0.22;
                if (上一末端压力 >= 0.15 && 上一末端压力 < 0.16) return 0.22;
                if (上一末端压力 >= 0.16 && 上一末端压力 < 0.17) return 0.23;
                if (上一末端压力 >= 0.17 && 上一末端压力 < 0.18) return 0.23;
                if (上一末端压力 >= 0.18 && 上一末端压力 < 0.19) return 0.23;
                if (上一末端压力 >= 0.19 && 上一末端压力 < 0.20) return 0.23;
                if (上一末端压力 >= 0.20 && 上一末端压力 < 0.21) return 0.23;
                if (上一末端压力 >= 0.21 && 上一末端压力 < 0.22) return 0.23;
                if (上一末端压力 >= 0.22 && 上一末端压力 < 0.23) return 0.23;
                if (上一末端压力 >= 0.23 && 上一末端压力 < 0.24) return 0.24;
                if (上一末端压力 >= 0.24 && 上一末端压力 < 0.25) return 0.25;
                if (上一末端压力 >= 0.25 && 上一末端压力 < 0.26) return 0.26;
                if (上一末端压力 >= 0.26 && 上一末端压力 < 0.27) return 0.27;
                if (上一末端压力 >= 0.27 && 上一末端压力 < 0.28) return 0.27;
                if (上一末端压力 >= 0.28 && 上一末端压力 < 0.29) return 0.29;
                if (上一末端压力 >= 0.29 && 上一末端压力 < 0.30) return 0.29;
                if (上一末端压力 >= 0.30 && 上一末端压力 < 0.31) return 0.30;
                return -1;
            }

            // 1小 → 1大
            if (上一工况 == "1小" && 当前工况 == "1大")
            {
                // Same band scheme. This table covers [0, 0.29), so 0.29 and above return -1.
                // Example: 0.105 returns 0.20.
                if (上一末端压力 >= 0.0 && 上一末端压力 < 0.01) return 0.11;
                if (上一末端压力 >= 0.01 && 上一末端压力 < 0.02) return 0.12;
                if (上一末端压力 >= 0.02 && 上一末端压力 < 0.03) return 0.12;
                if (上一末端压力 >= 0.03 && 上一末端压力 < 0.04) return 0.13;
                if (上一末端压力 >= 0.04 && 上一末端压力 < 0.05) return 0.13;
                if (上一末端压力 >= 0.05 && 上一末端压力 < 0.06) return 0.14;
                if (上一末端压力 >= 0.06 && 上一末端压力 < 0.07) return 0.14;
                if (上一末端压力 >= 0.07 && 上一末端压力 < 0.08) return 0.15;
                if (上一末端压力 >= 0.08 && 上一末端压力 < 0.09) return 0.16;
                if (上一末端压力 >= 0.09 && 上一末端压力 < 0.10) return 0.17;
                if (上一末端压力 >= 0.10 && 上一末端压力 < 0.11) return 0.20;
                if (上一末端压力 >= 0.11 && 上一末端压力 < 0.12) return 0.20;
                if (上一末端压力 >= 0.12 && 上一末端压力 < 0.13) return 0.20;
                if (上一末端压力 >= 0.13 && 上一末端压力 < 0.14) return 0.20;
                if (上一末端压力 >= 0.14 && 上一末端压力 < 0.15) return 0.20;
                if (上一末端压力 >= 0.15 && 上一末端压力 < 0.16) return 0.20;
                if (上一末端压力 >= 0.16 && 上一末端压力 < 0.17) return 0.20;
                if (上一末端压力 >= 0.17 && 上一末端压力 < 0.18) return 0.21;
                if (上一末端压力 >= 0.18 && 上一末端压力 < 0.19) return 0.21;
                if (上一末端压力 >= 0.19 && 上一末端压力 < 0.20) return 0.21;
                if (上一末端压力 >= 0.20 && 上一末端压力 < 0.21) return 0.22;
                if (上一末端压力 >= 0.21 && 上一末端压力 < 0.22) return 0.22;
                if (上一末端压力 >= 0.22 && 上一末端压力 < 0.23) return 0.23;
                if (上一末端压力 >= 0.23 && 上一末端压力 < 0.24) return 0.24;
                if (上一末端压力 >= 0.24 && 上一末端压力 < 0.25) return 0.25;
                if (上一末端压力 >= 0.25 && 上一末端压力 < 0.26) return 0.26;
                if (上一末端压力 >= 0.26 && 上一末端压力 < 0.27) return 0.27;
                if (上一末端压力 >= 0.27 && 上一末端压力 < 0.28) return 0.28;
                if (上一末端压力 >= 0.28 && 上一末端压力 < 0.29) return 0.29;
                return -1;
            }

            // 1小 → 1大1小
            if (上一工况 == "1小" && 当前工况 == "1大1小")
            {
                // Covers [0, 0.29). Example: 0.055 lies in [0.05, 0.06) and returns 0.16.
                if (上一末端压力 >= 0.0 && 上一末端压力 < 0.01) return 0.15;
                if (上一末端压力 >= 0.01 && 上一末端压力 < 0.02) return 0.15;
                if (上一末端压力 >= 0.02 && 上一末端压力 < 0.03) return 0.15;
                if (上一末端压力 >= 0.03 && 上一末端压力 < 0.04) return 0.15;
                if (上一末端压力 >= 0.04 && 上一末端压力 < 0.05) return 0.15;
                if (上一末端压力 >= 0.05 && 上一末端压力 < 0.06) return 0.16;
                if (上一末端压力 >= 0.06 && 上一末端压力 < 0.07) return 0.17;
                if (上一末端压力 >= 0.07 && 上一末端压力 < 0.08) return 0.17;
                if (上一末端压力 >= 0.08 && 上一末端压力 < 0.09) return 0.18;
                if (上一末端压力 >= 0.09 && 上一末端压力 < 0.10) return 0.19;
                if (上一末端压力 >= 0.10 && 上一末端压力 < 0.11) return 0.21;
                if (上一末端压力 >= 0.11 && 上一末端压力 < 0.12) return 0.22;
                if (上一末端压力 >= 0.12 && 上一末端压力 < 0.13) return 0.22;
                if (上一末端压力 >= 0.13 && 上一末端压力 < 0.14) return 0.22;
                if (上一末端压力 >= 0.14 && 上一末端压力 < 0.15) return 0.22;
                if (上一末端压力 >= 0.15 && 上一末端压力 < 0.16) return 0.22;
                if (上一末端压力 >= 0.16 && 上一末端压力 < 0.17) return 0.22;
                if (上一末端压力 >= 0.17 && 上一末端压力 < 0.18) return 0.22;
                if (上一末端压力 >= 0.18 && 上一末端压力 < 0.19) return 0.23;
                if (上一末端压力 >= 0.19 && 上一末端压力 < 0.20) return 0.23;
                if (上一末端压力 >= 0.20 && 上一末端压力 < 0.21) return 0.23;
                if (上一末端压力 >= 0.21 && 上一末端压力 < 0.22) return 0.23;
                if (上一末端压力 >= 0.22 && 上一末端压力 < 0.23) return 0.23;
                if (上一末端压力 >= 0.23 && 上一末端压力 < 0.24) return 0.24;
                if (上一末端压力 >= 0.24 && 上一末端压力 < 0.25) return 0.24;
                if (上一末端压力 >= 0.25 && 上一末端压力 < 0.26) return 0.26;
                if (上一末端压力 >= 0.26 && 上一末端压力 < 0.27) return 0.27;
                if (上一末端压力 >= 0.27 && 上一末端压力 < 0.28) return 0.27;
                if (上一末端压力 >= 0.28 && 上一末端压力 < 0.29) return 0.28;
                return -1;
            }

            // 1大 → 1大1小
            if (上一工况 == "1大" && 当前工况 == "1大1小")
            {
                // Covers [0, 0.29). Example: 0.085 returns 0.15, and 0.005 returns 0.05.
                if (上一末端压力 >= 0.0 && 上一末端压力 < 0.01) return 0.05;
                if (上一末端压力 >= 0.01 && 上一末端压力 < 0.02) return 0.05;
                if (上一末端压力 >= 0.02 && 上一末端压力 < 0.03) return 0.05;
                if (上一末端压力 >= 0.03 && 上一末端压力 < 0.04) return 0.05;
                if (上一末端压力 >= 0.04 && 上一末端压力 < 0.05) return 0.06;
                if (上一末端压力 >= 0.05 && 上一末端压力 < 0.06) return 0.09;
                if (上一末端压力 >= 0.06 && 上一末端压力 < 0.07) return 0.10;
                if (上一末端压力 >= 0.07 && 上一末端压力 < 0.08) return 0.12;
                if (上一末端压力 >= 0.08 && 上一末端压力 < 0.09) return 0.15;
                if (上一末端压力 >= 0.09 && 上一末端压力 < 0.10) return 0.16;
                if (上一末端压力 >= 0.10 && 上一末端压力 < 0.11) return 0.19;
                if (上一末端压力 >= 0.11 && 上一末端压力 < 0.12) return 0.20;
                if (上一末端压力 >= 0.12 && 上一末端压力 < 0.13) return 0.20;
                if (上一末端压力 >= 0.13 && 上一末端压力 < 0.14) return 0.21;
                if (上一末端压力 >= 0.14 && 上一末端压力 < 0.15) return 0.22;
                if (上一末端压力 >= 0.15 && 上一末端压力 < 0.16) return 0.22;
                if (上一末端压力 >= 0.16 && 上一末端压力 < 0.17) return 0.22;
                if (上一末端压力 >= 0.17 && 上一末端压力 < 0.18) return 0.22;
                if (上一末端压力 >= 0.18 && 上一末端压力 < 0.19) return 0.23;
                if (上一末端压力 >= 0.19 && 上一末端压力 < 0.20) return 0.23;
                if (上一末端压力 >= 0.20 && 上一末端压力 < 0.21) return 0.23;
                if (上一末端压力 >= 0.21 && 上一末端压力 < 0.22) return 0.24;
                if (上一末端压力 >= 0.22 && 上一末端压力 < 0.23) return 0.25;
                if (上一末端压力 >= 0.23 && 上一末端压力 < 0.24) return 0.24;
                if (上一末端压力 >= 0.24 && 上一末端压力 < 0.25) return 0.24;
                if (上一末端压力 >= 0.25 && 上一末端压力 < 0.26) return 0.26;
                if (上一末端压力 >= 0.26 && 上一末端压力 < 0.27) return 0.27;
                if (上一末端压力 >= 0.27 && 上一末端压力 < 0.28) return 0.27;
                if (上一末端压力 >= 0.28 && 上一末端压力 < 0.29) return 0.28;
                return -1;
            }

            // 2小 → 1小
            if (上一工况 == "2小" && 当前工况 == "1小")
            {
                // This table reaches further, up to 0.35 exclusive. Example: 0.205 returns 0.17,
                // and 0.005 returns 0.0, which the caller accepts because only negative results
                // count as a miss.
                if (上一末端压力 >= 0.0 && 上一末端压力 < 0.01) return 0.0;
                if (上一末端压力 >= 0.01 && 上一末端压力 < 0.02) return 0.01;
                if (上一末端压力 >= 0.02 && 上一末端压力 < 0.03) return 0.01;
                if (上一末端压力 >= 0.03 && 上一末端压力 < 0.04) return 0.02;
                if (上一末端压力 >= 0.04 && 上一末端压力 < 0.05) return 0.03;
                if (上一末端压力 >= 0.05 && 上一末端压力 < 0.06) return 0.04;
                if (上一末端压力 >= 0.06 && 上一末端压力 < 0.07) return 0.05;
                if (上一末端压力 >= 0.07 && 上一末端压力 < 0.08) return 0.06;
                if (上一末端压力 >= 0.08 && 上一末端压力 < 0.09) return 0.07;
                if (上一末端压力 >= 0.09 && 上一末端压力 < 0.10) return 0.08;
                if (上一末端压力 >= 0.10 && 上一末端压力 < 0.11) return 0.08;
                if (上一末端压力 >= 0.11 && 上一末端压力 < 0.12) return 0.08;
                if (上一末端压力 >= 0.12 && 上一末端压力 < 0.13) return 0.09;
                if (上一末端压力 >= 0.13 && 上一末端压力 < 0.14) return 0.10;
                if (上一末端压力 >= 0.14 && 上一末端压力 < 0.15) return 0.11;
                if (上一末端压力 >= 0.15 && 上一末端压力 < 0.16) return 0.12;
                if (上一末端压力 >= 0.16 && 上一末端压力 < 0.17) return 0.13;
                if (上一末端压力 >= 0.17 && 上一末端压力 < 0.18) return 0.14;
                if (上一末端压力 >= 0.18 && 上一末端压力 < 0.19) return 0.15;
                if (上一末端压力 >= 0.19 && 上一末端压力 < 0.20) return 0.16;
                if (上一末端压力 >= 0.20 && 上一末端压力 < 0.21) return 0.17;
                if (上一末端压力 >= 0.21 && 上一末端压力 < 0.22) return 0.18;
                if (上一末端压力 >= 0.22 && 上一末端压力 < 0.23) return 0.18;
                if (上一末端压力 >= 0.23 && 上一末端压力 < 0.24) return 0.19;
                if (上一末端压力 >= 0.24 && 上一末端压力 < 0.25) return 0.20;
                if (上一末端压力 >= 0.25 && 上一末端压力 < 0.26) return 0.22;
                if (上一末端压力 >= 0.26 && 上一末端压力 < 0.27) return 0.23;
                if (上一末端压力 >= 0.27 && 上一末端压力 < 0.28) return 0.24;
                if (上一末端压力 >= 0.28 && 上一末端压力 < 0.29) return 0.25;
                if (上一末端压力 >= 0.29 && 上一末端压力 < 0.3) return 0.26;
                if (上一末端压力 >= 0.3 && 上一末端压力 < 0.31) return 0.27;
                if (上一末端压力 >= 0.31 && 上一末端压力 < 0.32) return 0.28;
                if (上一末端压力 >= 0.32 && 上一末端压力 < 0.33) return 0.29;
                if (上一末端压力 >= 0.33 && 上一末端压力 < 0.34) return 0.30;
                if (上一末端压力 >= 0.34 && 上一末端压力 < 0.35) return 0.31;
                return -1;
            }



            // 1大1小 → 1大
            if (上一工况 == "1大1小" && 当前工况 == "1大")
            {
                // Covers [0, 0.30). Example: 0.195 returns 0.17.
                if (上一末端压力 >= 0.0 && 上一末端压力 < 0.01) return 0.0;
                if (上一末端压力 >= 0.01 && 上一末端压力 < 0.02) return 0.01;
                if (上一末端压力 >= 0.02 && 上一末端压力 < 0.03) return 0.01;
                if (上一末端压力 >= 0.03 && 上一末端压力 < 0.04) return 0.02;
                if (上一末端压力 >= 0.04 && 上一末端压力 < 0.05) return 0.03;
                if (上一末端压力 >= 0.05 && 上一末端压力 < 0.06) return 0.04;
                if (上一末端压力 >= 0.06 && 上一末端压力 < 0.07) return 0.05;
                if (上一末端压力 >= 0.07 && 上一末端压力 < 0.08) return 0.06;
                if (上一末端压力 >= 0.08 && 上一末端压力 < 0.09) return 0.07;
                if (上一末端压力 >= 0.09 && 上一末端压力 < 0.10) return 0.08;
                if (上一末端压力 >= 0.10 && 上一末端压力 < 0.11) return 0.08;
                if (上一末端压力 >= 0.11 && 上一末端压力 < 0.12) return 0.08;
                if (上一末端压力 >= 0.12 && 上一末端压力 < 0.13) return 0.09;
                if (上一末端压力 >= 0.13 && 上一末端压力 < 0.14) return 0.10;
                if (上一末端压力 >= 0.14 && 上一末端压力 < 0.15) return 0.11;
                if (上一末端压力 >= 0.15 && 上一末端压力 < 0.16) return 0.12;
                if (上一末端压力 >= 0.16 && 上一末端压力 < 0.17) return 0.13;
                if (上一末端压力 >= 0.17 && 上一末端压力 < 0.18) return 0.14;
                if (上一末端压力 >= 0.18 && 上一末端压力 < 0.19) return 0.15;
                if (上一末端压力 >= 0.19 && 上一末端压力 < 0.20) return 0.17;
                if (上一末端压力 >= 0.20 && 上一末端压力 < 0.21) return 0.19;
                if (上一末端压力 >= 0.21 && 上一末端压力 < 0.22) return 0.21;
                if (上一末端压力 >= 0.22 && 上一末端压力 < 0.23) return 0.21;
                if (上一末端压力 >= 0.23 && 上一末端压力 < 0.24) return 0.22;
                if (上一末端压力 >= 0.24 && 上一末端压力 < 0.25) return 0.23;
                if (上一末端压力 >= 0.25 && 上一末端压力 < 0.26) return 0.24;
                if (上一末端压力 >= 0.26 && 上一末端压力 < 0.27) return 0.25;
                if (上一末端压力 >= 0.27 && 上一末端压力 < 0.28) return 0.26;
                if (上一末端压力 >= 0.28 && 上一末端压力 < 0.29) return 0.27;
                if (上一末端压力 >= 0.29 && 上一末端压力 < 0.30) return 0.28;
                return -1;
            }

            // 1大1小 → 1小
            if (上一工况 == "1大1小" && 当前工况 == "1小")
            {
                // Covers [0, 0.30) with the same figures as the 1大1小 to 1大 table. Example: 0.215
                // returns 0.21.
                if (上一末端压力 >= 0.0 && 上一末端压力 < 0.01) return 0.0;
                if (上一末端压力 >= 0.01 && 上一末端压力 < 0.02) return 0.01;
                if (上一末端压力 >= 0.02 && 上一末端压力 < 0.03) return 0.01;
                if (上一末端压力 >= 0.03 && 上一末端压力 < 0.04) return 0.02;
                if (上一末端压力 >= 0.04 && 上一末端压力 < 0.05) return 0.03;
                if (上一末端压力 >= 0.05 && 上一末端压力 < 0.06) return 0.04;
                if (上一末端压力 >= 0.06 && 上一末端压力 < 0.07) return 0.05;
                if (上一末端压力 >= 0.07 && 上一末端压力 < 0.08) return 0.06;
                if (上一末端压力 >= 0.08 && 上一末端压力 < 0.09) return 0.07;
                if (上一末端压力 >= 0.09 && 上一末端压力 < 0.10) return 0.08;
                if (上一末端压力 >= 0.10 && 上一末端压力 < 0.11) return 0.08;
                if (上一末端压力 >= 0.11 && 上一末端压力 < 0.12) return 0.08;
                if (上一末端压力 >= 0.12 && 上一末端压力 < 0.13) return 0.09;
                if (上一末端压力 >= 0.13 && 上一末端压力 < 0.14) return 0.10;
                if (上一末端压力 >= 0.14 && 上一末端压力 < 0.15) return 0.11;
                if (上一末端压力 >= 0.15 && 上一末端压力 < 0.16) return 0.12;
                if (上一末端压力 >= 0.16 && 上一末端压力 < 0.17) return 0.13;
                if (上一末端压力 >= 0.17 && 上一末端压力 < 0.18) return 0.14;
                if (上一末端压力 >= 0.18 && 上一末端压力 < 0.19) return 0.15;
                if (上一末端压力 >= 0.19 && 上一末端压力 < 0.20) return 0.17;
                if (上一末端压力 >= 0.20 && 上一末端压力 < 0.21) return 0.19;
                if (上一末端压力 >= 0.21 && 上一末端压力 < 0.22) return 0.21;
                if (上一末端压力 >= 0.22 && 上一末端压力 < 0.23) return 0.21;
                if (上一末端压力 >= 0.23 && 上一末端压力 < 0.24) return 0.22;
                if (上一末端压力 >= 0.24 && 上一末端压力 < 0.25) return 0.23;
                if (上一末端压力 >= 0.25 && 上一末端压力 < 0.26) return 0.24;
                if (上一末端压力 >= 0.26 && 上一末端压力 < 0.27) return 0.25;
                if (上一末端压力 >= 0.27 && 上一末端压力 < 0.28) return 0.26;
                if (上一末端压力 >= 0.28 && 上一末端压力 < 0.29) return 0.27;
                if (上一末端压力 >= 0.29 && 上一末端压力 < 0.30) return 0.28;
                return -1;
            }
            // Any combo pair not listed above returns -1, which the Plan C walk labels as a failed
            // switch.
            return -1;
        }

        // 工具方法2_基于当前工况和传入压力匹配出口流量和出口压力
        private static (bool found, double 流量, double 出口压力) MatchFlowAndPressure_C(double 末端压力, string combo)
        {
            // Picks the row for the combo whose 末端压力区间 is nearest the given pressure, not one
            // whose band contains it. The row is accepted only with at least 5 samples, so a thin
            // nearest row means no match even if a farther row has enough. Example: pressure 0.23
            // against rows at 0.20 and 0.25 picks 0.25. A null view or no rows for the combo gives
            // no match.
            if (combo == "0" || string.IsNullOrEmpty(combo)) return (false, 0, 0);
            var record = DataCube.Views.v_lanmelio_泵特性_末端压力_10min?
                .Where(x => x.运行工况 == combo)
                .OrderBy(x => Math.Abs(x.末端压力区间 - 末端压力))
                .FirstOrDefault();

            if (record != null && record.样本数 >= 5) // 最低门槛
                return (true, record.平均流量, record.平均出水压力);
            else
                return (false, 0, 0);
        }

        // 记录方案D的计算数据来源
        public void SetPredictionSourceForPlanD(string source) => _predictionSourceForPlanD = source;

        // 保存匹配到的S值
        private double _matchedS = 0;
        /// <summary>
        /// Static like the Plan B and C flags, so any Plan D walk started during a running one
        /// returns at once.
        /// </summary>
        private static bool _isCalculatingPlanD = false;//仅方案D中避免递归
        /// <summary>
        /// Walks Plan_D from this station's slice to the end. For each slice, a first match fixes
        /// an R range from the nearest pump row's typical R. A second match, limited to that range,
        /// gives flow, pressure and S. The output R is then compared with the slice's original R
        /// and with a typical R from the deviation analysis view to build the label. Unlike Plans B
        /// and C, no previous-slice combo or pressure is carried.
        /// </summary>
        private void UpdateStationData_Plan_D()
        {
            int startIndex = GetStationIndexInPlan(DataCube.Future.Plan_D);
            if (startIndex < 0) return;
            if (_isCalculatingPlanD) return;
            _isCalculatingPlanD = true;
            try
            {
                int total = DataCube.Future.Plan_D?.SliceCount ?? 0;
                // Returns inside try, so the finally still clears the flag.
                if (total == 0) return;

                // The stop test uses this instance's Combo, not each slice's. When it is "0",
                // every slice from the start is labelled stopped and has its outlet values zeroed,
                // whatever its own combo.
                string 当前工况 = Combo;
                if (string.IsNullOrEmpty(当前工况)) return;

                if (当前工况 == "0")
                {
                    for (int step = startIndex; step < total; step++)
                    {
                        var current = 获取切片中的覃站_D(step);
                        if (current == null) continue;
                        current.OutletPressure = 0;
                        current.OutletFlowRate = 0;
                        current.SetPredictionSourceForPlanD("0工况(停机)");
                    }
                    return;
                }

                // 原始R（流量/用水量）
                double origR = Original_R;
                for (int i = startIndex; i < total; i++)
                {
                    var currentStation = 获取切片中的覃站_D(i);
                    if (currentStation == null) continue;

                    // A slice original R of zero, below zero or exactly 1 is replaced by this
                    // instance's Original_R, and the deviation below divides by that instead.
                    double 本切片原始R = currentStation.Original_R;
                    if (本切片原始R <= 0 || 本切片原始R == 1)
                        本切片原始R = origR;

                    double 末端压力 = currentStation.EndPressure;
                    string 切片工况 = currentStation.Combo;
                    // Usage of zero or below becomes 1.0, so output R is then the matched flow
                    // itself.
                    double 用户用水量 = currentStation.ZoneWaterUsage > 0 ? currentStation.ZoneWaterUsage : 1.0;

                    // 1. 预匹配确定 R区间
                    var preMatch = MatchFlowAndPressure_D(末端压力, 切片工况);
                    // A failed first match skips the slice with no label and no output change. It
                    // fails only when the pump-feature view has no rows for the combo, because the
                    // two-argument overload reports a match on every other path, including a stop
                    // or empty combo with flow 0.
                    if (!preMatch.found) continue;

                    // Takes the row for this combo whose mean flow is nearest the pre-matched
                    // flow. Its 典型R decides the range, defaulting to 1.0 when no row is found.
                    var preRecord = DataCube.Views.v_lanmelio_泵特性
                        ?.Where(x => x.运行工况 == 切片工况)
                        .OrderBy(x => Math.Abs(x.平均流量 - preMatch.流量))
                        .FirstOrDefault();

                    // Ranges are below 0.65, from 0.65 up to 1.15, and 1.15 and above. Example:
                    // 典型R 0.9 falls in the middle range. The label strings are compared exactly
                    // with R区间 in the pump view and the analysis view, so lookups find rows only
                    // when the text is identical.
                    double 预匹配典型R = preRecord?.典型R ?? 1.0;
                    string 预匹配R区间 = 预匹配典型R < 0.65 ? "R<0.65(欠压)"
                                      : 预匹配典型R < 1.15 ? "0.65~1.15(均压)"
                                      : "R>1.15(高压)";


                    // 2. 正式匹配(绑定R区间)
                    var match = this.MatchFlowAndPressure_D(末端压力, 切片工况, 预匹配R区间);
                    // The three-argument overload is the instance method. It restricts rows to the
                    // chosen range and falls back to the two-argument overload over all rows when
                    // that range has none.
                    bool found = match.found;
                    double 匹配流量 = match.流量;
                    double 匹配压力 = match.压力;
                    double 匹配S = match.S;

                    // 3. 计算输出R
                    double 输出R = 匹配流量 / 用户用水量;

                    // 4. 查 R区间×工况 分析表
                    var analysisRecord = DataCube.Views.v_覃家岗R_偏差分析
                        ?.FirstOrDefault(x => x.工况 == 切片工况 && x.R区间 == 预匹配R区间);

                    // Typical R comes from the analysis row for this combo and range, used only
                    // with at least 10 samples; otherwise it is 1.0.
                    double 理论R = (analysisRecord != null && analysisRecord.样本数 >= 10)
                                  ? analysisRecord.典型R
                                  : 1.0;//兜底

                    // Two relative deviations of output R, one against the slice's original R and
                    // one against the typical R. Example: matched flow 550 and usage 500 give
                    // output R 1.1. With original R 1.0 the first deviation is 10.0%. With typical
                    // R 0.95 the second is about 15.8%, which is not under 0.15, so the label says
                    // dynamic correction.
                    double 匹配偏差 = (输出R - 本切片原始R) / 本切片原始R;
                    double 累积偏差 = (输出R - 理论R) / 理论R;

                    bool usePointMatch = Math.Abs(累积偏差) < 0.15;

                    int 样本数 = analysisRecord?.样本数 ?? 0;
                    string 数据来源 = usePointMatch
                        ? $"历史匹配 (R区间:{预匹配R区间}, 环境R偏差:{匹配偏差:P1}, 数据源R偏差:{累积偏差:P1}, 样本数:{样本数})"
                        : $"动态修正 (R区间:{预匹配R区间}, 环境R偏差:{匹配偏差:P1}, 数据源R偏差:{累积偏差:P1}, 样本数:{样本数})";

                    currentStation.SetPredictionSourceForPlanD(数据来源);

                    // Both branches write the same rounded flow and pressure and the same S, so
                    // usePointMatch only changes the label text.
                    if (usePointMatch)
                    {
                        // 点匹配命中: 直接输出该点
                        currentStation.OutletFlowRate = Math.Round(匹配流量, 0);
                        currentStation.OutletPressure = Math.Round(匹配压力, 3);
                        // The S goes into a field of the instance running the walk, not of
                        // currentStation. After the walk it therefore holds the S of the last
                        // slice that reached this point.
                        _matchedS = 匹配S;
                    }
                    else
                    {
                        // 兜底: 也走全程阻力曲线，保持水力方程一致
                        currentStation.OutletFlowRate = Math.Round(匹配流量, 0);
                        currentStation.OutletPressure = Math.Round(匹配压力, 3);
                        _matchedS = 匹配S;
                    }
                }
            }
            finally
            {
                // Cleared in finally so Plan D is not left blocked.
                _isCalculatingPlanD = false;
            }
        }

        // 工具方法1_基于末端压力与工况匹配历史(A)
        private static (bool found, double 流量, double 压力, double S) MatchFlowAndPressure_D(double 末端压力, string combo)
        {
            // Static two-argument overload, used for the first match and as the fallback of the
            // three-argument one. A stop or empty combo reports a match with all zeros, unlike the
            // Plan B matcher.
            if (combo == "0" || string.IsNullOrEmpty(combo))
                return (true, 0, 0, 0);

            var featureRecords = DataCube.Views.v_lanmelio_泵特性?.Where(x => x.运行工况 == combo)?.ToList();
            if (featureRecords == null || !featureRecords.Any())
                return (false, 0, 0, 0);

            var sLookup = DataCube.Views.v_lanmelio_等效阻力?.Where(x => x.工况 == combo)?.ToList();
            // Without resistance rows, the most-sampled feature row for the combo is taken with S
            // 0. The list is known to be non-empty at this point, so First has a row.
            if (sLookup == null || !sLookup.Any())
            {
                // S 值表缺，但泵特性表有 → 拿 样本数最多的 那行的泵特性数据也算命中
                var bestRecord = featureRecords.OrderByDescending(x => x.样本数).First();
                return (true, bestRecord.平均流量, bestRecord.平均出水压力, 0);
            }

            double minDiff = double.MaxValue;
            double bestFlow = 0, bestPressure = 0, bestS = 0;

            foreach (var record in featureRecords)
            {
                double flow = record.平均流量;
                double pumpPressure = record.平均出水压力;

                var sMatch = sLookup.FirstOrDefault(x => flow >= x.流量区间起始 && flow < x.流量区间结束);
                double s = sMatch?.平均S ?? sLookup.Average(x => x.平均S);  // 没匹配到就拿工况平均值

                // Unlike the Plan B matcher, no row is skipped: a flow outside every band uses the
                // average S over all of the combo's resistance rows.
                double predictedEnd = 末端压力 + s * Math.Pow(flow, 2);
                double diff = Math.Abs(pumpPressure - predictedEnd);

                if (diff < minDiff)
                {
                    minDiff = diff;
                    bestFlow = flow;
                    bestPressure = pumpPressure;
                    bestS = s;
                }
            }

            // Reports a match even when the best flow is 0, unlike the Plan B matcher's zero-flow
            // check.
            return (true, bestFlow, bestPressure, bestS);
        }

        // 工具方法1_基于末端压力与工况匹配历史(B)
        private (bool found, double 流量, double 压力, double S) MatchFlowAndPressure_D(
            double 末端压力, string combo, string r区间)
        {
            // Same fit as the two-argument overload, but limited to rows whose R区间 equals the
            // given range.
            if (combo == "0" || string.IsNullOrEmpty(combo))
                return (true, 0, 0, 0);

            var allFeatures = DataCube.Views.v_lanmelio_泵特性?.Where(x => x.运行工况 == combo).ToList();
            var featureRecords = allFeatures?.Where(x => x.R区间 == r区间).ToList();
            // When no rows fall in that range, this hands over to the two-argument overload, which
            // uses every row for the combo.
            if (featureRecords == null || !featureRecords.Any())
                return MatchFlowAndPressure_D(末端压力, combo);

            var sLookup = DataCube.Views.v_lanmelio_等效阻力?.Where(x => x.工况 == combo).ToList();
            // Here the most-sampled row is taken from the range-limited rows only.
            if (sLookup == null || !sLookup.Any())
            {
                // S 值表缺，但泵特性表有 → 拿 样本数最多的 那行的泵特性数据也算命中
                var bestRecord = featureRecords.OrderByDescending(x => x.样本数).First();
                return (true, bestRecord.平均流量, bestRecord.平均出水压力, 0);
            }

            double minDiff = double.MaxValue;
            double bestFlow = 0, bestPressure = 0, bestS = 0;

            foreach (var record in featureRecords)
            {
                double flow = record.平均流量;
                double pumpPressure = record.平均出水压力;

                var sMatch = sLookup.FirstOrDefault(x => flow >= x.流量区间起始 && flow < x.流量区间结束);
                double s = sMatch?.平均S ?? sLookup.Average(x => x.平均S);  // 没匹配到就拿工况平均值

                double predictedEnd = 末端压力 + s * Math.Pow(flow, 2);
                double diff = Math.Abs(pumpPressure - predictedEnd);

                if (diff < minDiff)
                {
                    minDiff = diff;
                    bestFlow = flow;
                    bestPressure = pumpPressure;
                    bestS = s;
                }
            }

            return (true, bestFlow, bestPressure, bestS);
        }

        // 取得指定切片索引中的覃家岗站（不猜测，只从索引拿）
        private StationLevel_3_QinJiaGang 获取切片中的覃站_D(int sliceIndex)
        {
            // 自 Future.Plan_D 取，因为取值的 sliceIndex 须来自 Plan_D.SliceCount
            var slice = DataCube.Future.Plan_D[sliceIndex];
            // Returns the first station of this type in that Plan_D slice, or null if any link is
            // null.
            return (slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]
                ?.ThirdLevel?.Stations?.OfType<StationLevel_3_QinJiaGang>()?.FirstOrDefault());
        }
        /// <summary>
        /// The value is 0 until assigned. Nothing in this class computes the formula given in the
        /// Description attribute.
        /// </summary>
        [System.ComponentModel.DisplayName("Q 目标水量")]
        [System.ComponentModel.Description("目标水量 = 昨日同时 × 0.5 + 三日均值 × 0.5")]
        public override double TargetFlow { get; set; } = 0;
    }
}

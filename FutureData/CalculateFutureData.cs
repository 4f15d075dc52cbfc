/*
 * Fills the future plan timelines B through F with hourly forecasts for several pump stations.
 * Each forecast blends yesterday's reading with either a three-day average or a fixed last-year
 * hourly profile. Each Calculate method first builds a 24-entry array, either by calling
 * MovingAverage on the first 24 slots of Plan_B or by reading DataCube.History at offsets from
 * DataCube.BaseTime. A private Apply helper then copies that array into the matching station field
 * of every slot in each plan. CalculateAllZoneWaterUsage runs them in a fixed sequence, and after
 * the QinJiaGang flows are written, InitializeEndPressureForPlan sets that station's end pressure
 * from a combo-and-hour lookup table.
 */
using MelleTra.Indicators;
using MelleTra.Models;
using System.Diagnostics;

namespace MelleTra.FutureData
{
    /// <summary>
    /// Every member is static and the class keeps no state of its own beyond its two constant
    /// tables. All inputs and outputs go through DataCube, so the methods return nothing and work
    /// only by side effect.
    /// </summary>
    public class CalculateFutureData
    {
        /// <summary>
        /// 初始末端压力表
        /// Key = (combo字符串, 小时0~23)，Value = 初始末端压力
        /// ★加一个新组合 = 往这张表里加几行，不需要改任何计算代码
        public static readonly Dictionary<(string combo, int hour), double> 初始末端压力
            = new Dictionary<(string, int), double>
            {
                { ("1小", 0), 0.264 }, { ("1小", 1), 0.276 }, { ("1小", 2), 0.287 }, { ("1小", 3), 0.295 },
                { ("1小", 4), 0.299 }, { ("1小", 5), 0.290 }, { ("1小", 6), 0.264 }, { ("1小", 7), 0.220 },
                { ("1小", 8), 0.213 }, { ("1小", 9), 0.208 }, { ("1小", 10), 0.206 }, { ("1小", 11), 0.206 },
                { ("1小", 12), 0.210 }, { ("1小", 13), 0.230 }, { ("1小", 14), 0.231 }, { ("1小", 15), 0.229 },
                { ("1小", 16), 0.218 }, { ("1小", 17), 0.217 }, { ("1小", 18), 0.212 }, { ("1小", 19), 0.211 },
                { ("1小", 20), 0.199 }, { ("1小", 21), 0.166 }, { ("1小", 22), 0.209 }, { ("1小", 23), 0.250 },

                { ("1大", 0), 0.259 }, { ("1大", 1), 0.273 }, { ("1大", 2), 0.285 }, { ("1大", 3), 0.292 },
                { ("1大", 4), 0.295 }, { ("1大", 5), 0.286 }, { ("1大", 6), 0.257 }, { ("1大", 7), 0.220 },
                { ("1大", 8), 0.209 }, { ("1大", 9), 0.203 }, { ("1大", 10), 0.202 }, { ("1大", 11), 0.203 },
                { ("1大", 12), 0.205 }, { ("1大", 13), 0.224 }, { ("1大", 14), 0.225 }, { ("1大", 15), 0.226 },
                { ("1大", 16), 0.216 }, { ("1大", 17), 0.208 }, { ("1大", 18), 0.206 }, { ("1大", 19), 0.199 },
                { ("1大", 20), 0.183 }, { ("1大", 21), 0.152 }, { ("1大", 22), 0.191 }, { ("1大", 23), 0.246 },

                { ("1大1小", 0), 0.263 }, { ("1大1小", 1), 0.278 }, { ("1大1小", 2), 0.291 }, { ("1大1小", 3), 0.300 },
                { ("1大1小", 4), 0.302 }, { ("1大1小", 5), 0.294 }, { ("1大1小", 6), 0.272 }, { ("1大1小", 7), 0.234 },
                { ("1大1小", 8), 0.223 }, { ("1大1小", 9), 0.218 }, { ("1大1小", 10), 0.211 }, { ("1大1小", 11), 0.213 },
                { ("1大1小", 12), 0.213 }, { ("1大1小", 13), 0.231 }, { ("1大1小", 14), 0.237 }, { ("1大1小", 15), 0.237 },
                { ("1大1小", 16), 0.226 }, { ("1大1小", 17), 0.222 }, { ("1大1小", 18), 0.220 }, { ("1大1小", 19), 0.217 },
                { ("1大1小", 20), 0.194 }, { ("1大1小", 21), 0.169 }, { ("1大1小", 22), 0.212 }, { ("1大1小", 23), 0.250 },

                { ("2小", 0), 0.271 }, { ("2小", 1), 0.288 }, { ("2小", 2), 0.305 }, { ("2小", 3), 0.322 },
                { ("2小", 4), 0.325 }, { ("2小", 5), 0.305 }, { ("2小", 6), 0.265 }, { ("2小", 7), 0.217 },
                { ("2小", 8), 0.223 }, { ("2小", 9), 0.220 }, { ("2小", 10), 0.219 }, { ("2小", 11), 0.235 },
                { ("2小", 12), 0.228 }, { ("2小", 13), 0.246 }, { ("2小", 14), 0.236 }, { ("2小", 15), 0.233 },
                { ("2小", 16), 0.213 }, { ("2小", 17), 0.220 }, { ("2小", 18), 0.226 }, { ("2小", 19), 0.208 },
                { ("2小", 20), 0.198 }, { ("2小", 21), 0.171 }, { ("2小", 22), 0.222 }, { ("2小", 23), 0.260 },
            };

        /// <summary>
        /// 按组合+小时查初始末端压力
        public static double? Get初始末端压力(string combo, int hour)
            => 初始末端压力.TryGetValue((combo, hour), out var val) ? val : (double?)null;

        /// <summary>
        /// 基于组合设置初始末端压力（覆盖 pd 硬编码）
        /// 在所有 ZoneWaterUsage 计算之后调用。
        public static void InitializeEndPressureForPlan(TimeManager plan)
        {
            // 跳过 i=0
            for (int i = 1; i < plan.SliceCount; i++)
            {
                // Starting at 1 leaves slot 0 of each plan with whatever end pressure it already
                // had. There is no null guard on plan, so the caller must pass a non-null plan or
                // plan.SliceCount throws.
                var ts = plan[i];
                // Null slots are skipped rather than ending the loop, so later slots are still
                // processed.
                if (ts == null) continue;

                // ★ 硬编码：直接访问当前站点
                var station = ts.Group?.CompanyList?[0]?
                    .WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;
                // The `as` cast yields null when any link in the chain is missing or when
                // ThirdLevel Stations[1] is another station type, and that slot is then left
                // untouched.
                if (station == null) continue;

                // The lookup uses the slot's clock hour, not its position, so a plan starting at
                // 14:00 reads the table rows for hour 14 onward.
                int hour = ts.DataTime.Hour;
                string combo = station.Combo;

                // An empty or "0" combo has no table rows, so the slot keeps its existing
                // pressure.
                if (string.IsNullOrEmpty(combo) || combo == "0") continue;

                // Returns null for a combo that is not in the table or for an hour outside 0–23,
                // and the pressures then stay unchanged. For example, combo "1大" at hour 7 yields
                // 0.220.
                var val = Get初始末端压力(combo, hour);
                if (val.HasValue)
                {
                    // The working value and the original value are both set from the same table
                    // entry.
                    station.EndPressure = val.Value;
                    station.OriginalEndPressure = val.Value;
                }
            }
        }

        // ============================================================
        // ★ 主入口
        // ============================================================
        /// <summary>
        /// CalculateAllZoneWaterUsage 主入口
        /// </summary>
        // ============================================================
        public static void CalculateAllZoneWaterUsage()
        {
            // Each step writes different station fields, and the end-pressure setup runs at the
            // end of Calculate_QinJiaGang, after that station's flows are written.
            Calculate_Gaoerji_ZoneWaterUsageForPlans();
            // The three high-level zone steps write three separate fields (ZoneWaterUsage,
            // ZoneWaterUsage_B and ZoneWaterUsage_C), so each variant's result stays side by side
            // with the others.
            Calculate_Gaoerji_ZoneWaterUsageForPlans_B();
            Calculate_Gaoerji_ZoneWaterUsageForPlans_C();
            CalculateFutureData_Hanlevel2();
            Calculate_HuangJueWan();
            Calculate_QinJiaGang();
            CalculateFutureData_LiShuWan();
        }

        // ★ 高二级站区数据：(昨日值 + 3日均值) / 2
        public static void Calculate_Gaoerji_ZoneWaterUsageForPlans()
        {
            // Index h is a slot position in Plan_B, not a clock hour, and entries past
            // Plan_B.SliceCount stay 0. Plan_B must be non-null because its SliceCount is read
            // without a check.
            var 小时基准用水量 = new double[24];
            for (int h = 0; h < 24 && h < DataCube.Future.Plan_B.SliceCount; h++)
            {
                var baseSlice = DataCube.Future.Plan_B[h];
                if (baseSlice == null) { 小时基准用水量[h] = 0; continue; }

                // The selector reads ZoneWaterUsage of SecondLevel Stations[0] and falls back to 0
                // when any link in the chain is null. MovingAverage decides which past slices it
                // is applied to.
                double 昨日值 = MovingAverage.GetYesterdayValue(
                   baseSlice,
                   s => s?.Group?.CompanyList?[0]?
                            .WaterFactoryList?[0]?.PumpStationChain?[0]?
                            .SecondLevel?.Stations?[0]?.ZoneWaterUsage ?? 0);
                double 均值 = MovingAverage.Get3DayAverage(
                   baseSlice,
                   s => s?.Group?.CompanyList?[0]?
                            .WaterFactoryList?[0]?.PumpStationChain?[0]?
                            .SecondLevel?.Stations?[0]?.ZoneWaterUsage ?? 0);
                // For example, yesterday at 4000 and an average of 3600 give 3800.
                小时基准用水量[h] = (昨日值 + 均值) / 2.0;
            }

            // The same array is written into all five plans, including Plan_B itself, which
            // supplied the base slices.
            ApplyToPlan(DataCube.Future.Plan_B, "Plan_B", 小时基准用水量);
            ApplyToPlan(DataCube.Future.Plan_C, "Plan_C", 小时基准用水量);
            ApplyToPlan(DataCube.Future.Plan_D, "Plan_D", 小时基准用水量);
            ApplyToPlan(DataCube.Future.Plan_E, "Plan_E", 小时基准用水量);
            ApplyToPlan(DataCube.Future.Plan_F, "Plan_F", 小时基准用水量);
        }
        /// <summary>
        /// Maps by position, so slot i takes entry i % 24 and slot 25 reuses entry 1. The clock
        /// hour of the slot is never consulted, so this relies on each plan's slots lining up with
        /// Plan_B's first 24. A null plan is ignored, and slots without the station are skipped.
        /// </summary>
        private static void ApplyToPlan(TimeManager plan, string planName, double[] 小时基准用水量)
        {
            if (plan == null) return;
            for (int i = 0; i < plan.SliceCount; i++)
            {
                var station = plan[i]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .SecondLevel?.Stations?[0];
                if (station != null)
                    station.ZoneWaterUsage = 小时基准用水量[i % 24];
            }
        }



        // ============================================================
        // ★ 第二个函数：昨日值
        // ============================================================
        public static void Calculate_Gaoerji_ZoneWaterUsageForPlans_B()
        {
            var 小时基准用水量 = new double[24];
            for (int h = 0; h < 24 && h < DataCube.Future.Plan_B.SliceCount; h++)
            {
                var baseSlice = DataCube.Future.Plan_B[h];
                if (baseSlice == null) { 小时基准用水量[h] = 0; continue; }

                double 昨日值 = MovingAverage.GetYesterdayValue(
                    baseSlice,
                    s => s?.Group?.CompanyList?[0]?
                            .WaterFactoryList?[0]?.PumpStationChain?[0]?
                            .SecondLevel?.Stations?[0]?.ZoneWaterUsage ?? 0);

                // This variant uses yesterday's value alone, with no averaging.
                小时基准用水量[h] = 昨日值;
            }

            ApplyToPlan_B(DataCube.Future.Plan_B, "Plan_B", 小时基准用水量);
            ApplyToPlan_B(DataCube.Future.Plan_C, "Plan_C", 小时基准用水量);
            ApplyToPlan_B(DataCube.Future.Plan_D, "Plan_D", 小时基准用水量);
            ApplyToPlan_B(DataCube.Future.Plan_E, "Plan_E", 小时基准用水量);
            ApplyToPlan_B(DataCube.Future.Plan_F, "Plan_F", 小时基准用水量);


        }

        /// <summary>
        /// Uses the same position mapping as ApplyToPlan but writes into ZoneWaterUsage_B.
        /// </summary>
        private static void ApplyToPlan_B(TimeManager 计划, string planName, double[] 小时基准用水量)
        {
            if (计划 == null) return;
            for (int i = 0; i < 计划.SliceCount; i++)
            {
                var station = 计划[i]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .SecondLevel?.Stations?[0];
                if (station != null)
                    station.ZoneWaterUsage_B = 小时基准用水量[i % 24];
            }
        }

        public static void Calculate_Gaoerji_ZoneWaterUsageForPlans_C()
        {
            var 小时基准用水量 = new double[24];
            for (int h = 0; h < 24 && h < DataCube.Future.Plan_B.SliceCount; h++)
            {
                var baseSlice = DataCube.Future.Plan_B[h];
                if (baseSlice == null) { 小时基准用水量[h] = 0; continue; }

                double 昨日值 = MovingAverage.GetYesterdayValue(
                    baseSlice,
                    s => s?.Group?.CompanyList?[0]?
                            .WaterFactoryList?[0]?.PumpStationChain?[0]?
                            .SecondLevel?.Stations?[0]?.ZoneWaterUsage ?? 0);

                // Last year's hourly profile replaces the three-day average in this variant. It is
                // read at the slot's clock hour and only blended in when it is above zero;
                // otherwise yesterday's value is used alone. For 08:00 with yesterday at 5000,
                // (5000 + 5360) / 2 = 5180.
                int 钟点 = baseSlice.DataTime.Hour;
                // The table holds keys 0 to 23, so every clock hour is found. The 0 fallback only
                // matters if rows are removed, and it then makes the value equal yesterday's
                // alone.
                double 去年值 = 去年用户用水量.ContainsKey(钟点) ? 去年用户用水量[钟点] : 0;
                if (去年值 > 0)
                    小时基准用水量[h] = (昨日值 + 去年值) / 2.0;
                else
                    小时基准用水量[h] = 昨日值;
            }

            ApplyToPlan_C(DataCube.Future.Plan_B, "Plan_B", 小时基准用水量);
            ApplyToPlan_C(DataCube.Future.Plan_C, "Plan_C", 小时基准用水量);
            ApplyToPlan_C(DataCube.Future.Plan_D, "Plan_D", 小时基准用水量);
            ApplyToPlan_C(DataCube.Future.Plan_E, "Plan_E", 小时基准用水量);
            ApplyToPlan_C(DataCube.Future.Plan_F, "Plan_F", 小时基准用水量);
        }

        /// <summary>
        /// Uses the same position mapping as ApplyToPlan but writes into ZoneWaterUsage_C. Note
        /// that the array is indexed by Plan_B position, while the last-year value was picked by
        /// that slot's clock hour.
        /// </summary>
        private static void ApplyToPlan_C(TimeManager 计划, string planName, double[] 小时基准用水量)
        {
            if (计划 == null) return;
            for (int i = 0; i < 计划.SliceCount; i++)
            {
                var station = 计划[i]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .SecondLevel?.Stations?[0];
                if (station != null)
                    station.ZoneWaterUsage_C = 小时基准用水量[i % 24];
            }
        }

        // ============================================================
        // ★ 汉渝路 OutletFlowRate 计算
        //   逻辑：
        //     计划时刻 h ∈ [0, 23]
        //     过去 k 天同小时 = hour(past_k) = h (因为 past slice 的 DataTime.Hour = h)
        //     返回时刻 = h
        //   - 参考均值 = 近3天对应时刻值取平均
        //   - 参考昨日 = 昨天对应时刻的实测值
        //   - 最终预测 = 参考均值×0.5 + 参考昨日×0.5
        // ============================================================
        public static void CalculateFutureData_Hanlevel2()
        {
            // Debug.WriteLine is compiled in only when DEBUG is defined, so release builds log
            // nothing here.
            Debug.WriteLine("[汉渝路 ZoneWaterUsage] 开始计算(3日均值+昨日同时)");

            double[] 均值数组 = new double[24];
            double[] 昨日数组 = new double[24];
            // Only the hour of BaseTime is used, and its minutes are ignored.
            int 当前基准小时 = DataCube.BaseTime.Hour;

            // ── Step 1: 计算 24 小时的三日均值 + 昨日值 ──
            //   过去第 k 天(k=1,2,3)同小时 = h
            //   索引 = -k*24 + (h - 当前基准小时)
            for (int h = 0; h < 24; h++)
            {
                // ★ 近3天均值：过去第1/2/3天的同小时（过去7点就是7点）
                double sum = 0;
                int cnt = 0;
                for (int k = 1; k <= 3; k++)
                {
                    // The offset is counted back from the base hour. For example, with base hour
                    // 10, h=7 and k=1 give -27, h=15 and k=1 give -19, and h=7 and k=3 give -75.
                    // Because h minus the base hour lies in -23..23, k=1 always falls in -47..-1
                    // and k=3 in -95..-49, so only history is read.
                    int idx = -k * 24 + (h - 当前基准小时);
                    // When the cast fails or the slice is missing, st is null and that day simply
                    // does not count.
                    var past = DataCube.History[idx];
                    var st = past?.Group?.CompanyList?[0]?
                        .WaterFactoryList?[0]?.PumpStationChain?[0]?
                        .SecondLevel?.Stations?[1] as StationLevel_2_Hanlevel2;
                    // Zero or negative readings are skipped rather than averaged in as zero, so
                    // cnt counts only the days with a positive reading.
                    if (st != null && st.OutletFlowRate > 0)
                    {
                        sum += st.OutletFlowRate;
                        cnt++;
                    }
                }
                // For example, readings of 1200, 0 and 900 give cnt 2 and a mean of 1050. With no
                // positive reading at all the mean is 0.
                均值数组[h] = cnt > 0 ? sum / cnt : 0;

                // ★ 昨日同时刻（过去第1天的同小时）
                var yesterdaySlice = DataCube.History[-24 + (h - 当前基准小时)];
                // This uses the same offset as k=1 above. A missing or non-positive reading falls
                // back to the mean, so the blend then equals the mean alone.
                var stYs = yesterdaySlice?.Group?.CompanyList?[0]?
                    .WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .SecondLevel?.Stations?[1] as StationLevel_2_Hanlevel2;
                昨日数组[h] = stYs?.OutletFlowRate > 0 ? stYs.OutletFlowRate : 均值数组[h];
            }

            // ── Step 2: ★ 最终预测值 = 均值×0.5 + 昨日×0.5 ──
            double[] 预测数组 = new double[24];
            for (int h = 0; h < 24; h++)
            {
                // For example, a mean of 1050 and a yesterday value of 1200 give 1125.
                预测数组[h] = 均值数组[h] * 0.5 + 昨日数组[h] * 0.5;
                if (预测数组[h] < 0) 预测数组[h] = 0; // 安全截断（确保非负）
            }

            // ── Step 3: 写入方案 ──
            ApplyToPlan_Hanlevel2(DataCube.Future.Plan_B, "Plan_B", 预测数组);
            ApplyToPlan_Hanlevel2(DataCube.Future.Plan_C, "Plan_C", 预测数组);
            ApplyToPlan_Hanlevel2(DataCube.Future.Plan_D, "Plan_D", 预测数组);
            ApplyToPlan_Hanlevel2(DataCube.Future.Plan_E, "Plan_E", 预测数组);
            ApplyToPlan_Hanlevel2(DataCube.Future.Plan_F, "Plan_F", 预测数组);
        }

        /// <summary>
        /// 将计算结果写入方案 Plan 的每一个时间槽
        /// </summary>
        private static void ApplyToPlan_Hanlevel2(
            TimeManager plan, string planName, double[] prediction)
        {
            // Unlike ApplyToPlan, this maps by each slot's clock hour, so a plan that starts
            // mid-day still gets the values for matching hours. Slots sharing an hour on different
            // days get the same value.
            if (plan == null) return;
            for (int i = 0; i < plan.SliceCount; i++)
            {
                var slice = plan[i];
                if (slice == null) continue;

                int planHour = slice.DataTime.Hour;
                // DataTime.Hour is always 0–23, so the index stays inside the 24-entry array.
                double val = prediction[planHour];

                var station = slice?.Group?.CompanyList?[0]?
                    .WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .SecondLevel?.Stations?[1] as StationLevel_2_Hanlevel2;
                if (station != null)
                {
                    // Only TargetFlow is written, and this station's ZoneWaterUsage is left as it
                    // was.
                    station.TargetFlow = val;
                }
            }
        }







        /// <summary>
        /// Follows the same pipeline as the first high-level zone step, but reads and writes
        /// ThirdLevel Stations[0]. It blends yesterday's value with the three-day average and
        /// writes TargetFlow instead of ZoneWaterUsage.
        /// </summary>
        public static void Calculate_HuangJueWan()
        {
            // 读 3 级站 Stations[0] 的 OutletFlowRate
            var 小时基准用水量 = new double[24];
            // As in the zone steps, Plan_B must be non-null, and index h is a Plan_B slot
            // position.
            for (int h = 0; h < 24 && h < DataCube.Future.Plan_B.SliceCount; h++)
            {
                var baseSlice = DataCube.Future.Plan_B[h];
                if (baseSlice == null) { 小时基准用水量[h] = 0; continue; }

                double 昨日值 = MovingAverage.GetYesterdayValue(
                baseSlice,
                s => s?.Group?.CompanyList?[0]?
                        .WaterFactoryList?[0]?.PumpStationChain?[0]?
                        .ThirdLevel?.Stations?[0]?.OutletFlowRate ?? 0);
                double 均值 = MovingAverage.Get3DayAverage(
                baseSlice,
                s => s?.Group?.CompanyList?[0]?
                        .WaterFactoryList?[0]?.PumpStationChain?[0]?
                        .ThirdLevel?.Stations?[0]?.OutletFlowRate ?? 0);
                // For example, yesterday at 800 and an average of 700 give 750.
                小时基准用水量[h] = (昨日值 + 均值) / 2.0;
            }

            ApplyTo_Huangjuewan(DataCube.Future.Plan_B, "Plan_B", 小时基准用水量);
            ApplyTo_Huangjuewan(DataCube.Future.Plan_C, "Plan_C", 小时基准用水量);
            ApplyTo_Huangjuewan(DataCube.Future.Plan_D, "Plan_D", 小时基准用水量);
            ApplyTo_Huangjuewan(DataCube.Future.Plan_E, "Plan_E", 小时基准用水量);
            ApplyTo_Huangjuewan(DataCube.Future.Plan_F, "Plan_F", 小时基准用水量);
        }

        /// <summary>
        /// Maps by position (i % 24), not by clock hour, and skips slots whose Stations[0] is not a
        /// StationLevel_3_HuangJuewan.
        /// </summary>
        private static void ApplyTo_Huangjuewan(
            TimeManager plan, string planName, double[] 小时基准用水量)
        {
            if (plan == null) return;
            for (int i = 0; i < plan.SliceCount; i++)
            {
                var station = plan[i]?.Group?.CompanyList?[0]?
                    .WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .ThirdLevel?.Stations?[0] as StationLevel_3_HuangJuewan;
                if (station != null)
                {
                    station.TargetFlow = 小时基准用水量[i % 24];
                }
            }
        }



        /// <summary>
        /// Follows the same blend as Calculate_HuangJueWan, but on ThirdLevel Stations[2], writing
        /// its TargetFlow.
        /// </summary>
        public static void CalculateFutureData_LiShuWan()
        {
            // 读 3 级站 Stations[2] 的 OutletFlowRate（出口总流量）

            var 小时基准水量 = new double[24];
            for (int h = 0; h < 24 && h < DataCube.Future.Plan_B.SliceCount; h++)
            {
                var baseSlice = DataCube.Future.Plan_B[h];
                if (baseSlice == null) { 小时基准水量[h] = 0; continue; }

                double 昨日值 = MovingAverage.GetYesterdayValue(
                    baseSlice,
                    s => s?.Group?.CompanyList?[0]?
                            .WaterFactoryList?[0]?.PumpStationChain?[0]?
                            .ThirdLevel?.Stations?[2]?.OutletFlowRate ?? 0);
                double 均值 = MovingAverage.Get3DayAverage(
                    baseSlice,
                    s => s?.Group?.CompanyList?[0]?
                            .WaterFactoryList?[0]?.PumpStationChain?[0]?
                            .ThirdLevel?.Stations?[2]?.OutletFlowRate ?? 0);
                // For example, yesterday at 300 and an average of 500 give 400.
                小时基准水量[h] = (昨日值 + 均值) / 2.0;
            }

            ApplyTo(DataCube.Future.Plan_B, "Plan_B", 小时基准水量);
            ApplyTo(DataCube.Future.Plan_C, "Plan_C", 小时基准水量);
            ApplyTo(DataCube.Future.Plan_D, "Plan_D", 小时基准水量);
            ApplyTo(DataCube.Future.Plan_E, "Plan_E", 小时基准水量);
            ApplyTo(DataCube.Future.Plan_F, "Plan_F", 小时基准水量);
        }

        /// <summary>
        /// Maps by position (i % 24) and skips slots whose Stations[2] is not a
        /// StationLevel_3_LiShuWan.
        /// </summary>
        private static void ApplyTo(TimeManager plan, string planName, double[] 小时基准水量)
        {
            if (plan == null) return;
            for (int i = 0; i < plan.SliceCount; i++)
            {
                var station = plan[i]?.Group?.CompanyList?[0]?
                    .WaterFactoryList?[0]?.PumpStationChain?[0]?
                    .ThirdLevel?.Stations?[2] as StationLevel_3_LiShuWan;
                if (station != null)
                {
                    station.TargetFlow = 小时基准水量[i % 24];
                }
            }
        }





        /// <summary>
        /// 计算琴家岗区域用水量与目标流量：昨日同时刻×0.5 + 近3天均值×0.5，
        /// 写入后按组合初始化末端压力
        /// </summary>
        public static void Calculate_QinJiaGang()
        {


            var 小时基准用水量 = new double[24];
            // Mirrors the first-level flow calculation of CalculateFutureData_Hanlevel2, but reads
            // ThirdLevel Stations[1] and uses the same history offsets from the base hour.
            int 当前基准小时 = DataCube.BaseTime.Hour;

            // 近3天均值：过去第1/2/3天同小时
            // 索引 = -k*24 + (h - 当前基准小时)，保证 h=0 时过去第1天的同小时=0
            for (int h = 0; h < 24; h++)
            {
                double 近3天累计 = 0;
                int 天数 = 0;
                for (int k = 1; k <= 3; k++)
                {
                    // For example, with base hour 0, h=0 and k=2 give -48, which is 48 hours back
                    // and lands on hour 0 again.
                    int 索引 = -k * 24 + (h - 当前基准小时);
                    var past = DataCube.History[索引];
                    var st = past?.Group?.CompanyList?[0]?
                             .WaterFactoryList?[0]?.PumpStationChain?[0]?
                             .ThirdLevel?.Stations?[1]as StationLevel_3_QinJiaGang;
                    // Only positive readings count, so 天数 ranges from 0 to 3.
                    if (st != null && st.OutletFlowRate > 0)
                    {
                        近3天累计 += st.OutletFlowRate;
                        天数++;
                    }
                }
                // For example, readings of 600, 0 and 0 give 天数 1 and an average of 600.
                double 近3天平均 = 天数 > 0 ? 近3天累计 / 天数 : 0;

                // 昨日同时刻
                var 昨日切片 = DataCube.History[-24 + (h - 当前基准小时)];
                var 昨日站 = 昨日切片?.Group?.CompanyList?[0]?
                          .WaterFactoryList?[0]?.PumpStationChain?[0]?
                          .ThirdLevel?.Stations?[1]as StationLevel_3_QinJiaGang;
                // A missing or non-positive yesterday reading falls back to the three-day average.
                double 昨日出水量 = 昨日站?.OutletFlowRate > 0
                    ? 昨日站.OutletFlowRate
                    : 近3天平均;

                // For example, with yesterday at 0 and an average of 800, the fallback makes both
                // terms 800, so the result is 800.
                小时基准用水量[h] = 昨日出水量 * 0.5 + 近3天平均 * 0.5;
                if (小时基准用水量[h] < 0) 小时基准用水量[h] = 0;
            }

            ApplyToPlan_Qinjiagang(DataCube.Future.Plan_B, "Plan_B", 小时基准用水量);
            ApplyToPlan_Qinjiagang(DataCube.Future.Plan_C, "Plan_C", 小时基准用水量);
            ApplyToPlan_Qinjiagang(DataCube.Future.Plan_D, "Plan_D", 小时基准用水量);
            ApplyToPlan_Qinjiagang(DataCube.Future.Plan_E, "Plan_E", 小时基准用水量);
            ApplyToPlan_Qinjiagang(DataCube.Future.Plan_F, "Plan_F", 小时基准用水量);


            // The end pressure depends only on the station's Combo and the slot hour, not on the
            // flows just computed.
            InitializeEndPressureForPlan(DataCube.Future.Plan_B);
            InitializeEndPressureForPlan(DataCube.Future.Plan_C);
            InitializeEndPressureForPlan(DataCube.Future.Plan_D);
            InitializeEndPressureForPlan(DataCube.Future.Plan_E);
            InitializeEndPressureForPlan(DataCube.Future.Plan_F);

        }

        private static void ApplyToPlan_Qinjiagang(TimeManager plan, string planName, double[] 小时基准用水量)
        {
            if (plan == null) return;
            for (int i = 0; i < plan.SliceCount; i++)
            {
                var slice = plan[i];
                if (slice == null) continue;

                // Maps by clock hour, like ApplyToPlan_Hanlevel2, so the array index is a real
                // hour.
                int planHour = slice.DataTime.Hour;
                var station = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?
                                .PumpStationChain?[0]?.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;
                if (station != null)
                {
                    // The same forecast goes into both ZoneWaterUsage and TargetFlow.
                    station.ZoneWaterUsage = 小时基准用水量[planHour];
                    station.TargetFlow = 小时基准用水量[planHour];
                }
            }
        }



        // ===================================================================================
        private static readonly Dictionary<int, double> 去年用户用水量 = new Dictionary<int, double>
        {
            {0,4005},{1,2569},{2,2020},{3,1609},{4,1551},{5,1702},
            {6,2366},{7,4546},{8,5360},{9,5491},{10,5621},{11,5557},
            {12,5535},{13,5469},{14,4559},{15,4173},{16,4247},{17,4687},
            {18,5040},{19,5502},{20,5405},{21,6954},{22,7396},{23,6377}
        };
    }
}

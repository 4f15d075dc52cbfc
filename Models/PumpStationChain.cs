/*
 * Models a three-level water supply chain. It holds the first, second and third supply levels, the
 * pipe network and the clear-water pool system, and it works out flow, unit-count, demand and
 * pressure figures from their stations each time they are read. SystemStatus reads the current
 * deep-well station, its PLC and the GaoErji0 pool to suggest adding or removing units.
 * Future24HoursStatus walks up to 24 slices of DataCube.Future.Plan_F and finds the chain inside
 * each slice at the same address DeviceAddress names. It prints one row per slice, then a
 * control-point block and a totals block, built with private helpers that format the PLC schedule,
 * pool level notes and shortened text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelleTra.Tools;

namespace MelleTra.Models
{
    public class PumpStationChain
    {
        [DisplayName("清水池系统")]
        [Browsable(false)]
        public WaterPoolSystem WaterPools { get; set; }

        /// <summary>
        /// This fixed, read-only path is the same CompanyList[0] / WaterFactoryList[0] /
        /// PumpStationChain[0] route that the forecast code follows inside each plan slice.
        /// </summary>
        [DisplayName("设备地址")]
        public string DeviceAddress { get; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0]";

        [DisplayName("一级供水")]
        [Browsable(false)]
        public Station_Level FirstLevel { get; set; } = new Station_Level { Name = "一级供水" };

        [DisplayName("二级供水")]
        [Browsable(false)]
        public Station_Level SecondLevel { get; set; } = new Station_Level { Name = "二级供水" };

        [DisplayName("三级供水")]
        [Browsable(false)]
        public Station_Level ThirdLevel { get; set; } = new Station_Level { Name = "三级供水" };

        [DisplayName("管网监测")]
        [Browsable(false)]
        public PipeNetworkSystem PipeNetwork { get; set; } = new PipeNetworkSystem();
        [Browsable(false)]
        [DisplayName("供水链名称")]
        public string ChainName { get; set; } = string.Empty;
        [Browsable(false)]
        [DisplayName("链描述")]
        public string ChainDescription { get; set; } = string.Empty;

        [Browsable(false)]
        public WaterPoolBase[] WaterPoolList { get; set; } = Array.Empty<WaterPoolBase>();

        [DisplayName("当前河床水位")]
        public double RiverWaterLevel { get; set; } = 170.0;

        [Browsable(false)]
        public WaterPoolBase[] FirstLevelWaterPoolList { get; set; } = Array.Empty<WaterPoolBase>();

        [Browsable(false)]
        public WaterPoolBase[] SecondLevelWaterPoolList { get; set; } = Array.Empty<WaterPoolBase>();

        [Browsable(false)]
        public WaterPoolBase[] ThirdLevelWaterPoolList { get; set; } = Array.Empty<WaterPoolBase>();

        [Browsable(false)]
        public PumpStationChain()
        {
            // The three levels are assigned before the pool system is built, so they are already
            // in place when the chain passes itself to WaterPoolSystem.
            FirstLevel = new Station_Level { Name = "一级供水" };
            SecondLevel = new Station_Level { Name = "二级供水" };
            ThirdLevel = new Station_Level { Name = "三级供水" };
            WaterPools = new WaterPoolSystem(this);
        }

        #region 计算属性

        /// <summary>
        /// Each level total sums the OutletFlowRate of that level's stations; a null level or
        /// station list gives 0 rather than an exception.
        /// </summary>
        [DisplayName("一级供水量")]
        public double FirstLevelTotalFlow => FirstLevel?.Stations?.Sum(p => p.OutletFlowRate) ?? 0;

        [DisplayName("二级供水量")]
        public double SecondLevelTotalFlow => SecondLevel?.Stations?.Sum(p => p.OutletFlowRate) ?? 0;

        /// <summary>
        /// This is the outflow of the second second-level station minus the pipe network's
        /// YangShuangLuFlowRate; for example, 1200 − 300 gives 900.
        /// </summary>
        [DisplayName("外厂供水量")]
        public double ExternalWaterSupply => (SecondLevel?.Stations?[1]?.OutletFlowRate ?? 0) - (PipeNetwork?.YangShuangLuFlowRate ?? 0);

        [DisplayName("三级供水量")]
        public double ThirdLevelTotalFlow => ThirdLevel?.Stations?.Sum(p => p.OutletFlowRate) ?? 0;

        /// <summary>
        /// This is the first second-level station's zone usage plus the third-level target, less
        /// the external supply: with 800, 1500 and 900 it is 800 + 1500 − 900 = 1400.
        /// </summary>
        [DisplayName("二级目标水量")]
        public double SecondLevelDemand => (SecondLevel?.Stations?[0]?.ZoneWaterUsage ?? 0) + ThirdLevelDemand - ExternalWaterSupply;

        [DisplayName("三级目标水量")]
        public double ThirdLevelDemand => ThirdLevel?.Stations?.Sum(p => p.TargetFlow) ?? 0;

        /// <summary>
        /// Running unit counts are summed as doubles, so TotalRunningUnits below is also a double.
        /// </summary>
        [DisplayName("一级运行机组数")]
        public double FirstLevelRunningUnits => FirstLevel?.Stations?.Sum(p => p.RunningUnits) ?? 0;

        [DisplayName("二级运行机组数")]
        public double SecondLevelRunningUnits => SecondLevel?.Stations?.Sum(p => p.RunningUnits) ?? 0;

        [DisplayName("三级运行机组数")]
        public double ThirdLevelRunningUnits => ThirdLevel?.Stations?.Sum(p => p.RunningUnits) ?? 0;

        [DisplayName("一级到二级流量差")]
        [Browsable(false)]
        public double FirstToSecondDifference => FirstLevelTotalFlow - SecondLevelTotalFlow;

        /// <summary>
        /// Unlike the station sums above, this uses each level's own TotalFlow property.
        /// </summary>
        [DisplayName("二级到三级流量差")]
        [Browsable(false)]
        public double SecondToThirdDifference => (SecondLevel?.TotalFlow ?? 0) - (ThirdLevel?.TotalFlow ?? 0);

        [DisplayName("总运行台数")]
        public double TotalRunningUnits => FirstLevelRunningUnits + SecondLevelRunningUnits + ThirdLevelRunningUnits;

        [DisplayName("二级管网末端压力")]
        [Browsable(false)]
        public double SecondLevelEndPressure
        {
            get
            {
                // Count is checked before indexing, and a null level or list makes the lifted
                // comparison false, which gives 0.
                double pressure80 = ThirdLevel?.Stations?.Count > 1 ? ThirdLevel.Stations[1]?.InletPressure ?? 0 : 0;
                double pressure81 = ThirdLevel?.Stations?.Count > 0 ? ThirdLevel.Stations[0]?.InletPressure ?? 0 : 0;
                // The second third-level station's inlet pressure is preferred, and the first is
                // used only when the second is not positive; 0 and 0.32 give 0.32, while a
                // negative fallback is clamped to 0.
                double validPressure = pressure80 > 0 ? pressure80 : pressure81;
                return validPressure > 0 ? validPressure : 0;
            }
        }

        [DisplayName("系统综合状态")]
        public string SystemStatus
        {
            get
            {
                // 一级（深井）
                var firstpump = FirstLevel?.Stations?[0] as Station_Shenjing;
                // The `as` casts yield null when a station, pool or PLC is of another type, and
                // every read then falls back to 0.
                int runningFirst = (int)(firstpump?.RunningUnits ?? 0);
                double flowFirst = firstpump?.OutletFlowRate ?? 0;

                // 高二级水厂（二级）
                var secondpump = SecondLevel?.Stations?[0] as Station_Gaoerji;
                int runningSecond = (int)(secondpump?.RunningUnits ?? 0);
                double flowSecond = secondpump?.OutletFlowRate ?? 0;

                // 高二级水池水位
                var wp = WaterPools?.GaoErji0 as WaterPool_GaoErji0;
                double currentLevel = wp?.LiquidLevel ?? 0;
                double dynamicChange = wp?.LiquidLevelChange ?? 0;
                double minLevel = wp?.MinLevel ?? 0;
                double maxLevel = wp?.MaxLevel ?? 0;

                // PLC控制参数
                var plc1 = firstpump?.PLC_01 as Station_Shenjing_PLC_1;
                double targetLevel = plc1?.TargetLevel ?? 0;
                double deadZone = plc1?.LevelDeadZone ?? 0;

                // 水位预测
                double predictedSecondLevel = currentLevel + dynamicChange;
                // The predicted level is the current level plus its hourly change; the higher and
                // the lower of the two are both tested against the dead band.
                double predictedCombined = Math.Max(currentLevel, predictedSecondLevel);
                double predictedCombinedLow = Math.Min(currentLevel, predictedSecondLevel);

                // 调度建议
                string recommendation = "保持";
                // Adding units is checked first. With target 3.00 and dead zone 0.20, current 2.90
                // and change −0.15 give low 2.75 < 2.80, so 需要加车; current 3.10 and change +0.15
                // give high 3.25 > 3.20, so 需要减车; anything inside the band stays 保持.
                if (predictedCombinedLow < targetLevel - deadZone)
                    recommendation = "需要加车";
                else if (predictedCombined > targetLevel + deadZone)
                    recommendation = "需要减车";

                // 数据时间
                string dataTimeInfo = SliceTime.Effective.ToString("HH:mm");

                // The change format puts a sign on non-zero values, so 0.15 prints as "+0.15" and
                // −0.15 as "-0.15", and zero prints as "0.00".
                return $"[{dataTimeInfo}] 深井: {runningFirst}台 {flowFirst:F0}m³/h | " +
                       $"高二级: {runningSecond}台 {flowSecond:F0}m³/h | " +
                       $"水位: {currentLevel:F2}m ({dynamicChange:+0.00;-0.00;0.00})m/h | " +
                       $"阈值: {minLevel:F1}~{maxLevel:F1} | " +
                       $"目标: {targetLevel:F2}m | " +
                       $"预测: {predictedSecondLevel:F2}m | " +
                       $"决策(高/低): {predictedCombined:F2}/{predictedCombinedLow:F2} | " +
                       $"死区: {deadZone:F2} | " +
                       $"建议: {recommendation}";
            }
        }

        [DisplayName("未来24小时调度状态")]
        public string Future24HoursStatus
        {
            get
            {
                // This is the forecast plan; without it no rows or totals are produced.
                TimeManager? Plan = DataCube.Future.Plan_F;

                if (Plan == null)
                    return "无未来数据";

                int offset = 0;

                var result = new System.Text.StringBuilder();
                // At most 24 slices are read, fewer when the plan holds less, and offset is added
                // to each index.
                int sliceCount = Math.Min(24, Plan.SliceCount);
                // 统计变量
                double totalWater_Shenjing = 0;
                double totalWater_Gaoerji = 0;
                double totalWater_QinJiaGang = 0;
                double totalEnergy_Shenjing = 0;
                double totalEnergy_Gaoerji = 0;
                double totalEnergy_QinJiaGang = 0;
                double totalCost_Shenjing = 0;
                double totalCost_Gaoerji = 0;
                double totalCost_QinJiaGang = 0;
                int targetTotalCount = 0;

                for (int i = 0; i < sliceCount; i++)
                {
                    int currentIndex = offset + i;
                    var slice = Plan[currentIndex];
                    // A missing slice, or a slice without a chain at this address, is skipped, so
                    // it adds no row and nothing to the totals.
                    if (slice == null) continue;

                    var chain = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    if (chain == null) continue;

                    // 一级（深井）
                    var pump0 = chain.FirstLevel?.Stations?[0] as Station_Shenjing;
                    double water0 = pump0?.OutletFlowRate ?? 0;
                    string combo0 = pump0?.Combo ?? "0";
                    double energy0 = pump0?.SimulatedPowerUsage ?? 0;
                    double cost0 = pump0?.CurrentElectricityCost ?? 0;
                    var plc = pump0?.PLC_01 as Station_Shenjing_PLC_1;

                    // 二级（高二级）
                    var pump1 = chain.SecondLevel?.Stations?[0] as Station_Gaoerji;
                    double water1 = pump1?.OutletFlowRate ?? 0;
                    string combo1 = pump1?.Combo ?? "0";
                    double energy1 = pump1?.SimulatedPowerUsage ?? 0;
                    double cost1 = pump1?.CurrentElectricityCost ?? 0;

                    // 三级（lanmelio）
                    var pump2 = chain.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;
                    // The third-level figures come from the second third-level station, and only
                    // when it is a StationLevel_3_QinJiaGang; otherwise flow, energy and cost read
                    // 0 and the combo reads "0".
                    double water2 = pump2?.OutletFlowRate ?? 0;
                    string combo2 = pump2?.Combo ?? "0";
                    double energy2 = pump2?.SimulatedPowerUsage ?? 0;
                    double cost2 = pump2?.CurrentElectricityCost ?? 0;

                    // 水池水位（高二级）
                    var gaoErji = chain.WaterPools?.GaoErji0;
                    double waterLevel1 = gaoErji?.LiquidLevel ?? 0;
                    double minLevel = gaoErji?.MinLevel ?? 0;
                    double maxLevel = gaoErji?.MaxLevel ?? 0;

                    // 电价
                    double price = plc?.CurrentElectricityPrice ?? 0;

                    // 输出当前时段
                    string timePart = slice.DataTime.ToString("HH:mm");
                    // Price comes from the deep-well PLC, so a slice without that PLC shows price
                    // 0 and 无PLC.
                    string plcRow = 格式化排班摘要(plc);
                    string levelNote = 格式化水位标注(plc, waterLevel1, minLevel, maxLevel);
                    result.AppendLine($"{timePart} | 深井 {combo0} {water0:F0}m³ | 高二级 {combo1} {water1:F0}m³ | lanmelio {combo2} {water2:F0}m³ | 水位 {levelNote} | 电价 {price:F2} | {plcRow}");

                    // 累计统计
                    totalWater_Shenjing += water0;
                    // Water, energy and cost are summed per station across all printed slices to
                    // fill the totals block.
                    totalWater_Gaoerji += water1;
                    totalWater_QinJiaGang += water2;
                    totalEnergy_Shenjing += energy0;
                    totalEnergy_Gaoerji += energy1;
                    totalEnergy_QinJiaGang += energy2;
                    totalCost_Shenjing += cost0;
                    totalCost_Gaoerji += cost1;
                    totalCost_QinJiaGang += cost2;
                    targetTotalCount = (int)(plc?.TargetTotalCount ?? 0);
                }

                // 输出统计结果
                result.Append(生成控制点水位汇总(Plan));
                // The totals block follows the control-point block, which is empty when no slice
                // qualifies.
                result.Append("\r\n---------- 合计 ----------\r\n");
                result.AppendLine($"深井: 水量{totalWater_Shenjing:F0}m³ | 电量{totalEnergy_Shenjing:F0}kWh | 电费{totalCost_Shenjing:F2}元");
                result.AppendLine($"高二级: 水量{totalWater_Gaoerji:F0}m³ | 电量{totalEnergy_Gaoerji:F0}kWh | 电费{totalCost_Gaoerji:F2}元");
                result.AppendLine($"lanmelio: 水量{totalWater_QinJiaGang:F0}m³ | 电量{totalEnergy_QinJiaGang:F0}kWh | 电费{totalCost_QinJiaGang:F2}元");
                result.Append($"总计: 水量{totalWater_Gaoerji:F0}m³ | " +
                              $"电量{totalEnergy_Shenjing + totalEnergy_Gaoerji + totalEnergy_QinJiaGang:F0}kWh | " +
                              $"电费{totalCost_Shenjing + totalCost_Gaoerji + totalCost_QinJiaGang:F2}元");

                return result.ToString();
            }
        }

        /// <summary>
        /// Returns "无PLC" when there is no PLC. Otherwise it gives the success text, the final
        /// running count, RegulatingTarget cast to int as the step, and the schedule message
        /// shortened to 190 characters.
        /// </summary>
        private static string 格式化排班摘要(PLCBase_1? plc)
        {
            if (plc == null) return "无PLC";
            string ok = plc.IsScheduleSuccessful ? "成功" : "不成功";
            // 排班摘要在截断前移除换行，便于单行表格展示
            string msg = 缩短文本(plc.ScheduleMessage, 190);
            int step = (int)plc.RegulatingTarget;
            return $"{ok} 决策{plc.FinalRunningCount}台 步长{step} | {msg}";
        }

        /// <summary>
        /// Adds an overflow mark above the maximum level or an empty mark below the minimum. For a
        /// control point with a positive target it shows the signed gap and whether it lies within
        /// the dead zone: level 3.15, target 3.00 and dead zone 0.20 give "Δ+.15 达标", and a gap
        /// equal to the dead zone still counts. Other positive targets get an arrow, and with no
        /// target the level is shown alone.
        /// </summary>
        private static string 格式化水位标注(PLCBase_1? plc, double 水位, double 最低水位, double 最高水位)
        {
            bool isControl = plc?.IsControlPoint ?? false;
            double target = plc?.TargetLevel ?? 0;
            string prefix = "";
            if (水位 > 最高水位) prefix = " ⚠溢";
            else if (水位 < 最低水位) prefix = " ⚠空";

            if (isControl && target > 0)
            {
                double delta = 水位 - target;
                double dead = plc?.LevelDeadZone ?? 0.2;
                string st = Math.Abs(delta) <= dead ? "达标" : "未达标";
                return $"{水位:F2}m ★目标{target:F2} Δ{delta:+#.##;-#.##} {st}{prefix}";
            }
            if (target > 0)
                return $"{水位:F2}m →{target:F2}m{prefix}";
            return $"{水位:F2}m{prefix}";
        }

        /// <summary>
        /// Repeats the 24-slice walk but keeps only slices whose deep-well PLC is a control point
        /// with a positive ControlPointLevel. Each line lists the date, time, GaoErji0 level and
        /// that level goal, and the header is added only when at least one line exists.
        /// </summary>
        private static string 生成控制点水位汇总(TimeManager 计划)
        {
            if (计划 == null) return "";
            int n = Math.Min(24, 计划.SliceCount);
            var lines = new List<string>();
            for (int i = 0; i < n; i++)
            {
                var slice = 计划[i];
                if (slice == null) continue;
                var chain = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (chain == null) continue;
                var shenjing = chain.FirstLevel?.Stations?[0] as Station_Shenjing;
                var plc = shenjing?.PLC_01 as Station_Shenjing_PLC_1;
                // The `!= true` test also skips a null PLC, so plc is non-null below.
                if (plc?.IsControlPoint != true) continue;
                if (plc.ControlPointLevel <= 0) continue;
                var pool = chain.WaterPools?.GaoErji0;
                double 水位 = pool?.LiquidLevel ?? 0;
                lines.Add($"{slice.DataTime:MM-dd HH:mm}  水位:{水位:F2}m 目标水位:{plc.ControlPointLevel:F2}m");
            }
            if (lines.Count == 0) return "";
            return "\r\n---------- 控制点 ----------\r\n" + string.Join("\r\n", lines);
        }

        /// <summary>
        /// Null or empty input gives "-". Carriage returns are removed, line feeds become spaces
        /// and the ends are trimmed, so whitespace-only text comes back as "". Longer text keeps
        /// the first 最大长度 − 3 characters plus "...", so 250 characters at 190 become 187 + "..." =
        /// 190.
        /// </summary>
        private static string 缩短文本(string? 文本, int 最大长度)
        {
            if (string.IsNullOrEmpty(文本)) return "-";
            文本 = 文本.Replace("\r", "").Replace("\n", " ").Trim();
            return 文本.Length <= 最大长度 ? 文本 : 文本.Substring(0, 最大长度 - 3) + "...";
        }
        #endregion
    }
}

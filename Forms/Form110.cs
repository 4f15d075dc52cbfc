/*
 * Lets the user pick a start time and a pump combination, then estimates the second-level
 * station's operating point for the second slot of plan A and shows current, historical and
 * planned values side by side. Changing the date reloads everything: DataCube is reset, history
 * and last-year profiles are injected, and views are rebuilt before any text box is filled.
 * Prediction reads the pump-curve and network-resistance views from DataCube and writes its best
 * point into Plan_A[1]. All methods share the static DataCube and reach stations by fixed
 * first-element index paths. The refresh methods only read from DataCube.
 */
using MelleTra.DataLoader;
using MelleTra.Models;
using MelleTra.Models.View;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MelleTra.Forms
{
    public partial class Form110 : Form
    {
        public Form110()
        {
            // Must run before Form110_Load touches any control, since it creates the date picker,
            // the combo box and the text boxes.
            InitializeComponent();
        }

        private void Form110_Load(object sender, EventArgs e)
        {
            // SelectedIndex is set inside InitializeControls before the lambdas below are
            // attached, so that first selection does not call PredictData against a DataCube with
            // no views yet.
            InitializeControls();

            // 数据加载和预测事件
            dateTimePicker1.ValueChanged += (s, ev) => LoadData();
            // A manual selection change goes straight to PredictData without reloading, so it
            // reuses whatever LoadData last put into DataCube.
            comboBox1.SelectedIndexChanged += (s, ev) => PredictData();
            // The first load runs here because setting the picker's initial value happened in the
            // designer, before the ValueChanged handler existed.
            LoadData();
        }

        private void InitializeControls()
        {
            // The item strings must match the keys of v_高二级_泵特性 exactly, because PredictData looks
            // them up by comboBox1.Text.
            comboBox1.Items.AddRange(new object[] { "1大", "1大1小", "2大", "2大1小", "3大", "3大1小", "4大", "4大1小" });
            comboBox1.SelectedIndex = 0;

            textBox1.ReadOnly = true;
            textBox2.ReadOnly = true;
            textBox4.ReadOnly = true;
        }

        /// <summary>
        /// Order matters: the cube is reset, then history and profiles are injected, then views are
        /// built from that data, and only then are boxes refreshed and a prediction made. Any
        /// exception in these steps is shown in a message box, and nothing after the failing step
        /// runs.
        /// </summary>
        private void LoadData()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                DateTime startTime = dateTimePicker1.Value;
                // The cube is rebuilt around the chosen time on every reload, so values from an
                // earlier date do not carry over.
                DataCube.Reinitialize(startTime, 144, 120);
                var historyData = DataFetcher.FetchAllHistoryData(startTime, 240);
                DataInjector.InjectToAllSlices(historyData, startTime);

                var gaoErjiAvg = HistoricalProfileProvider.FetchGaoErjiLastYearMonthAverage(startTime);
                var qinjiagangAvg = HistoricalProfileProvider.FetchQinJiaGangLastYearMonthAverage(startTime);
                // Only the first two sources get data. The two remaining arguments are passed as
                // null here and in the next two inject calls.
                DataInjector.InjectLastYearMonthAverages(gaoErjiAvg, qinjiagangAvg, null, null);

                var gaoErjixday = HistoricalProfileProvider.FetchGaoErjiLastYearSameDayValues(startTime);
                var qinjiagangxday = HistoricalProfileProvider.FetchQinJiaGangLastYearSameDayValues(startTime);
                DataInjector.InjectLastYearSameDayValues(gaoErjixday, qinjiagangxday, null, null);

                var gaoErji14 = HistoricalProfileProvider.FetchGaoErjiLastYearNearDateAverage(startTime, 14, 14);
                var qinjiagang14 = HistoricalProfileProvider.FetchQinJiaGangLastYearNearDateAverage(startTime, 14, 14);
                DataInjector.InjectLastYearNearDateAverages(gaoErji14, qinjiagang14, null, null);

                // The views read by PredictData (pump curves and resistance) are produced here, so
                // they reflect the data injected just above.
                ViewFetcher.LoadAllViews();

                // PredictData runs right after and replaces textBox1 with its report or error
                // message, so this Plan[0] text is overwritten at once.
                RefreshTextBox1();
                RefreshTextBox2();
                RefreshTextBox3();
                RefreshTextBox4();

                // 每次载入都执行匹配
                PredictData();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"数据加载失败: {ex.Message}");
            }
            finally
            {
                // In finally so the wait cursor is cleared even when loading fails.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// For each pump-curve point of the chosen combination, it finds the resistance row whose
        /// flow-interval midpoint is closest to that point's flow. It then computes the network
        /// demand pressure as end pressure plus S·Q² and keeps the point whose own pressure
        /// deviates least from that demand.
        /// </summary>
        private void PredictData()
        {
            // 预测结果写入Plan[1]框数据
            try
            {
                string targetCombo = comboBox1.Text;

                // 获取当前端压力
                double baseEndPressure = GetCurrentEndPressure();
                // GetCurrentEndPressure returns 0 when the station path is missing, so this also
                // covers absent history data.
                if (baseEndPressure <= 0) baseEndPressure = 0.09; // 默认值适当替代

                Console.WriteLine($"目标工况: {targetCombo}");
                Console.WriteLine($"基础末端压力: {baseEndPressure:F3}");

                if (!DataCube.Views.v_高二级_泵特性.ContainsKey(targetCombo))
                {
                    Console.WriteLine($"错误: 未找到工况 {targetCombo}");
                    textBox1.Text = $"未找到工况 {targetCombo} 的泵特性数据";
                    return;
                }

                var parameters = DataCube.Views.v_高二级_泵特性[targetCombo];
                Console.WriteLine($"找到 {parameters.Count} 个泵特性数据点");

                if (DataCube.Views.v_高二级_管网阻力.Count == 0)
                {
                    Console.WriteLine("错误: 管网阻力数据为空");
                    textBox1.Text = "管网阻力数据为空";
                    return;
                }

                Console.WriteLine($"找到 {DataCube.Views.v_高二级_管网阻力.Count} 个阻力数据点");

                var candidatePoints = parameters.Select(p => {
                    string combo = p.运行工况;
                    double pressure = p.压力区间;
                    double flow = p.平均流量;

                    var nearestResistance = DataCube.Views.v_高二级_管网阻力
                        .OrderBy(r => Math.Abs((r.流量区间起始 + r.流量区间结束) / 2d - p.平均流量))
                        .FirstOrDefault();
                    // The stored average S is divided by 1e10 before use; if the resistance view
                    // had no rows the lookup would be null and 1e-8 is used instead, but the Count
                    // check above already returns in that case.
                    double S = nearestResistance != null ? nearestResistance.平均S / 1e10 : 1e-8;

                    return new { 运行工况 = combo, 预测点压力 = pressure, 预测点流量 = flow, SValue = S };
                }).ToList();

                var predictions = candidatePoints
                    .Where(pt => pt.SValue > 0)
                    .Select(pt => new
                    {
                        运行工况 = pt.运行工况,
                        预测点压力 = pt.预测点压力,
                        预测点流量 = pt.预测点流量,
                        SValue = pt.SValue,
                        管网需求压力 = baseEndPressure + pt.SValue * Math.Pow(pt.预测点流量, 2)
                    })
                    .ToList();

                // Continuing the example, a curve point at 0.15 has deviation 0.01 and wins if no
                // other point is closer; ties keep the earlier point, because OrderBy is stable.
                var bestMatch = predictions
                    .Select(pr => new
                    {
                        运行工况 = pr.运行工况,
                        预测点压力 = pr.预测点压力,
                        预测点流量 = pr.预测点流量,
                        管网需求压力 = pr.管网需求压力,
                        SValue = pr.SValue,
                        偏差 = Math.Abs(pr.预测点压力 - pr.管网需求压力)
                    })
                    .OrderBy(pr => pr.偏差)
                    .FirstOrDefault();

                // Null when the combination has no curve points or every point's S is not
                // positive.
                if (bestMatch == null)
                {
                    Console.WriteLine($"错误: 未找到工况 {targetCombo} 的最佳匹配");
                    textBox1.Text = $"未找到工况 {targetCombo} 的匹配数据";
                    return;
                }

                // 写入Plan[1]的第一个泵站
                var plan1 = DataCube.Future.Plan_A[1];
                // The ?. operators guard only against null links; indexing an empty list still
                // throws, which the catch below reports in textBox1.
                var company = plan1?.Group?.CompanyList?[0];
                var waterFactory = company?.WaterFactoryList?[0];
                var chain = waterFactory?.PumpStationChain?[0];
                var station = chain?.SecondLevel?.Stations?[0];

                if (station != null)
                {
                    // The combo goes first: setting it recalculates Plan[1] from Plan[0].
                    station.Combo = targetCombo;
                    // Pressure and flow are written after Combo, so the recalculation triggered by
                    // the combo setter does not overwrite them.
                    station.OutletPressure = bestMatch.预测点压力;
                    station.OutletFlowRate = bestMatch.预测点流量;
                    Console.WriteLine($"? 成功写入 Plan[1]: {targetCombo}, {bestMatch.预测点压力}MPa");
                }
                else
                {
                    Console.WriteLine("? 路径崩溃：无法找到 SecondLevel.Stations[0]");
                    textBox1.Text = "路径崩溃：无法找到泵站数据";
                    return;
                }

                // Deviation under 0.02 counts as the best grade, under 0.05 as the middle one,
                // anything else as the worst; with 0.01 from the example the first label is
                // chosen.
                string 偏差说明 = bestMatch.偏差 < 0.02 ? "极准" : (bestMatch.偏差 < 0.05 ? "基本准确" : "偏差较大");

                textBox1.Text = $"=== Plan[1] 预测结果 ===\r\n" +
                                $"工况: {bestMatch.运行工况}\r\n" +
                                $"预测压力: {bestMatch.预测点压力:F3} MPa\r\n" +
                                $"预测流量: {(int)bestMatch.预测点流量} m3/h\r\n" +
                                $"需求压力: {bestMatch.管网需求压力:F3} MPa\r\n" +
                                $"压力偏差: {bestMatch.偏差:F3} MPa\r\n" +
                                $"预测精度: {偏差说明}\r\n" +
                                $"末端压力: {baseEndPressure:F3} MPa\r\n" +
                                $"匹配S值: {bestMatch.SValue:E2}";

                // Refreshed after the write so that textBox3 shows the Plan[1] values just stored;
                // textBox1 keeps the report.
                RefreshTextBox2();
                RefreshTextBox3();
                RefreshTextBox4();

                Console.WriteLine("=== 预测完成 ===");
            }
            catch (Exception ex)
            {
                textBox1.Text = $"预测失败: {ex.Message}";
                Console.WriteLine($"预测失败: {ex.Message}");
            }
        }

        /// <summary>
        /// Reads the inlet pressure of the second third-level station and falls back to the first
        /// one only when that path yields null, so a stored value of 0 does not trigger the
        /// fallback. When both paths are null it returns 0, which PredictData replaces with its
        /// default.
        /// </summary>
        private double GetCurrentEndPressure()
        {
            var history = DataCube.History[0];
            // 需求压力用的是覃上一级的进水压力
            return history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1]?.InletPressure ?? 
                            history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0]?.InletPressure ?? 0;
        }

        private void RefreshTextBox1()
        {
            // Plan_A[0] holds the values that the Combo setter in PredictData uses to recalculate
            // Plan[1].
            var pumpStation = DataCube.Future.Plan_A[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];

            if (pumpStation != null)
            {
                textBox1.Text = $"Plan[0] 数据：\r\n" +
                                $"工况：{pumpStation.Combo}\r\n" +
                                $"出水压力：{pumpStation.OutletPressure:F2} MPa\r\n" +
                                $"出水流量：{pumpStation.OutletFlowRate:F0} m3/h\r\n" +
                                $"运行台数：{pumpStation.RunningUnits:F0} 台";
            }
            else
            {
                textBox1.Text = "Plan[0] 数据不可用";
            }
        }

        private void RefreshTextBox2()
        {
            var history = DataCube.History[0];
            // All three stations come from the same History[0] snapshot; only the second-level
            // station is required, and each third-level line is added only when its station
            // exists.
            var gaoErJi = history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
            var huangStation = history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0];
            var qinStation = history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1];

            if (gaoErJi != null)
            {
                string info = $"History[0] 数据：\r\n" +
                              $"时间：{history?.SetTime:yyyy-MM-dd HH:mm}\r\n" +
                              $"工况：{gaoErJi.Combo}\r\n" +
                              $"出水压力：{gaoErJi.OutletPressure:F2} MPa\r\n" +
                              $"出水流量：{gaoErJi.OutletFlowRate:F0} m3/h\r\n" +
                              $"运行台数：{gaoErJi.RunningUnits:F0} 台\r\n";

                if (huangStation != null)
                    info += $"黄站进水压力：{huangStation.InletPressure:F2} MPa\r\n";
                if (qinStation != null)
                    info += $"覃站进水压力：{qinStation.InletPressure:F2} MPa\r\n";

                textBox2.Text = info;
            }
            else
            {
                textBox2.Text = "History[0] 数据不可用";
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void RefreshTextBox3()
        {
            // textBox3显示Plan[1]的预测结果
            var plan1 = DataCube.Future.Plan_A[1];
            // Reads the station that PredictData writes, so after a prediction this shows the
            // stored combo, pressure and flow.
            var pumpStation = plan1?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];

            if (pumpStation != null)
            {
                textBox3.Text = $"Plan[1] 数据：\r\n" +
                                $"工况：{pumpStation.Combo}\r\n" +
                                $"出水压力：{pumpStation.OutletPressure:F2} MPa\r\n" +
                                $"出水流量：{pumpStation.OutletFlowRate:F0} m3/h\r\n" +
                                $"运行台数：{pumpStation.RunningUnits:F0} 台";
            }
            else
            {
                textBox3.Text = "Plan[1] 数据不可用";
            }
        }

        /// <summary>
        /// Builds one block per station of History[1], skipping any station whose path is null; the
        /// final note is fixed text and is not derived from the data. Exceptions are caught here,
        /// so a failure only changes textBox4 and does not reach LoadData's message box.
        /// </summary>
        private void RefreshTextBox4()
        {
            // 显示History[1]的数据
            try
            {
                var history = DataCube.History[1];

                if (history != null)
                {
                    string info = "=== DataCube.History[1] 数据 ===\r\n\r\n";

                    info += $"时间: {history.SetTime:yyyy-MM-dd HH:mm}\r\n\r\n";

                    // 找到高二级泵站（SecondLevel.Stations[0]）
                    var gaoErJi = history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                    if (gaoErJi != null)
                    {
                        info += "【高二级泵站】\r\n";
                        info += $"  工况: {gaoErJi.Combo}\r\n";
                        info += $"  出水压力: {gaoErJi.OutletPressure:F2} MPa\r\n";
                        info += $"  出水流量: {gaoErJi.OutletFlowRate:F0} m3/h\r\n";
                        info += $"  运行台数: {gaoErJi.RunningUnits:F0} 台\r\n";
                        info += $"  进水压力: {gaoErJi.InletPressure:F2} MPa\r\n\r\n";
                    }

                    // 找到黄桷湾（ThirdLevel.Stations[0]）
                    var huang = history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0];
                    if (huang != null)
                    {
                        info += "【黄桷湾泵站】\r\n";
                        info += $"  进水压力: {huang.InletPressure:F2} MPa\r\n";
                        info += $"  出水压力: {huang.OutletPressure:F2} MPa\r\n";
                        info += $"  出水流量: {huang.OutletFlowRate:F0} m3/h\r\n";
                        info += $"  运行台数: {huang.RunningUnits:F0} 台\r\n\r\n";
                    }

                    // 找到覃家岗（ThirdLevel.Stations[1]）
                    var qin = history?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1];
                    if (qin != null)
                    {
                        info += "【覃家岗泵站】\r\n";
                        info += $"  进水压力: {qin.InletPressure:F2} MPa\r\n";
                        info += $"  出水压力: {qin.OutletPressure:F2} MPa\r\n";
                        info += $"  出水流量: {qin.OutletFlowRate:F0} m3/h\r\n";
                        info += $"  运行台数: {qin.RunningUnits:F0} 台\r\n\r\n";
                    }

                    info += "=== 历史数据说明 ===\r\n";
                    // This line is a fixed label and is not computed from SetTime.
                    info += "History[1] 是基准时间后1小时的数据\r\n";
                    info += "用于对比当前工况变化";

                    textBox4.Text = info;
                }
                else
                {
                    textBox4.Text = "History[1] 数据不可用";
                }
            }
            catch (Exception ex)
            {
                textBox4.Text = $"显示History[1]数据失败: {ex.Message}";
            }
        }
    }
}

/*
 * Rebuilds a shared data cube around the picker's base time and charts and lists its flow data.
 * LoadData runs on a button click or, once the form has loaded, on every date change. It resets
 * DataCube, fills its time slices from history and last-year profiles, then redraws the chart and
 * the text box from DataCube.History. Both binders read the same first-company, first-factory,
 * first-chain station path and skip hours where that path is missing.
 */
using MelleTra.DataLoader;
using MelleTra.Models;

namespace MelleTra.Forms
{
    public partial class Form108 : Form
    {
        public Form108()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The designer also wires an empty ValueChanged handler, so this added lambda is what
        /// makes a date change reload.
        /// </summary>
        private void Form108_Load(object sender, EventArgs e)
        {
            // 时间改变时自动刷新
            dateTimePicker1.ValueChanged += (s, ev) => LoadData();
        }

        private void LoadData()
        {
            try
            {
                // This state is undone in the finally block, so the button and cursor recover even
                // when loading throws.
                button1.Text = "Loading...";
                button1.Enabled = false;
                this.Cursor = Cursors.WaitCursor;

                DateTime baseTime = dateTimePicker1.Value;

                // 1️⃣ 初始化数据结构
                DataCube.Reinitialize(baseTime, 144, 120);

                // 2️⃣ 装载数据（240 条记录）
                var historyData = DataFetcher.FetchAllHistoryData(baseTime, 240);
                DataInjector.InjectToAllSlices(historyData, baseTime);

                // 3️⃣ 装载代表上年值数据
                Dictionary<int, double> gaoLastMonthAvg = HistoricalProfileProvider.FetchGaoErjiLastYearMonthAverage(baseTime);
                Dictionary<int, double> qinjiaLastMonthAvg = HistoricalProfileProvider.FetchQinJiaGangLastYearMonthAverage(baseTime);

                // The two null arguments leave the third and fourth targets of the injection
                // unset.
                DataInjector.InjectLastYearMonthAverages(gaoLastMonthAvg, qinjiaLastMonthAvg, null, null);


                // 4️⃣ 装载去年同期数据
                Dictionary<int, double> gaoLastSameDay = HistoricalProfileProvider.FetchGaoErjiLastYearSameDayValues(baseTime);
                Dictionary<int, double> qinjiaLastSameDay = HistoricalProfileProvider.FetchQinJiaGangLastYearSameDayValues(baseTime);
                DataInjector.InjectLastYearSameDayValues(gaoLastSameDay, qinjiaLastSameDay, null, null);

                // 5️⃣ 装载近期对比数据
                Dictionary<int, double> gaoLastNearDate = HistoricalProfileProvider.FetchGaoErjiLastYearNearDateAverage(baseTime, 14, 14);
                Dictionary<int, double> qinjiaLastNearDate = HistoricalProfileProvider.FetchQinJiaGangLastYearNearDateAverage(baseTime, 14, 14);
                DataInjector.InjectLastYearNearDateAverages(gaoLastNearDate, qinjiaLastNearDate, null, null);



                // Binding runs only after all injections, since the chart's last-year series reads
                // values injected above.
                BindChart();
                BindTextBox();
            }
            catch (Exception ex)
            {
                // On failure the chart and text box keep whatever they showed before, because
                // binding is skipped.
                MessageBox.Show("Data loading failed: " + ex.Message);
            }
            finally
            {
                // 恢复按钮和鼠标光标状态
                button1.Text = "Refresh";
                button1.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Each series is cleared and refilled for 49 hours, -24 through +24, so repeated loads do
        /// not stack points.
        /// </summary>
        private void BindChart()
        {
            // 清空所有系列的旧点
            foreach (var series in chart1.Series)
                series.Points.Clear();

            // 遍历 -24 ~ +24 小时
            for (int t_rel = -24; t_rel <= 24; t_rel++)
            {
                var now = DataCube.History[t_rel];
                if (now == null) continue;

                // A missing level anywhere on this path gives null, and the whole hour is skipped
                // for all three series.
                var pump_CS = now.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                if (pump_CS == null) continue;
                // Series are looked up by the names set in the designer; renaming one there
                // silently drops its points.
                if (chart1.Series.IndexOf("实际流量") >= 0)
                    chart1.Series["实际流量"].Points.AddXY(t_rel, pump_CS.OutletFlowRate);

                // 昨日同期值（t-24 的实际流量）
                if (chart1.Series.IndexOf("昨日值") >= 0)
                {
                    // For t_rel = -24 this reads slice -48, so yesterday's curve reaches a full
                    // day further back than the plotted window.
                    var yesterday = DataCube.History[t_rel - 24];
                    // A missing yesterday slice or station is plotted as 0 rather than skipped,
                    // keeping this series aligned with the actual flow.
                    var y = yesterday?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.OutletFlowRate ?? 0;
                    chart1.Series["昨日值"].Points.AddXY(t_rel, y);
                }

                // 去年同期值（LastYearNearDateAverage）
                if (chart1.Series.IndexOf("去年同期值") >= 0)
                {
                    chart1.Series["去年同期值"].Points.AddXY(t_rel, pump_CS.LastYearNearDateAverage);
                }
            }
        }


        /// <summary>
        /// Lists the 25 past and current hours, -24 through 0, one line per hour.
        /// </summary>
        private void BindTextBox()
        {
            string result = "";
            for (int t = -24; t <= 0; t++)
            {
                BaseTimeSlice now = DataCube.History[t];
                if (now == null) continue;

                var pump_CS = now.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                var pump_HW = now.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0];
                var pump_QJG = now.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1];

                // All three stations are needed for a line, so an hour missing any of them
                // produces no text.
                if (pump_CS == null || pump_HW == null || pump_QJG == null) continue;

                result +=
                    $"{t}h: 高二级运行工况={pump_CS.Combo:F0}, " +
                    $"高二级运行台数={pump_CS.RunningUnits:F0},"+
                    $"出水流量={pump_CS.OutletFlowRate:F0}, " +
                    $"黄桷湾进水压力={pump_HW.InletPressure:F2}, " +
                    $"覃家岗进水压力={pump_QJG.InletPressure:F2}\r\n";
            }

            textBox1.Text = result;
        }


        private void button1_Click(object sender, EventArgs e)
        {
            // Reloads with the picker's current value even when it has not changed.
            LoadData();
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {

        }
    }
}

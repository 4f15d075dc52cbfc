/*
 * Plots 25 hourly flow readings ending at a chosen base time, read from the first station of each
 * DataCube.History slice, against a BollingerBands.Day2 band, yesterday's values and two last-year
 * profiles, and writes the same numbers as text. LoadData resets the shared DataCube for the
 * picker's time, injects history and the last-year profiles through DataInjector, then calls
 * DrawChart, which recreates every series and reads values back out of the cube. The checkbox
 * panel and ToggleSeries only enable or disable series. Because DrawChart replaces the series on
 * each load, it reapplies the checkbox states after every redraw. Both the picker and the button
 * trigger a full reload.
 */
using MelleTra.DataLoader;
using MelleTra.Models;
using MelleTra.Indicators;

namespace MelleTra.Forms
{
    public partial class Form107 : Form
    {
        /// <summary>
        /// The panel is built here, before Load fires, so its checkboxes already exist when the
        /// first DrawChart scans them to set series visibility.
        /// </summary>
        public Form107()
        {
            InitializeComponent();
            dateTimePicker1.ValueChanged += (s, e) => LoadData();
            button1.Click += (s, e) => LoadData();
            InitializeControlPanel();
        }
        private void InitializeControlPanel()
        {
            // The panel's position is taken from chart1's bounds as they stand at construction. No
            // handler moves it if the chart later moves or resizes.
            System.Windows.Forms.Panel controlPanel = new System.Windows.Forms.Panel
            {
                Location = new System.Drawing.Point(this.chart1.Right + 10, this.chart1.Top),
                Size = new System.Drawing.Size(150, 140),
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle,
                BackColor = System.Drawing.Color.DarkGray,
                ForeColor = System.Drawing.Color.White
            };

            // 布林线复选框
            System.Windows.Forms.CheckBox cbBollinger = new System.Windows.Forms.CheckBox
            {
                Text = "布林线",
                Location = new System.Drawing.Point(10, 10),
                Checked = false,
                ForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.DarkGray
            };
            // Each checkbox's Text doubles as the key that ToggleSeries switches on, and DrawChart
            // passes box.Text back in, so renaming a label needs a matching case label. This box
            // starts unchecked, so the three band series start disabled after every draw.
            cbBollinger.CheckedChanged += (s, e) => ToggleSeries("布林线", cbBollinger.Checked);


            // 昨日值复选框
            System.Windows.Forms.CheckBox cbYesterday = new System.Windows.Forms.CheckBox
            {
                Text = "昨日值",
                Location = new System.Drawing.Point(10, 40),
                Checked = true,
                ForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.DarkGray
            };
            cbYesterday.CheckedChanged += (s, e) => ToggleSeries("昨日值", cbYesterday.Checked);

            // 去年同月均值复选框
            System.Windows.Forms.CheckBox cbLastYearMonth = new System.Windows.Forms.CheckBox
            {
                Text = "去年同月均值",
                Location = new System.Drawing.Point(10, 70),
                Checked = true,
                ForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.DarkGray
            };
            cbLastYearMonth.CheckedChanged += (s, e) => ToggleSeries("去年同月均值", cbLastYearMonth.Checked);

            // 去年同期均值复选框
            System.Windows.Forms.CheckBox cbLastYearNearDate = new System.Windows.Forms.CheckBox
            {
                Text = "去年同期均值",
                Location = new System.Drawing.Point(10, 100),
                Checked = true,
                ForeColor = System.Drawing.Color.White,
                BackColor = System.Drawing.Color.DarkGray
            };
            cbLastYearNearDate.CheckedChanged += (s, e) => ToggleSeries("去年同期均值", cbLastYearNearDate.Checked);

            // DrawChart scans the checkboxes of every Panel directly on the form, so a checkbox
            // added to any such panel is also fed to ToggleSeries, where an unmatched text only
            // triggers a refresh.
            controlPanel.Controls.AddRange(new System.Windows.Forms.Control[] { cbBollinger, cbYesterday, cbLastYearMonth, cbLastYearNearDate });
            this.Controls.Add(controlPanel);
            // Moves the panel to the front of the z-order so it paints over the table layout where
            // the two overlap.
            controlPanel.BringToFront();
        }

        /// <summary>
        /// Maps a checkbox key to chart series and sets Enabled rather than removing them, so their
        /// points are kept for when they are shown again. FindByName guards each lookup because the
        /// series exist only after DrawChart has run. Before that this call only refreshes, whereas
        /// the indexer alone would throw for a missing name.
        /// </summary>
        private void ToggleSeries(string seriesName, bool isVisible)
        {
            switch (seriesName)
            {
                // This one key switches all three band series together.
                case "布林线":
                    if (this.chart1.Series.FindByName("2日上轨") != null)
                        this.chart1.Series["2日上轨"].Enabled = isVisible;
                    if (this.chart1.Series.FindByName("2日中轨") != null)
                        this.chart1.Series["2日中轨"].Enabled = isVisible;
                    if (this.chart1.Series.FindByName("2日下轨") != null)
                        this.chart1.Series["2日下轨"].Enabled = isVisible;
                    break;
                case "昨日值":
                    if (this.chart1.Series.FindByName("昨日值") != null)
                        this.chart1.Series["昨日值"].Enabled = isVisible;
                    break;
                case "去年同月均值":
                    if (this.chart1.Series.FindByName("去年同月均值") != null)
                        this.chart1.Series["去年同月均值"].Enabled = isVisible;
                    break;
                case "去年同期均值":
                    if (this.chart1.Series.FindByName("去年同期均值") != null)
                        this.chart1.Series["去年同期均值"].Enabled = isVisible;
                    break;
            }
            this.chart1.Refresh();
        }


        private void Form107_Load(object sender, EventArgs e)
        {
            // Setting Value raises ValueChanged whenever the new value differs, and the handler
            // attached in the constructor then runs LoadData before the explicit call below.
            this.dateTimePicker1.Value = DateTime.Now.AddDays(-10);
            this.textBox1.Multiline = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            LoadData();
        }

        /// <summary>
        /// Runs synchronously on the UI thread. The finally block restores the cursor and
        /// re-enables the button whether loading succeeds or throws, and the button then shows the
        /// refresh label instead of its designer text.
        /// </summary>
        private void LoadData()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.button1.Text = "加载中...";
                this.button1.Enabled = false;
                DateTime baseTime = dateTimePicker1.Value;
                // DataCube is used statically, so this resets the shared state that the injection
                // calls and DrawChart's History reads depend on. It must come before both of them.
                DataCube.Reinitialize(baseTime, 144, 120);
                var historyData = DataFetcher.FetchAllHistoryData(baseTime, 240);
                DataInjector.InjectToAllSlices(historyData, baseTime);
                var gaoLastMonthAvg = HistoricalProfileProvider.FetchGaoErjiLastYearMonthAverage(baseTime);
                var qinjiaLastMonthAvg = HistoricalProfileProvider.FetchQinJiaGangLastYearMonthAverage(baseTime);
                // Only the two sites fetched here are passed, and the last two arguments are null
                // in each of the three profile injections. DrawChart reads the month and near-date
                // profiles back from each slice's first station, so these injections must finish
                // before it runs.
                DataInjector.InjectLastYearMonthAverages(gaoLastMonthAvg, qinjiaLastMonthAvg, null, null);
                var gaoLastSameDay = HistoricalProfileProvider.FetchGaoErjiLastYearSameDayValues(baseTime);
                var qinjiaLastSameDay = HistoricalProfileProvider.FetchQinJiaGangLastYearSameDayValues(baseTime);
                DataInjector.InjectLastYearSameDayValues(gaoLastSameDay, qinjiaLastSameDay, null, null);
                var gaoLastNearDate = HistoricalProfileProvider.FetchGaoErjiLastYearNearDateAverage(baseTime, 14, 14);
                var qinjiaLastNearDate = HistoricalProfileProvider.FetchQinJiaGangLastYearNearDateAverage(baseTime, 14, 14);
                DataInjector.InjectLastYearNearDateAverages(gaoLastNearDate, qinjiaLastNearDate, null, null);
                // Any exception from fetching, injecting or drawing ends up in the catch below.
                // That includes an index error in DrawChart's direct station reads, which leaves
                // the chart only as far as drawing had got.
                DrawChart();
            }
            catch (Exception ex) { MessageBox.Show("错误: " + ex.Message); }
            finally
            {
                this.button1.Text = "刷新";
                this.button1.Enabled = true;
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Follows the first company, factory, pump chain and station of the slice. A null slice,
        /// or any missing link that throws, yields 0, so absent data plots as a genuine zero flow.
        /// BollingerBands.Day2 also receives this as its value selector.
        /// </summary>
        private double GetFlow(BaseTimeSlice? slice)
        {
            if (slice == null) return 0;
            try
            {
                return slice.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].OutletFlowRate;
            }
            catch { return 0; }
        }

        private void DrawChart()
        {
            // Series and chart areas are rebuilt from scratch on every load, which drops the
            // designer's Series1 and ChartArea1. Legends are not cleared, so the designer's
            // Legend1 is the one docked below.
            this.chart1.Series.Clear();
            this.chart1.ChartAreas.Clear();
            var chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.chart1.ChartAreas.Add(chartArea);
            // 系列
            System.Windows.Forms.DataVisualization.Charting.Series actualSeries = new System.Windows.Forms.DataVisualization.Charting.Series("实际流量") { ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line, Color = System.Drawing.Color.Blue, BorderWidth = 6, MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle, MarkerSize = 4 };
            System.Windows.Forms.DataVisualization.Charting.Series boll2U = new System.Windows.Forms.DataVisualization.Charting.Series("2日上轨") { ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line, Color = System.Drawing.Color.Green, BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash, BorderWidth = 2 };
            System.Windows.Forms.DataVisualization.Charting.Series boll2M = new System.Windows.Forms.DataVisualization.Charting.Series("2日中轨") { ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line, Color = System.Drawing.Color.Green, BorderWidth = 2 };
            System.Windows.Forms.DataVisualization.Charting.Series boll2L = new System.Windows.Forms.DataVisualization.Charting.Series("2日下轨") { ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line, Color = System.Drawing.Color.Green, BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash, BorderWidth = 2 };
            System.Windows.Forms.DataVisualization.Charting.Series yesterdaySeries = new System.Windows.Forms.DataVisualization.Charting.Series("昨日值") { ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line, Color = System.Drawing.Color.Orange, BorderWidth = 2, MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square, MarkerSize = 4 };
            System.Windows.Forms.DataVisualization.Charting.Series lastYearMonthSeries = new System.Windows.Forms.DataVisualization.Charting.Series("去年同月均值") { ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line, Color = System.Drawing.Color.Gray, BorderWidth = 1, BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot, MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Diamond, MarkerSize = 3 };
            System.Windows.Forms.DataVisualization.Charting.Series lastYearNearDateSeries = new System.Windows.Forms.DataVisualization.Charting.Series("去年同期均值") { ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line, Color = System.Drawing.Color.FromArgb(187, 187, 187), BorderWidth = 1, BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.DashDot, MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Triangle, MarkerSize = 3 };

            // The order of adding sets the order in which the series appear in the legend.
            this.chart1.Series.Add(actualSeries);
            this.chart1.Series.Add(boll2U);
            this.chart1.Series.Add(boll2M);
            this.chart1.Series.Add(boll2L);
            this.chart1.Series.Add(yesterdaySeries);
            this.chart1.Series.Add(lastYearMonthSeries);
            this.chart1.Series.Add(lastYearNearDateSeries);

            // 初始化系列显示状态
            // The new series follow the checkboxes, which start with the bands hidden and the
            // other reference lines shown.
            foreach (var box in this.Controls.OfType<System.Windows.Forms.Panel>().SelectMany(p => p.Controls.OfType<System.Windows.Forms.CheckBox>()))
                ToggleSeries(box.Text, box.Checked);

            string diagnostics = "========== 每小时数据分析 ==========\r\n\r\n";
            // Offsets run from -24 to 0 inclusive, which gives 25 hourly points and matches the X
            // axis bounds set below.
            for (int hourOffset = -24; hourOffset <= 0; hourOffset++)
            {
                var slice = DataCube.History[hourOffset];
                // A missing slice skips that hour in every series and in the text, leaving a gap
                // rather than a zero.
                if (slice == null) continue;
                double flow = GetFlow(slice);
                actualSeries.Points.AddXY(hourOffset, flow);
                // The band is computed per slice, with GetFlow supplying the value for whichever
                // slices Day2 reads.
                var bollinger = BollingerBands.Day2(slice, s => GetFlow(s));
                boll2U.Points.AddXY(hourOffset, bollinger.Upper);
                boll2M.Points.AddXY(hourOffset, bollinger.Middle);
                boll2L.Points.AddXY(hourOffset, bollinger.Lower);
                // Yesterday's hour lies 24 earlier: offset -3 reads History[-27]. If that slice is
                // missing, no point is plotted, but the text line still prints 0 for it.
                var yesterdaySlice = DataCube.History[hourOffset - 24];
                double yesterdayFlow = 0;
                if (yesterdaySlice != null)
                {
                    yesterdayFlow = GetFlow(yesterdaySlice);
                    yesterdaySeries.Points.AddXY(hourOffset, yesterdayFlow);
                }
                // Unlike GetFlow, these reads are unguarded. A missing company, factory, chain or
                // station throws out of DrawChart into LoadData's catch.
                double lastMonthValue = slice.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].LastYearMonthAverage;
                lastYearMonthSeries.Points.AddXY(hourOffset, lastMonthValue);
                double lastNearDateValue = slice.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].LastYearNearDateAverage;
                lastYearNearDateSeries.Points.AddXY(hourOffset, lastNearDateValue);
                string timeStr = slice.SetTime.ToString("HH:mm");
                // The widths align the columns: the offset pads to 3 characters and each value to
                // 5 with no decimals, so 1234.6 prints as " 1235".
                diagnostics += $"{hourOffset,3}h ({timeStr}): 实际={flow,5:F0}  去年同月={lastMonthValue,5:F0}  去年同期={lastNearDateValue,5:F0}  昨日={yesterdayFlow,5:F0}  布林上轨={bollinger.Upper,5:F0}  布林中轨={bollinger.Middle,5:F0}  布林下轨={bollinger.Lower,5:F0}\r\n";
                // Adds a blank line after every fourth hour except the last one. Offsets -24, -20
                // and so on down to -4 qualify (-8 % 4 is 0 in C#), while 0 is excluded
                // explicitly.
                if (hourOffset % 4 == 0 && hourOffset != 0) diagnostics += "\r\n";
            }
            this.textBox1.Text = diagnostics;
            chartArea.AxisX.Title = "时间偏移(小时)";
            chartArea.AxisX.Minimum = -24;
            chartArea.AxisX.Maximum = 0;
            chartArea.AxisX.Interval = 4;
            chartArea.AxisX.MajorGrid.Enabled = true;
            chartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea.AxisY.Title = "流量(m³/h)";
            chartArea.AxisY.MajorGrid.Enabled = true;
            chartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            // Legends survive the clearing above, so this adds one only if none exist. Docking is
            // then set on the first legend.
            if (this.chart1.Legends.Count == 0) this.chart1.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend());
            this.chart1.Legends[0].Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            this.chart1.Titles.Clear();
            // The title uses the picker's current value, the same value LoadData passed in as
            // baseTime.
            this.chart1.Titles.Add($"高二级流量分析\n基准时间: {dateTimePicker1.Value:yyyy-MM-dd HH:mm}");
            chartArea.BackColor = System.Drawing.Color.WhiteSmoke;
            this.chart1.Invalidate();
            // Invalidate queues a repaint and Refresh forces it at once, so the new chart shows
            // before LoadData's finally block restores the button.
            this.chart1.Refresh();
        }

        private void chart1_Click(object sender, EventArgs e)
        {

        }
    }
}

/*
 * Plots one pump station's hourly values from the shared DataCube in a WinForms window. chart1
 * draws up to five series for one property, and chart2 draws current and yesterday values for a
 * second property, both over 24 hours before base time to 3 hours after. Changing the base time
 * rebuilds the cube; the device, slice and property combos then feed DeviceResolver and
 * PropertyResolver, which each loader calls once per hourly slice. Selection handlers chain into
 * one another, so setting a combo's index in code can redraw charts. Two combos and a copy button
 * also write into the plan stations and trigger UpdateStationData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MelleTra.DataResolver;
using MelleTra.Models;
using System.Windows.Forms.DataVisualization.Charting;
using MelleTra.FutureData;

namespace MelleTra.Forms
{
    /// <summary>
    /// Shows the chosen station on two charts over one time window: chart1 plots the property in
    /// comboBox_属性, chart2 the property in comboBox_属性2.
    /// </summary>
    public class Form114 : Form
    {
        /// <summary>
        /// Each change rebuilds the whole DataCube from this value before any combo list or chart
        /// is refreshed.
        /// </summary>
        private DateTimePicker dateTimePicker_基准时间;
        /// <summary>
        /// Station name passed to DeviceResolver for every slice; only names on the whitelist in
        /// LoadDevices are offered.
        /// </summary>
        private ComboBox comboBox_设备;
        /// <summary>
        /// Property for chart1's current, yesterday and plan series and for the query button; the
        /// two year-ago series read fixed properties but still need this combo to be non-empty.
        /// </summary>
        private ComboBox comboBox_属性;
        private Button button_查询;
        private Label label1;
        /// <summary>
        /// Slice name resolved by TimeResolver.GetSlice, used to list properties and by the query
        /// button; the charts ignore it and always read History offsets around 0.
        /// </summary>
        private ComboBox comboBox3;
        private Chart chart1;
        /// <summary>
        /// Each series checkbox both toggles its series and decides whether LoadChart1CurrentCharts
        /// reloads it.
        /// </summary>
        private CheckBox checkBox_当前值;
        private CheckBox checkBox_昨日值;
        private CheckBox checkBox_去年同期值;
        private CheckBox checkBox_去年同期均线;
        /// <summary>
        /// Captioned button2, but wired to button_复制到计划_Click, which copies history into the plan.
        /// </summary>
        private Button button2;
        private CheckBox checkBox_未来计划;
        private Chart chart2;
        /// <summary>
        /// Property for chart2, which shows only its current and yesterday series.
        /// </summary>
        private ComboBox comboBox_属性2;
        /// <summary>
        /// Combination written to the station in plan slice 0, followed by a prediction on that
        /// same station.
        /// </summary>
        private ComboBox comboBox_换车;
        /// <summary>
        /// Also writes its combination into plan slice 0's station, but recomputes the station in
        /// plan slice 1.
        /// </summary>
        private ComboBox comboBox1;
        /// <summary>
        /// Shows the combos held by the plan 0 and plan 1 stations, filled by
        /// comboBox1_SelectedIndexChanged.
        /// </summary>
        private TextBox textBox1;
        /// <summary>
        /// Stays null, since InitializeComponent creates nothing that needs it, so Dispose then
        /// only calls the base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All data loading waits for Form114_Load; the constructor only builds the controls.
        /// </summary>
        public Form114()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Several steps raise selection events: LoadTimeSlices sets comboBox3's index, which runs
        /// RefreshPropertyOptions; LoadDevices does it again through the device combo; and each
        /// RefreshPropertyOptions sets both property combos, whose handlers reload chart1's checked
        /// series and chart2. The explicit RefreshPropertyOptions call repeats that rebuild for the
        /// final selections.
        /// </summary>
        private void Form114_Load(object sender, EventArgs e)
        {
            // The data cube must be filled before the slice, device and property lists are built,
            // because all three are read from it.
            Initialization.DataCube_Initializer.FullDataInitialize(dateTimePicker_基准时间.Value);

            LoadTimeSlices();
            LoadDevices();
            RefreshPropertyOptions();
            // If the selected slice is already "History[0]" the index does not change and no
            // rebuild runs; otherwise comboBox3_SelectedIndexChanged rebuilds the property lists
            // again.
            comboBox3.SelectedItem = "History[0]";
            label1.Text = "请选择设备、属性和时间切片后点击查询";
            // Fixes chart1's window from History[0] even when no series has points yet.
            SetChart1AxisRange();
            // Setting Checked raises the CheckedChanged handler, which draws the current-value
            // series.
            checkBox_当前值.Checked = true;
            comboBox_属性2.SelectedIndexChanged += comboBox_属性2_SelectedIndexChanged;
            InitializeComboBox_换车();
            // comboBox1's handler is wired in the designer, so setting its default index here
            // already writes "2大1小" to plan slice 0's station and recomputes plan slice 1.
            InitializeComboBox_1();
            // This is subscribed only after InitializeComboBox_换车 has set the default index, so
            // opening the form does not run a prediction.
            comboBox_换车.SelectedIndexChanged += comboBox_换车_SelectedIndexChanged;
            // One click on chart1 raises both events: Click moves chart2's cursor and MouseClick
            // reports the point under the mouse in label1.
            chart1.Click += chart1_Click;
            chart1.MouseClick += chart1_MouseClick;
            chart2.Click += chart2_Click;
        }

        /// <summary>
        /// Same items in the same order as comboBox1; the text of the chosen item is what
        /// ApplyPlan0ComboAndPredictOutlet writes as the station's combo.
        /// </summary>
        private void InitializeComboBox_换车()
        {
            comboBox_换车.Items.AddRange(new object[] {
                "1大", "1大1小", "2大", "2大1小", "3大", "3大1小", "4大", "4大1小"
            });
            // Index 3 is "2大1小".
            comboBox_换车.SelectedIndex = 3;
        }

        /// <summary>
        /// Defaults to index 3 like comboBox_换车, but the two selections are independent of each
        /// other.
        /// </summary>
        private void InitializeComboBox_1()
        {
            comboBox1.Items.AddRange(new object[] {
                "1大", "1大1小", "2大", "2大1小", "3大", "3大1小", "4大", "4大1小"
            });
            comboBox1.SelectedIndex = 3;
        }

        /// <summary>
        /// Touches only the first station of the first chain in plan slice 0, and returns quietly
        /// when any link on that path is null. Combo is set before UpdateStationData so the
        /// prediction uses the new combination.
        /// </summary>
        private void ApplyPlan0ComboAndPredictOutlet()
        {
            // With DropDownList style, Text is the selected item's text, so a blank Text means
            // there is nothing to write.
            if (comboBox_换车.SelectedIndex < 0 || string.IsNullOrWhiteSpace(comboBox_换车.Text)) return;
            var station = DataCube.Future.Plan_A[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
            if (station == null) return;
            station.Combo = comboBox_换车.Text;
            station.UpdateStationData();
        }

        /// <summary>
        /// Wired only from Form114_Load. Any exception from the prediction or the reload is shown
        /// in a message box instead of propagating out of the event.
        /// </summary>
        private void comboBox_换车_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ApplyPlan0ComboAndPredictOutlet();
                // Redraws the plan series so it reflects the recomputed station; with the plan box
                // unchecked nothing is redrawn.
                if (checkBox_未来计划.Checked)
                    LoadChart1FuturePlanData();
            }
            catch (Exception ex)
            {
                MessageBox.Show($"换车预测失败: {ex.Message}");
            }
        }

        /// <summary>
        /// Every loader calls this after filling its series, so the window always follows
        /// History[0]'s time rather than the times of the plotted points.
        /// </summary>
        private void SetChart1AxisRange()
        {
            // With no history, or a slice 0 whose DataTime is still DateTime.MinValue, the axis
            // keeps its current or automatic range.
            if (DataCube.History == null || DataCube.History.SliceCount == 0) return;
            var slice0 = DataCube.History[0];
            if (slice0 == null || slice0.DataTime == DateTime.MinValue) return;

            // The window runs from 24 hours before base time to 3 hours after it. For example, a
            // base of 08:00 gives the previous day's 08:00 to today's 11:00. The extra 3 hours
            // leave room for the yesterday, year-ago and plan curves.
            DateTime baseTime = slice0.DataTime;
            DateTime minTime = baseTime.AddHours(-24);
            DateTime maxTime = baseTime.AddHours(3);

            // ToOADate is needed because the chart stores DateTime X values as OLE Automation
            // doubles.
            chart1.ChartAreas["ChartArea1"].AxisX.Minimum = minTime.ToOADate();
            chart1.ChartAreas["ChartArea1"].AxisX.Maximum = maxTime.ToOADate();
        }

        /// <summary>
        /// Fills comboBox3 in TimeResolver's order; selecting index 0 raises
        /// comboBox3_SelectedIndexChanged. With no names the combo stays empty and no selection is
        /// made.
        /// </summary>
        private void LoadTimeSlices()
        {
            comboBox3.Items.Clear();
            var slices = TimeResolver.GetAllSliceNames();
            foreach (var name in slices) comboBox3.Items.Add(name);
            if (comboBox3.Items.Count > 0)
                comboBox3.SelectedIndex = 0;
        }

        /// <summary>
        /// Keeps only devices that DeviceResolver reports and that appear in the six-name
        /// whitelist, in the resolver's order; a whitelisted name the resolver does not report is
        /// not listed.
        /// </summary>
        private void LoadDevices()
        {
            comboBox_设备.Items.Clear();
            var whitelist = new[] { "二级供水泵站", "一级供水泵站", "三级供水A泵站", "三级供水B泵站", "三级供水C泵站", "二级供水B泵站" };
            var allDevices = DeviceResolver.GetAllDeviceNames();

            foreach (var deviceName in allDevices)
            {
                if (whitelist.Contains(deviceName))
                {
                    comboBox_设备.Items.Add(deviceName);
                }
            }

            if (comboBox_设备.Items.Count > 0)
            {
                // Setting SelectedItem raises comboBox_设备_SelectedIndexChanged, which rebuilds the
                // property lists.
                comboBox_设备.SelectedItem = comboBox_设备.Items.Contains("二级供水泵站") ? "二级供水泵站" : comboBox_设备.Items[0];
            }
        }

        /// <summary>
        /// Both property combos get the same list, read from the device in the slice chosen in
        /// comboBox3, not from the history slices the charts read. Setting each new index raises
        /// that combo's handler, so this also redraws chart1's checked series and chart2.
        /// </summary>
        private void RefreshPropertyOptions()
        {
            comboBox_属性.Items.Clear();

            BaseTimeSlice slice = TimeResolver.GetSlice(comboBox3.Text);
            object device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
            // Materialized once because the list is enumerated twice below.
            var properties = PropertyResolver.GetAvailableProperties(device).ToList();

            foreach (var prop in properties)
                comboBox_属性.Items.Add(prop);
            if (comboBox_属性.Items.Count > 0)
                comboBox_属性.SelectedIndex = Math.Min(2, comboBox_属性.Items.Count - 1);

            comboBox_属性2.Items.Clear();
            foreach (var prop in properties)
                comboBox_属性2.Items.Add(prop);
            if (comboBox_属性2.Items.Count > 0)
                comboBox_属性2.SelectedIndex = 0;
        }

        /// <summary>
        /// Reloads the series whose checkboxes are checked, even one whose last load found no
        /// points. Unchecked series were cleared by their checkbox handlers, so they stay empty.
        /// </summary>
        private void LoadChart1CurrentCharts()
        {
            if (checkBox_当前值.Checked)
                LoadChart1CurrentValueData();
            if (checkBox_昨日值.Checked)
                LoadChart1YesterdayValueData();
            if (checkBox_去年同期均线.Checked)
                LoadChart1YearOnYearAverageData();
            if (checkBox_去年同期值.Checked)
                LoadChart1YearOnYearSameDayData();
            if (checkBox_未来计划.Checked)
                LoadChart1FuturePlanData();
        }

        /// <summary>
        /// Plots up to 25 points, one per hourly history slice from offset -24 to 0. A blank device
        /// or property returns before the clear, so the old points stay on the chart.
        /// </summary>
        private void LoadChart1CurrentValueData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性.Text))
                return;

            var series = chart1.Series["当前值"];
            // Marks X values as dates, which chart1_MouseClick relies on when it turns XValue back
            // into a DateTime.
            series.XValueType = ChartValueType.DateTime;
            // Clearing first keeps repeated loads from stacking duplicate points.
            series.Points.Clear();

            // Current values stop at offset 0. Offsets 1 to 3 are left for the comparison curves.
            for (int i = -24; i <= 0; i++)
            {
                var slice = DataCube.History[i];
                // A missing slice, device or value adds no point for that hour.
                if (slice == null)
                    continue;

                object device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                if (!PropertyResolver.TryGetValue(device, comboBox_属性.Text, out double value))
                    continue;

                series.Points.AddXY(slice.DataTime, value);
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        /// <summary>
        /// Up to 28 points: offsets -24 to 3 each read the slice 24 hours earlier, so the reads
        /// span History[-48] to History[-21]. An hour is skipped when either today's slice, which
        /// only supplies the X position, or yesterday's slice is missing.
        /// </summary>
        private void LoadChart1YesterdayValueData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性.Text))
                return;

            var series = chart1.Series["昨日值"];
            series.XValueType = ChartValueType.DateTime;
            series.Points.Clear();

            for (int i = -24; i <= 3; i++)
            {
                var currentSlice = DataCube.History[i];
                if (currentSlice == null)
                    continue;

                // Yesterday's reading is drawn at today's matching time so the two curves overlap.
                // For example, offset -3 reads History[-27] but plots it at History[-3].DataTime.
                var yesterdaySlice = DataCube.History[i - 24];
                if (yesterdaySlice == null)
                    continue;

                object yesterdayDevice = DeviceResolver.GetDevice(comboBox_设备.Text, yesterdaySlice);
                if (yesterdayDevice == null) continue;

                if (!PropertyResolver.TryGetValue(yesterdayDevice, comboBox_属性.Text, out double yesterdayValue))
                    continue;

                series.Points.AddXY(currentSlice.DataTime, yesterdayValue);
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        /// <summary>
        /// Reads offsets -24 to 3, so up to 28 points, each plotted at its own slice's time.
        /// </summary>
        private void LoadChart1YearOnYearAverageData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性.Text))
                return;

            var series = chart1.Series["去年同期均线值"];
            series.XValueType = ChartValueType.DateTime;
            series.Points.Clear();

            // Goes to offset 3 so the curve reaches the right edge of the axis window.
            for (int i = -24; i <= 3; i++)
            {
                var slice = DataCube.History[i];
                if (slice == null)
                    continue;

                object device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                // Always reads this fixed property, whatever is chosen in comboBox_属性; that combo
                // only has to be non-empty.
                if (!PropertyResolver.TryGetValue(device, "去年同期流量均线", out double value))
                    continue;

                series.Points.AddXY(slice.DataTime, value);
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        /// <summary>
        /// Reads Plan_A slices instead of History and plots each at that plan slice's DataTime;
        /// each plan slice goes through DeviceResolver just like a history slice.
        /// </summary>
        private void LoadChart1FuturePlanData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性.Text))
                return;

            var series = chart1.Series["未来计划值"];
            series.XValueType = ChartValueType.DateTime;
            series.Points.Clear();

            // Only plan slices 0 and 1 are plotted, so this series has at most two points.
            for (int i = 0; i <= 1; i++)
            {
                var slice = DataCube.Future.Plan_A[i];
                if (slice == null)
                    continue;

                object device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                if (!PropertyResolver.TryGetValue(device, comboBox_属性.Text, out double value))
                    continue;

                series.Points.AddXY(slice.DataTime, value);
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        /// <summary>
        /// Same loop and offsets as the average series, but reads the same-day-last-year property
        /// from each slice.
        /// </summary>
        private void LoadChart1YearOnYearSameDayData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性.Text))
                return;

            var series = chart1.Series["去年同期值"];
            series.XValueType = ChartValueType.DateTime;
            series.Points.Clear();

            for (int i = -24; i <= 3; i++)
            {
                var slice = DataCube.History[i];
                if (slice == null)
                    continue;

                object device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                // Always reads this fixed property, whatever is chosen in comboBox_属性.
                if (!PropertyResolver.TryGetValue(device, "去年同日值", out double value))
                    continue;

                series.Points.AddXY(slice.DataTime, value);
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        /// <summary>
        /// Changing the station only rebuilds the property lists; the charts redraw through the
        /// property combos' own handlers.
        /// </summary>
        private void comboBox_设备_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshPropertyOptions();
        }

        /// <summary>
        /// Despite the 1 in its name, this is the handler wired to comboBox_属性. It reloads every
        /// checked chart1 series, including the two that ignore the chosen property.
        /// </summary>
        private void comboBox_属性1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadChart1CurrentCharts();
        }

        /// <summary>
        /// The slice choice only changes which properties are listed and what the query reads; the
        /// charts redraw because the property combos get new indexes.
        /// </summary>
        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshPropertyOptions();
        }

        /// <summary>
        /// One Stopwatch is restarted between stages, and each stage's time goes only to the debug
        /// output.
        /// </summary>
        private void dateTimePicker_基准时间_ValueChanged(object sender, EventArgs e)
        {
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // Order matters: the data is rebuilt first, then the option lists, and then the series
            // that are still shown are redrawn from the new data.
            Initialization.DataCube_Initializer.FullDataInitialize(dateTimePicker_基准时间.Value);
            System.Diagnostics.Debug.WriteLine($"[性能] FullDataInitialize: {stopwatch.ElapsedMilliseconds}ms");
            
            stopwatch.Restart();
            RefreshPropertyOptions(); //带动chart更新
            System.Diagnostics.Debug.WriteLine($"[性能] RefreshPropertyOptions: {stopwatch.ElapsedMilliseconds}ms");
            
            stopwatch.Restart();
            // chart2's yesterday series is not reloaded here; it is refreshed through
            // comboBox_属性2's handler when RefreshPropertyOptions sets that combo's index.
            LoadChart1CurrentCharts();
            System.Diagnostics.Debug.WriteLine($"[性能] LoadChart1CurrentCharts: {stopwatch.ElapsedMilliseconds}ms");
            
            stopwatch.Restart();
            LoadChart2CurrentValueData();
            System.Diagnostics.Debug.WriteLine($"[性能] LoadChart2CurrentValueData: {stopwatch.ElapsedMilliseconds}ms");
            System.Diagnostics.Debug.WriteLine($"[性能] ===== 基准时间切换总耗时结束 =====");
        }

        /// <summary>
        /// Unchecking clears only chart1's current series; chart2's current series is left as it
        /// is.
        /// </summary>
        private void checkBox_当前值_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_当前值.Checked)
                LoadChart1CurrentValueData();
            else
            {
                chart1.Series["当前值"].Points.Clear();
            }
            chart1.Update();
        }

        /// <summary>
        /// The only checkbox that drives both charts: chart1 uses comboBox_属性 and chart2 uses
        /// comboBox_属性2.
        /// </summary>
        private void checkBox_昨日值_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_昨日值.Checked)
            {
                LoadChart1YesterdayValueData();
                LoadChart2YesterdayPressureData();
            }
            else
            {
                chart1.Series["昨日值"].Points.Clear();
                chart2.Series["昨日值"].Points.Clear();
            }
            chart1.Update();
            chart2.Update();
        }

        private void checkBox_去年同期值_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_去年同期值.Checked)
                LoadChart1YearOnYearSameDayData();
            else chart1.Series["去年同期值"].Points.Clear();
            chart1.Update();
        }

        private void checkBox_去年同期均线_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_去年同期均线.Checked)
                LoadChart1YearOnYearAverageData();
            else chart1.Series["去年同期均线值"].Points.Clear();
            chart1.Update();
        }

        private void checkBox_未来计划_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_未来计划.Checked)
            {
                // The future plan is shown together with the current curve. Checking the box
                // raises its own handler, which loads current values. Otherwise they are reloaded
                // here directly, so they load only once.
                if (!checkBox_当前值.Checked)
                {
                    checkBox_当前值.Checked = true;
                }
                else
                {
                    LoadChart1CurrentValueData();
                }
                LoadChart1FuturePlanData();
            }
            else
            {
                chart1.Series["未来计划值"].Points.Clear();
                // Needed because no loader runs on this path; on the checked path
                // LoadChart1FuturePlanData updates the chart itself.
                chart1.Update();
            }
        }

        /// <summary>
        /// Reads a single value from the slice named in comboBox3, for the chosen station and
        /// chart1's property, and shows it in label1 with two decimals.
        /// </summary>
        private void button_查询_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性.Text))
            {
                label1.Text = "请选择设备和属性";
                return;
            }

            var slice = TimeResolver.GetSlice(comboBox3.Text);
            object device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
            // A missing device and an unreadable property give the same failure text.
            if (device == null || !PropertyResolver.TryGetValue(device, comboBox_属性.Text, out double result))
            {
                label1.Text = $"get data failed";
                return;
            }

            // Uses SetTime when the slice exists and falls back to "unknown time" when the slice
            // is null.
            string time = slice?.SetTime.ToString("yyyy-MM-dd HH:mm") ?? slice?.DataTime.ToString("yyyy-MM-dd HH:mm") ?? "unknown time";
            label1.Text = $"{comboBox3.Text} - {comboBox_设备.Text} - {comboBox_属性.Text}: {result:F2} (time: {time})";
        }

        private void button_复制到计划_Click(object sender, EventArgs e)
        {
            // 一进来就打印这行
            System.Diagnostics.Debug.WriteLine(">>> button_复制到计划 被点击了 <<<");
            // Only the plan slices are touched on success. On failure nothing below runs except
            // the status text.
            bool success = CopyHistory.CopyHistoryToPlan(true, true, true, true, true, true, true, 120);
            if (success)
            {
                var slice0 = DataCube.Future.Plan_A[0];
                if (slice0 != null)
                {
                    // Stamps the plan's start with the history base time.
                    slice0.SetTime = DataCube.History[0].DataTime;
                }
                // Re-applies the combo chosen in comboBox_换车 to the copied plan slice so its
                // outlet prediction follows the current selection.
                ApplyPlan0ComboAndPredictOutlet();
            }
            // No chart is redrawn after the copy; the plan series shows the copied data on its
            // next load, for instance when the plan box or a combo changes.
            label1.Text = success ? "复制成功" : "复制失败";
        }

        /// <summary>
        /// HitTest gives PointIndex -1 when the mouse is not on a data point, so such clicks leave
        /// label1 unchanged; otherwise the point's first Y value is shown.
        /// </summary>
        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            var results = chart1.HitTest(e.X, e.Y);
            if (results.PointIndex >= 0 && results.Series != null)
            {
                var dp = results.Series.Points[results.PointIndex];
                // XValue holds an OLE Automation date because the series XValueType is DateTime.
                var time = DateTime.FromOADate(dp.XValue);
                label1.Text = $"{results.Series.Name}: {dp.YValues[0]:F2}  时间: {time:yyyy-MM-dd HH:mm}";
            }
        }

        /// <summary>
        /// Only chart2 depends on this combo; chart1 is left untouched.
        /// </summary>
        private void comboBox_属性2_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadChart2CurrentValueData();
            if (checkBox_昨日值.Checked)
                LoadChart2YesterdayPressureData();
        }

        /// <summary>
        /// Mirrors LoadChart1CurrentValueData for chart2: offsets -24 to 0, up to 25 points,
        /// property from comboBox_属性2, and old points kept when either combo is blank.
        /// </summary>
        private void LoadChart2CurrentValueData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性2.Text))
                return;

            var series = chart2.Series["当前值"];
            series.XValueType = ChartValueType.DateTime;
            series.Points.Clear();

            for (int i = -24; i <= 0; i++)
            {
                var slice = DataCube.History[i];
                if (slice == null)
                    continue;

                object device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                if (!PropertyResolver.TryGetValue(device, comboBox_属性2.Text, out double value))
                    continue;

                series.Points.AddXY(slice.DataTime, value);
            }
            SetChart2AxisRange();
            chart2.Update();
        }

        /// <summary>
        /// Same window rule as SetChart1AxisRange, plus label formats: HH:mm for X and three
        /// decimals for Y.
        /// </summary>
        private void SetChart2AxisRange()
        {
            if (DataCube.History == null || DataCube.History.SliceCount == 0) return;
            var slice0 = DataCube.History[0];
            if (slice0 == null || slice0.DataTime == DateTime.MinValue) return;

            DateTime baseTime = slice0.DataTime;
            DateTime minTime = baseTime.AddHours(-24);
            DateTime maxTime = baseTime.AddHours(3);

            // Chart2's X axis is disabled in the designer. Its range is still set to chart1's
            // window so that SyncVerticalLine maps an X value to the same time on both charts.
            chart2.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "HH:mm";
            chart2.ChartAreas["ChartArea1"].AxisX.Minimum = minTime.ToOADate();
            chart2.ChartAreas["ChartArea1"].AxisX.Maximum = maxTime.ToOADate();
            chart2.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "F3";
        }

        /// <summary>
        /// Converts a click position on one chart to an X value and moves the other chart's cursor
        /// there; any exception from hit testing or cursor placement is swallowed, so the other
        /// cursor just stays where it was.
        /// </summary>
        private void SyncVerticalLine(Chart sourceChart, Chart targetChart, MouseEventArgs e)
        {
            try
            {
                var sourcePos = sourceChart.HitTest(e.X, e.Y);
                // ChartArea is null when the click lands outside a plot area, and then no cursor
                // is moved.
                if (sourcePos.ChartArea == null) return;

                // The X axis values are OLE Automation dates, so this value is a time that the
                // other chart's cursor can use directly.
                double xValue = sourcePos.ChartArea.AxisX.PixelPositionToValue(e.X);

                // ChartAreas[0] is the only area on each chart, the one named ChartArea1.
                targetChart.ChartAreas[0].CursorX.SetCursorPosition(xValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs together with chart1_MouseClick on the same click.
        /// </summary>
        private void chart1_Click(object sender, EventArgs e)
        {
            // Click supplies no coordinates, so the current mouse position is converted into this
            // chart's client coordinates.
            var pos = chart1.PointToClient(Control.MousePosition);
            var mouseEvent = new MouseEventArgs(MouseButtons.Left, 1, pos.X, pos.Y, 0);
            SyncVerticalLine(chart1, chart2, mouseEvent);
        }

        /// <summary>
        /// Mirror of chart1_Click with the roles swapped, so either chart can move the other's
        /// cursor.
        /// </summary>
        private void chart2_Click(object sender, EventArgs e)
        {
            var pos = chart2.PointToClient(Control.MousePosition);
            var mouseEvent = new MouseEventArgs(MouseButtons.Left, 1, pos.X, pos.Y, 0);
            SyncVerticalLine(chart2, chart1, mouseEvent);
        }

        /// <summary>
        /// Same hour alignment as LoadChart1YesterdayValueData, for comboBox_属性2 on chart2: offset
        /// i reads History[i - 24] and plots it at History[i].DataTime, up to 28 points.
        /// </summary>
        private void LoadChart2YesterdayPressureData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性2.Text))
                return;

            var series = chart2.Series["昨日值"];
            series.XValueType = ChartValueType.DateTime;
            series.Points.Clear();

            for (int i = -24; i <= 3; i++)
            {
                var currentSlice = DataCube.History[i];
                if (currentSlice == null)
                    continue;

                var yesterdaySlice = DataCube.History[i - 24];
                if (yesterdaySlice == null)
                    continue;

                object yesterdayDevice = DeviceResolver.GetDevice(comboBox_设备.Text, yesterdaySlice);
                if (yesterdayDevice == null) continue;

                if (!PropertyResolver.TryGetValue(yesterdayDevice, comboBox_属性2.Text, out double yesterdayValue))
                    continue;

                series.Points.AddXY(currentSlice.DataTime, yesterdayValue);
            }
            SetChart2AxisRange();
            chart2.Update();
        }

        /// <summary>
        /// Has no body; the prediction on a combination change comes from
        /// comboBox_换车_SelectedIndexChanged, added in Form114_Load.
        /// </summary>
        private void comboBox_换车_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo is written to the station in plan slice 0, but the recomputation below
            // runs on the station in plan slice 1. textBox1 lists both combos side by side.
            var plan0Station = DataCube.Future?.Plan_A?[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
            if (plan0Station != null)
            {
                plan0Station.Combo = comboBox1.Text;
            }
            // The chain is walked again so textBox1 shows what the stations hold after the write,
            // with "null" when a station cannot be reached.
            var plan0StationCheck = DataCube.Future?.Plan_A?[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
            var plan1StationCheck = DataCube.Future?.Plan_A?[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
            textBox1.Text = $"Plan_A[0].Combo = {plan0StationCheck?.Combo ?? "null"}\r\nPlan_A[1].Combo = {plan1StationCheck?.Combo ?? "null"}";
            var station = DataCube.Future?.Plan_A?[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
            // When the plan slice 1 station cannot be reached, the recomputation is skipped
            // without any message.
            station?.UpdateStationData();
            if (checkBox_未来计划.Checked)
                LoadChart1FuturePlanData();
        }

        /// <summary>
        /// Only components is released here; the controls in Controls are disposed by the base
        /// Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The series names and the "ChartArea1" name set here are the keys used by the Series[...]
        /// and ChartAreas[...] lookups above, so renaming them breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea1 = new ChartArea();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Series series2 = new Series();
            Series series3 = new Series();
            Series series4 = new Series();
            Series series5 = new Series();
            ChartArea chartArea2 = new ChartArea();
            Legend legend2 = new Legend();
            Series series6 = new Series();
            Series series7 = new Series();
            Series series8 = new Series();
            Series series9 = new Series();
            Series series10 = new Series();
            dateTimePicker_基准时间 = new DateTimePicker();
            comboBox_设备 = new ComboBox();
            comboBox_属性 = new ComboBox();
            button_查询 = new Button();
            label1 = new Label();
            comboBox3 = new ComboBox();
            chart1 = new Chart();
            checkBox_当前值 = new CheckBox();
            checkBox_昨日值 = new CheckBox();
            checkBox_去年同期值 = new CheckBox();
            checkBox_去年同期均线 = new CheckBox();
            button2 = new Button();
            checkBox_未来计划 = new CheckBox();
            chart2 = new Chart();
            comboBox_属性2 = new ComboBox();
            comboBox_换车 = new ComboBox();
            comboBox1 = new ComboBox();
            textBox1 = new TextBox();
            ((System.ComponentModel.ISupportInitialize)chart1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chart2).BeginInit();
            SuspendLayout();
            // 
            // dateTimePicker_基准时间
            // 
            dateTimePicker_基准时间.CustomFormat = "yyyy-MM-dd HH:mm";
            dateTimePicker_基准时间.Format = DateTimePickerFormat.Custom;
            dateTimePicker_基准时间.Location = new Point(1076, 35);
            dateTimePicker_基准时间.Name = "dateTimePicker_基准时间";
            dateTimePicker_基准时间.Size = new Size(200, 23);
            dateTimePicker_基准时间.TabIndex = 3;
            dateTimePicker_基准时间.ValueChanged += dateTimePicker_基准时间_ValueChanged;
            // 
            // comboBox_设备
            // 
            comboBox_设备.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_设备.FormattingEnabled = true;
            comboBox_设备.Location = new Point(1076, 123);
            comboBox_设备.Name = "comboBox_设备";
            comboBox_设备.Size = new Size(200, 25);
            comboBox_设备.TabIndex = 4;
            comboBox_设备.SelectedIndexChanged += comboBox_设备_SelectedIndexChanged;
            // 
            // comboBox_属性
            // 
            comboBox_属性.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_属性.FormattingEnabled = true;
            comboBox_属性.Location = new Point(1076, 166);
            comboBox_属性.Name = "comboBox_属性";
            comboBox_属性.Size = new Size(200, 25);
            comboBox_属性.TabIndex = 6;
            comboBox_属性.SelectedIndexChanged += comboBox_属性1_SelectedIndexChanged;
            // 
            // button_查询
            // 
            button_查询.Location = new Point(1076, 211);
            button_查询.Name = "button_查询";
            button_查询.Size = new Size(113, 26);
            button_查询.TabIndex = 7;
            button_查询.Text = "查询";
            button_查询.UseVisualStyleBackColor = true;
            button_查询.Click += button_查询_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(1076, 266);
            label1.Name = "label1";
            label1.Size = new Size(164, 17);
            label1.TabIndex = 8;
            label1.Text = "请选择设备、属性和时间切片";
            // 
            // comboBox3
            // 
            comboBox3.FormattingEnabled = true;
            comboBox3.Location = new Point(1076, 78);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(200, 25);
            comboBox3.TabIndex = 9;
            comboBox3.SelectedIndexChanged += comboBox3_SelectedIndexChanged;
            // 
            // chart1
            // 
            chart1.BackColor = SystemColors.Control;
            chart1.BorderlineColor = SystemColors.Control;
            chartArea1.AxisX.Interval = 1D;
            chartArea1.AxisX.IntervalType = DateTimeIntervalType.Hours;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Angle = -90;
            chartArea1.AxisX.LabelStyle.Format = "HH:mm";
            chartArea1.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea1.AxisX2.LineColor = Color.Silver;
            chartArea1.AxisY.MajorGrid.LineColor = Color.Silver;
            chartArea1.AxisY2.LineColor = Color.Gainsboro;
            chartArea1.BackColor = SystemColors.Control;
            chartArea1.CursorX.Interval = 0D;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorX.LineColor = SystemColors.ControlDarkDark;
            chartArea1.Name = "ChartArea1";
            chart1.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            chart1.Legends.Add(legend1);
            chart1.Location = new Point(127, 26);
            chart1.Name = "chart1";
            series1.BorderWidth = 2;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Spline;
            series1.Color = SystemColors.ControlDark;
            series1.Legend = "Legend1";
            series1.Name = "去年同期值";
            series2.BorderWidth = 2;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Spline;
            series2.Color = Color.Orange;
            series2.Legend = "Legend1";
            series2.Name = "昨日值";
            series3.BorderWidth = 3;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = SeriesChartType.Spline;
            series3.Color = Color.MidnightBlue;
            series3.Legend = "Legend1";
            series3.Name = "当前值";
            series4.BorderWidth = 2;
            series4.ChartArea = "ChartArea1";
            series4.ChartType = SeriesChartType.Spline;
            series4.Color = Color.LightSeaGreen;
            series4.Legend = "Legend1";
            series4.Name = "去年同期均线值";
            series5.BorderColor = Color.Cyan;
            series5.BorderWidth = 2;
            series5.ChartArea = "ChartArea1";
            series5.ChartType = SeriesChartType.Spline;
            series5.Legend = "Legend1";
            series5.Name = "未来计划值";
            chart1.Series.Add(series1);
            chart1.Series.Add(series2);
            chart1.Series.Add(series3);
            chart1.Series.Add(series4);
            chart1.Series.Add(series5);
            chart1.Size = new Size(930, 300);
            chart1.TabIndex = 11;
            chart1.Text = "chart1";
            // 
            // checkBox_当前值
            // 
            checkBox_当前值.AutoSize = true;
            checkBox_当前值.Location = new Point(1076, 308);
            checkBox_当前值.Name = "checkBox_当前值";
            checkBox_当前值.Size = new Size(63, 21);
            checkBox_当前值.TabIndex = 13;
            checkBox_当前值.Text = "当前值";
            checkBox_当前值.UseVisualStyleBackColor = true;
            checkBox_当前值.CheckedChanged += checkBox_当前值_CheckedChanged;
            // 
            // checkBox_昨日值
            // 
            checkBox_昨日值.AutoSize = true;
            checkBox_昨日值.Location = new Point(1076, 335);
            checkBox_昨日值.Name = "checkBox_昨日值";
            checkBox_昨日值.Size = new Size(111, 21);
            checkBox_昨日值.TabIndex = 14;
            checkBox_昨日值.Text = "昨日值（环比）";
            checkBox_昨日值.UseVisualStyleBackColor = true;
            checkBox_昨日值.CheckedChanged += checkBox_昨日值_CheckedChanged;
            // 
            // checkBox_去年同期值
            // 
            checkBox_去年同期值.AutoSize = true;
            checkBox_去年同期值.Location = new Point(1076, 362);
            checkBox_去年同期值.Name = "checkBox_去年同期值";
            checkBox_去年同期值.Size = new Size(135, 21);
            checkBox_去年同期值.TabIndex = 15;
            checkBox_去年同期值.Text = "去年同日值（同比）";
            checkBox_去年同期值.UseVisualStyleBackColor = true;
            checkBox_去年同期值.CheckedChanged += checkBox_去年同期值_CheckedChanged;
            // 
            // checkBox_去年同期均线
            // 
            checkBox_去年同期均线.AutoSize = true;
            checkBox_去年同期均线.Location = new Point(1076, 389);
            checkBox_去年同期均线.Name = "checkBox_去年同期均线";
            checkBox_去年同期均线.Size = new Size(99, 21);
            checkBox_去年同期均线.TabIndex = 16;
            checkBox_去年同期均线.Text = "去年同期均值";
            checkBox_去年同期均线.UseVisualStyleBackColor = true;
            checkBox_去年同期均线.CheckedChanged += checkBox_去年同期均线_CheckedChanged;
            // 
            // button2
            // 
            button2.Location = new Point(1213, 214);
            button2.Name = "button2";
            button2.Size = new Size(75, 23);
            button2.TabIndex = 17;
            button2.Text = "button2";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button_复制到计划_Click;
            // 
            // checkBox_未来计划
            // 
            checkBox_未来计划.AutoSize = true;
            checkBox_未来计划.Location = new Point(1076, 417);
            checkBox_未来计划.Name = "checkBox_未来计划";
            checkBox_未来计划.Size = new Size(87, 21);
            checkBox_未来计划.TabIndex = 18;
            checkBox_未来计划.Text = "未来计划值";
            checkBox_未来计划.UseVisualStyleBackColor = true;
            checkBox_未来计划.CheckedChanged += checkBox_未来计划_CheckedChanged;
            // 
            // chart2
            // 
            chart2.BackColor = SystemColors.Control;
            chart2.BorderlineColor = SystemColors.Control;
            chartArea2.AxisX.Enabled = AxisEnabled.False;
            chartArea2.AxisX.Interval = 1D;
            chartArea2.AxisX.IntervalType = DateTimeIntervalType.Hours;
            chartArea2.AxisX.IsLabelAutoFit = false;
            chartArea2.AxisX.LabelStyle.Angle = -90;
            chartArea2.AxisX.LabelStyle.Format = "HH";
            chartArea2.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea2.AxisX2.LineColor = Color.Silver;
            chartArea2.AxisY.MajorGrid.LineColor = Color.Silver;
            chartArea2.AxisY2.LineColor = Color.Gainsboro;
            chartArea2.BackColor = SystemColors.Control;
            chartArea2.CursorX.Interval = 0D;
            chartArea2.CursorX.IsUserEnabled = true;
            chartArea2.CursorX.IsUserSelectionEnabled = true;
            chartArea2.CursorX.LineColor = SystemColors.ControlDarkDark;
            chartArea2.Name = "ChartArea1";
            chart2.ChartAreas.Add(chartArea2);
            legend2.Enabled = false;
            legend2.Name = "Legend1";
            chart2.Legends.Add(legend2);
            chart2.Location = new Point(127, 335);
            chart2.Name = "chart2";
            series6.BorderWidth = 2;
            series6.ChartArea = "ChartArea1";
            series6.ChartType = SeriesChartType.Spline;
            series6.Color = SystemColors.ControlDark;
            series6.Legend = "Legend1";
            series6.Name = "去年同期值";
            series6.YValuesPerPoint = 4;
            series7.ChartArea = "ChartArea1";
            series7.ChartType = SeriesChartType.Spline;
            series7.Color = Color.MediumTurquoise;
            series7.Legend = "Legend1";
            series7.Name = "昨日值";
            series8.BorderWidth = 3;
            series8.ChartArea = "ChartArea1";
            series8.ChartType = SeriesChartType.Spline;
            series8.Color = Color.MidnightBlue;
            series8.Legend = "Legend1";
            series8.Name = "当前值";
            series9.BorderWidth = 2;
            series9.ChartArea = "ChartArea1";
            series9.ChartType = SeriesChartType.Spline;
            series9.Color = Color.LightSeaGreen;
            series9.Legend = "Legend1";
            series9.Name = "去年同期均线值";
            series10.BorderColor = Color.Cyan;
            series10.BorderWidth = 2;
            series10.ChartArea = "ChartArea1";
            series10.ChartType = SeriesChartType.Spline;
            series10.Legend = "Legend1";
            series10.Name = "未来计划值";
            chart2.Series.Add(series6);
            chart2.Series.Add(series7);
            chart2.Series.Add(series8);
            chart2.Series.Add(series9);
            chart2.Series.Add(series10);
            chart2.Size = new Size(930, 150);
            chart2.TabIndex = 19;
            chart2.Text = "chart2";
            chart2.Click += chart2_Click;
            // 
            // comboBox_属性2
            // 
            comboBox_属性2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_属性2.FormattingEnabled = true;
            comboBox_属性2.Location = new Point(1076, 459);
            comboBox_属性2.Name = "comboBox_属性2";
            comboBox_属性2.Size = new Size(200, 25);
            comboBox_属性2.TabIndex = 20;
            comboBox_属性2.SelectedIndexChanged += comboBox_属性2_SelectedIndexChanged;
            // 
            // comboBox_换车
            // 
            comboBox_换车.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_换车.FormattingEnabled = true;
            comboBox_换车.Location = new Point(1076, 511);
            comboBox_换车.Name = "comboBox_换车";
            comboBox_换车.Size = new Size(200, 25);
            comboBox_换车.TabIndex = 21;
            comboBox_换车.SelectedIndexChanged += comboBox_换车_SelectedIndexChanged_1;
            // 
            // comboBox1
            // 
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new Point(1076, 563);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(200, 25);
            comboBox1.TabIndex = 22;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            // 
            // textBox1
            // 
            textBox1.Location = new Point(739, 521);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(250, 105);
            textBox1.TabIndex = 23;
            // 
            // Form114
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1715, 1041);
            Controls.Add(textBox1);
            Controls.Add(comboBox1);
            Controls.Add(comboBox_换车);
            Controls.Add(comboBox_属性2);
            Controls.Add(chart2);
            Controls.Add(checkBox_未来计划);
            Controls.Add(button2);
            Controls.Add(checkBox_去年同期均线);
            Controls.Add(checkBox_去年同期值);
            Controls.Add(checkBox_昨日值);
            Controls.Add(checkBox_当前值);
            Controls.Add(chart1);
            Controls.Add(comboBox3);
            Controls.Add(label1);
            Controls.Add(button_查询);
            Controls.Add(comboBox_属性);
            Controls.Add(comboBox_设备);
            Controls.Add(dateTimePicker_基准时间);
            Name = "Form114";
            Text = "Form114";
            Load += Form114_Load;
            ((System.ComponentModel.ISupportInitialize)chart1).EndInit();
            ((System.ComponentModel.ISupportInitialize)chart2).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

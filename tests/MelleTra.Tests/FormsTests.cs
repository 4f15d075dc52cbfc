/*
 * Opens each of the other forms on the test database and drives it through its controls: Form5's
 * time-slot table, Form103's device tree and property grids, the trend charts of Form107 and
 * Form108, the predictions of Form109 and Form110 into Plan_A[1], Form111's combo and unit edits,
 * and Form114's query, charts, copy and prediction. Most tests go through AtBaseTime, which loads
 * the base time with the form's own picker before the checks, so every expected value can be
 * recomputed from TestDatabase. Find and All look controls and tree nodes up anywhere in the form,
 * and each lookup fails unless exactly the expected items exist.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;
using MelleTra.DataResolver;
using MelleTra.Models;
using static MelleTra.Tests.DataCubeTests;

namespace MelleTra.Tests
{
    /// <summary>Each form's jobs, driven through its controls as the start opens it, on the test database.</summary>
    public class FormsTests
    {
        static readonly DateTime T = TestDatabase.BaseTime;
        /// <summary>
        /// 高二级's flow at the base time, the value most charts and texts are checked against.
        /// </summary>
        static readonly double Flow = TestDatabase.GaoerjiFlow(T);

        /// <summary>
        /// Searches nested controls too; Single throws if no control or several have the name.
        /// </summary>
        static TControl Find<TControl>(Form form, string name) where TControl : Control => (TControl)form.Controls.Find(name, true).Single();

        /// <summary>
        /// Flattens a tree depth first, each node before its children, so counts cover every level.
        /// </summary>
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(node => All(node.Nodes).Prepend(node));

        /// <summary>Opens the form, loads the base time through its date picker, then runs the check.</summary>
        static void AtBaseTime(string name, string picker, Action<Form> check)
        {
            TestDatabase.Ensure();
            UI.WithForm(name, form =>
            {
                // Setting the picker is what loads the cube for the form; the check runs only
                // after that.
                Find<DateTimePicker>(form, picker).Value = T;
                check(form);
            });
        }

        [Fact]
        public void Form5TablesThePlanSlotsAndEnterMovesSlotTwo()
        {
            // Form5 opens on a freshly rebuilt cube at T, without loading the database.
            DataCube.Reinitialize(T);
            UI.WithForm("Form5", form =>
            {
                var (box, table) = (Find<TextBox>(form, "textBox1"), Find<TextBox>(form, "textBox3"));
                // Slot two starts at 09:00, and the table holds 13 non-empty lines, the last slot
                // 第12时段 starting 19:00 for 60 minutes.
                Assert.Equal("09:00", box.Text);
                Assert.Equal(13, table.Lines.Count(line => line != ""));
                Assert.Contains("第12时段           19:00              60", table.Text);
                Assert.Contains("深井泵站总台数: 4", Find<TextBox>(form, "textBox2").Text);

                box.Text = "09:30";
                // Enter applies 09:30 to slot two and button2 rebuilds the table: slot 1 now runs
                // 08:00 to 09:30, 90 minutes, and slot 2 runs 09:30 to 10:00, 30 minutes.
                UI.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Find<Button>(form, "button2").PerformClick();
                Assert.Contains("第01时段           08:00              90", table.Text);
                Assert.Contains("第02时段           09:30              30", table.Text);
                Assert.Contains("第二时段开始时间: 09:30", Find<TextBox>(form, "textBox2").Text);

                // button1 opens a Form2 window, which is closed so it does not outlive the test.
                Find<Button>(form, "button1").PerformClick();
                var plan = Application.OpenForms.OfType<Form2>().Single();
                Assert.True(plan.Visible);
                plan.Close();
            });
        }

        [Fact]
        public void EveryForm103TreeNodeNamesADevice() => UI.Run(() =>
        {
            using var form = Program.CreateForm("Form103");
            var slice = DataCube.History[0];
            var nodes = All(Find<TreeView>(form, "treeView1").Nodes).ToList();
            // Form103's tree has 33 nodes over all levels, and every name must resolve to a device
            // of History[0]; three names are checked against the exact object.
            Assert.Equal(33, nodes.Count);
            Assert.All(nodes, node => Assert.NotNull(DeviceResolver.GetDevice(node.Text, slice)));
            var qin = Chain(slice).ThirdLevel.Stations[1];
            Assert.Same(qin, DeviceResolver.GetDevice("覃家岗泵站", slice));
            Assert.Same(qin.UnitList[2], DeviceResolver.GetDevice("lanmelio3#机组", slice));
            Assert.Same(Chain(slice).WaterPools.GaoErji1, DeviceResolver.GetDevice("高二级1#清水池", slice));
        });

        [Fact]
        public void Form103ShowsTheStationItsFirstUnitAndAnyTreeNode() => AtBaseTime("Form103", "dateTimePicker1", form =>
        {
            Find<ComboBox>(form, "comboBox1").SelectedItem = "History[0]";
            Find<ComboBox>(form, "comboBox2").SelectedItem = "三级供水B泵站";
            var qin = Chain(DataCube.History[0]).ThirdLevel.Stations[1];
            // 覃家岗's test flow is 1200 plus 10 per hour of the day, so 1280 at hour 8.
            Assert.Equal(1200 + 10 * T.Hour, qin.OutletFlowRate);
            Assert.Same(qin, Find<PropertyGrid>(form, "propertyGrid1").SelectedObject);
            Assert.Same(qin.UnitList[0], Find<PropertyGrid>(form, "propertyGrid2").SelectedObject);
            // A new date with no node selected shows the station of the reloaded cube.
            Find<DateTimePicker>(form, "dateTimePicker1").Value = T.AddHours(-30);
            Assert.Same(Chain(DataCube.History[0]).ThirdLevel.Stations[1], Find<PropertyGrid>(form, "propertyGrid1").SelectedObject);
            Assert.EndsWith("数据时间:2026-03-09 02:00", form.Text);

            var tree = Find<TreeView>(form, "treeView1");
            // Selecting the 深井泵站 node shows that station and puts the node name in front of the
            // title.
            tree.SelectedNode = All(tree.Nodes).Single(node => node.Text == "深井泵站");
            Assert.Same(Shenjing(DataCube.History[0]), Find<PropertyGrid>(form, "propertyGrid1").SelectedObject);
            Assert.Equal("节点 - 深井泵站 | 数据时间:2026-03-09 02:00", form.Text);
        });

        [Fact]
        public void Form107ChartsTheBaseDayAndItsCheckboxesToggleTheLines() => AtBaseTime("Form107", "dateTimePicker1", form =>
        {
            var series = Find<Chart>(form, "chart1").Series;
            Assert.Equal("高二级流量分析\n基准时间: 2026-03-10 08:00", Find<Chart>(form, "chart1").Titles.Single().Text);
            // Every line has 25 hourly points; index 24 is the base hour, where actual,
            // yesterday's and the two last-year averages are checked.
            Assert.All(series, line => Assert.Equal(25, line.Points.Count));
            Assert.Equal(Flow, series["实际流量"].Points[24].YValues[0]);
            Assert.Equal(TestDatabase.GaoerjiFlow(T.AddDays(-1)), series["昨日值"].Points[24].YValues[0]);
            // Last year's rows are one lower, so both last-year averages read Flow - 1.
            Assert.Equal(Flow - 1, series["去年同月均值"].Points[24].YValues[0], 6);
            Assert.Equal(Flow - 1, series["去年同期均值"].Points[24].YValues[0], 6);
            // The middle band must lie between the lower and upper bands.
            Assert.InRange(series["2日中轨"].Points[24].YValues[0], series["2日下轨"].Points[24].YValues[0], series["2日上轨"].Points[24].YValues[0]);
            Assert.Contains($"  0h (08:00): 实际= {Flow:F0}", Find<TextBox>(form, "textBox1").Text);

            // The checkboxes sit in panels and are keyed by their text.
            var boxes = form.Controls.OfType<Panel>().SelectMany(panel => panel.Controls.OfType<CheckBox>()).ToDictionary(box => box.Text);
            // The band lines start hidden.
            Assert.False(series["2日上轨"].Enabled);
            boxes["布林线"].Checked = true;
            foreach (var name in new[] { "昨日值", "去年同月均值", "去年同期均值" }) boxes[name].Checked = false;
            // After 布林线 is turned on and the three comparison lines off, the first four series
            // must be on and the last three off, and button1 must keep that pattern.
            Assert.Equal(new[] { true, true, true, true, false, false, false }, series.Select(line => line.Enabled));
            Find<Button>(form, "button1").PerformClick();
            Assert.Equal(new[] { true, true, true, true, false, false, false }, series.Select(line => line.Enabled));
        });

        [Fact]
        public void Form108ChartsActualYesterdayAndLastYearInViewAndTabulatesTheDay() => AtBaseTime("Form108", "dateTimePicker1", form =>
        {
            var chart = Find<Chart>(form, "chart1");
            var axis = chart.ChartAreas[0].AxisX;
            foreach (var line in chart.Series)
            {
                // Every line has 49 points, all inside the axis minimum and maximum; index 24 is
                // the base hour.
                Assert.Equal(49, line.Points.Count);
                Assert.All(line.Points, point => Assert.InRange(point.XValue, axis.Minimum, axis.Maximum));
            }
            Assert.Equal(Flow, chart.Series["实际流量"].Points[24].YValues[0]);
            Assert.Equal(TestDatabase.GaoerjiFlow(T.AddDays(-1)), chart.Series["昨日值"].Points[24].YValues[0]);
            var table = Find<TextBox>(form, "textBox1").Lines.Where(line => line != "").ToList();
            Assert.Equal(25, table.Count);
            // The last of the 25 table lines is the base hour, 0h, with combo 3大, three running
            // units and the two inlet pressures of the test rows.
            Assert.Equal($"0h: 高二级运行工况=3大, 高二级运行台数=3,出水流量={Flow:F0}, 黄桷湾进水压力=0.12, 覃家岗进水压力=0.23", table[24]);
        });

        [Fact]
        public void Form109PredictsPlanSliceOneForTheChosenCombo() => AtBaseTime("Form109", "dateTimePicker1", form =>
        {
            Find<ComboBox>(form, "comboBox1").SelectedItem = "3大1小";
            // Choosing a combo copies History[0]'s second-level end pressure into Plan_A[0] and
            // predicts Plan_A[1] for that combo with a positive flow.
            Assert.Equal(Chain(DataCube.History[0]).SecondLevelEndPressure, Chain(DataCube.Future.Plan_A[0]).SecondLevelEndPressure);
            var predicted = Gaoerji(DataCube.Future.Plan_A[1]);
            Assert.Equal("3大1小", predicted.Combo);
            Assert.True(predicted.OutletFlowRate > 0);
            // textBox2 must match exactly, with CRLF line breaks, three decimals for pressure and
            // none for flow.
            Assert.Equal($"Plan[1] 预测：\r\n工况：3大1小\r\n出水压力：{predicted.OutletPressure:F3} MPa\r\n出水流量：{predicted.OutletFlowRate:F0} m³/h",
                Find<TextBox>(form, "textBox2").Text);
            Assert.Contains($"出口流量: {Flow:F0} m³/h", Find<TextBox>(form, "textBox3").Text);
            // textBox4 shows the actual flow of the hour after the base.
            Assert.Contains($"出水流量：{TestDatabase.GaoerjiFlow(T.AddHours(1)):F0} m³/h", Find<TextBox>(form, "textBox4").Text);
        });

        [Fact]
        public void Form110MatchesTheChosenComboIntoPlanSliceOne() => AtBaseTime("Form110", "dateTimePicker1", form =>
        {
            Find<ComboBox>(form, "comboBox1").SelectedItem = "3大";
            var plan1 = Gaoerji(DataCube.Future.Plan_A[1]);
            // Choosing 3大 matches it into Plan_A[1], whose flow and pressure the report must
            // quote.
            Assert.Equal("3大", plan1.Combo);
            var report = Find<TextBox>(form, "textBox1").Text;
            Assert.Contains($"预测流量: {(int)plan1.OutletFlowRate} m3/h", report);
            Assert.Contains($"预测压力: {plan1.OutletPressure:F3} MPa", report);
            Assert.Contains("预测精度: 极准", report);
            // The match score prints in scientific notation with a three-digit exponent, such as
            // 2.35E-009, so it must lie from 1E-9 up to below 1E-8.
            Assert.Matches(@"匹配S值: [1-9]\.\d\dE-009", report);
            Assert.Contains($"出水流量：{plan1.OutletFlowRate:F0} m3/h", Find<TextBox>(form, "textBox3").Text);
            Assert.Contains($"出水流量：{Flow:F0} m3/h", Find<TextBox>(form, "textBox2").Text);
            Assert.Contains($"出水流量: {TestDatabase.GaoerjiFlow(T.AddHours(1)):F0} m3/h", Find<TextBox>(form, "textBox4").Text);
        });

        [Fact]
        public void Form111SetsCombosAndTogglesUnitsOnPlansButNotOnHistory() => AtBaseTime("Form111", "dateTimePicker1", form =>
        {
            var (slices, combo, text) = (Find<ComboBox>(form, "comboBox2"), Find<ComboBox>(form, "comboBox1"), Find<TextBox>(form, "textBox1"));
            // Labels are keyed by text; unit labels run 1# to 6#, with running units green.
            var labels = form.Controls.OfType<Label>().ToDictionary(label => label.Text);
            Assert.Contains("高二级运行工况：3大", text.Text);
            // On History[0] choosing 4大 must change nothing: the combo stays 3大 with units 1 to 3
            // green.
            combo.SelectedItem = "4大";
            Assert.Equal("3大", Gaoerji(DataCube.History[0]).Combo);
            Assert.Equal(new[] { true, true, true, false, false, false }, Enumerable.Range(1, 6).Select(unit => labels[$"{unit}#"].BackColor == Color.Green));

            slices.SelectedItem = "Plan[0]";
            Assert.Contains("高二级运行工况：3大", text.Text);
            combo.SelectedItem = "2大1小";
            // On Plan[0] the combo becomes 2大1小, and a click on 6# starts unit 6, making 3大1小 with
            // units 1, 2, 4 and 6 green.
            UI.Raise(labels["6#"], "OnClick", EventArgs.Empty);
            var plan = Gaoerji(DataCube.Future.Plan_A[0]);
            Assert.Equal("3大1小", plan.Combo);
            Assert.Equal(new[] { true, true, false, true, false, true }, Enumerable.Range(1, 6).Select(unit => labels[$"{unit}#"].BackColor == Color.Green));
            Assert.Contains("高二级运行工况：3大1小", text.Text);
        });

        [Fact]
        public void Form114OffersAPoolItsOneProperty() => UI.Run(() =>
        {
            using var form = Program.CreateForm("Form114");
            var devices = Find<ComboBox>(form, "comboBox_设备");
            // Form114 is opened here without loading the database; adding a pool device and
            // selecting it must offer 当前液位 as its property.
            devices.Items.Add("二级供水清水池");
            devices.SelectedIndex = 0;
            Assert.Equal("当前液位", Find<ComboBox>(form, "comboBox_属性").Text);
        });

        [Fact]
        public void Form114QueriesChartsSyncsCopiesAndPredicts()
        {
            TestDatabase.Ensure();
            UI.WithForm("Form114", form =>
            {
                // Lines shown before the base time is loaded follow it.
                foreach (var name in new[] { "checkBox_昨日值", "checkBox_去年同期值", "checkBox_去年同期均线", "checkBox_未来计划" })
                    Find<CheckBox>(form, name).Checked = true;
                Find<DateTimePicker>(form, "dateTimePicker_基准时间").Value = T;
                // The device list and its order as the form fills it after loading.
                Assert.Equal(new[] { "二级供水泵站", "二级供水B泵站", "一级供水泵站", "三级供水A泵站", "三级供水B泵站", "三级供水C泵站" },
                    Find<ComboBox>(form, "comboBox_设备").Items.Cast<string>());
                Assert.Equal("出水流量", Find<ComboBox>(form, "comboBox_属性").Text);
                Find<Button>(form, "button_查询").PerformClick();
                var label = Find<Label>(form, "label1");
                // The query label gives the slice, device, property, the flow to two decimals and
                // the hour.
                Assert.Equal($"History[0] - 二级供水泵站 - 出水流量: {Flow:F2} (time: 2026-03-10 08:00)", label.Text);

                var (chart1, chart2) = (Find<Chart>(form, "chart1"), Find<Chart>(form, "chart2"));
                // The first four series each have a point at index 24, the base hour, valued last
                // year's flow, yesterday's, today's and last year's again; the fifth has only two
                // points.
                Assert.Equal(new[] { 28, 28, 25, 28, 2 }, chart1.Series.Select(line => line.Points.Count));
                Assert.Equal(new[] { Flow - 1, TestDatabase.GaoerjiFlow(T.AddDays(-1)), Flow, Flow - 1 }, chart1.Series.Take(4).Select(line => line.Points[24].YValues[0]));
                Assert.Equal(new[] { 25, 28 }, new[] { "当前值", "昨日值" }.Select(name => chart2.Series[name].Points.Count));
                // On chart2 both current and yesterday's values read 0.396 at the base hour.
                Assert.All(new[] { "当前值", "昨日值" }, name => Assert.Equal(0.396, chart2.Series[name].Points[24].YValues[0], 6));
                Find<CheckBox>(form, "checkBox_昨日值").Checked = false;
                // Unchecking a box empties its series rather than only hiding it.
                Assert.Empty(chart1.Series["昨日值"].Points);

                // Refresh lays the chart out so pixel positions map to axis values before the
                // sync.
                chart1.Refresh();
                form.GetType().GetMethod("SyncVerticalLine", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, [chart1, chart2, new MouseEventArgs(MouseButtons.Left, 1, chart1.Width / 2, chart1.Height / 2, 0)]);
                var cursor = chart2.ChartAreas[0].CursorX;
                var position = (double)cursor.GetType().GetProperty("Position", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cursor);
                // The synced cursor on chart2 must sit between twenty hours before the base time
                // and the base time.
                Assert.InRange(DateTime.FromOADate(position), T.AddHours(-20), T);

                // A click on a point names its line, value and time.
                var (at, area) = (T.AddHours(-12), chart1.ChartAreas[0]);
                int Pixel(Axis axis, double value) => Enumerable.Range(0, chart1.Width).OrderBy(px => Math.Abs(axis.PixelPositionToValue(px) - value)).First();
                // The click targets the pixel nearest both the time twelve hours back and that
                // hour's flow; any of three lines may be hit there, so the label may carry Flow or
                // Flow - 1.
                UI.Raise(chart1, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, Pixel(area.AxisX, at.ToOADate()), Pixel(area.AxisY, TestDatabase.GaoerjiFlow(at)), 0));
                Assert.Matches($"^(当前值|去年同期值|去年同期均线值): ({TestDatabase.GaoerjiFlow(at):F2}|{TestDatabase.GaoerjiFlow(at) - 1:F2})  时间: {at:yyyy-MM-dd HH:mm}$", label.Text);

                Find<Button>(form, "button2").PerformClick();
                // button2 copies into Plan_A: slice 0 is set at T and takes 2大1小.
                Assert.Equal("复制成功", label.Text);
                Assert.Equal(T, DataCube.Future.Plan_A[0].SetTime);
                Assert.Equal("2大1小", Gaoerji(DataCube.Future.Plan_A[0]).Combo);
                var before = Gaoerji(DataCube.Future.Plan_A[1]).OutletFlowRate;
                // Switching to 3大1小 must raise Plan_A[1]'s predicted flow and move the future-plan
                // line's second point with it; choosing 4大 in comboBox1 must keep that point equal
                // to Plan_A[1]'s flow.
                Find<ComboBox>(form, "comboBox_换车").SelectedItem = "3大1小";
                Assert.Equal("3大1小", Gaoerji(DataCube.Future.Plan_A[0]).Combo);
                Assert.True(Gaoerji(DataCube.Future.Plan_A[1]).OutletFlowRate > before);
                Assert.Equal(Gaoerji(DataCube.Future.Plan_A[1]).OutletFlowRate, chart1.Series["未来计划值"].Points[1].YValues[0]);
                Find<ComboBox>(form, "comboBox1").SelectedItem = "4大";
                Assert.Equal(Gaoerji(DataCube.Future.Plan_A[1]).OutletFlowRate, chart1.Series["未来计划值"].Points[1].YValues[0]);
            });
        }
    }
}

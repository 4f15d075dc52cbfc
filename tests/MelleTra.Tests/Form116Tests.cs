/*
 * Drives the main window, Form116, through its private controls on the test database: the picker
 * reloads the cube, the slice combo and the tree choose what the property grid shows, and the
 * trend charts, the plant diagram, unit clicks on plan slices, plan creation, the Plan_F
 * scheduling report and the ten-minute tab are each checked. One MainWindow fixture serves the
 * whole class, so every test shares the form and the cube and puts the picker, slice and device
 * back where it found them. Controls are reached by field name through reflection, and clicks go
 * through the control's own OnClick so the form's handlers run as they would for a user. Plans are
 * made once, by whichever test first calls MakePlans.
 */
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;
using MelleTra.DataResolver;
using MelleTra.Models;
using static MelleTra.Tests.DataCubeTests;

namespace MelleTra.Tests
{
    /// <summary>The main window as the start opens it, loaded once on the test database.</summary>
    public sealed class MainWindow : IDisposable
    {
        /// <summary>
        /// Created in the constructor and shared by every test of the class.
        /// </summary>
        public Form Form;
        /// <summary>
        /// OpenedOn keeps the slice combo's text right after the first load; AfterPlans stays null
        /// until MakePlans runs and then keeps the slice shown after the plans are made.
        /// </summary>
        public string OpenedOn, AfterPlans;

        public MainWindow() => UI.Run(() =>
        {
            TestDatabase.Ensure();
            Form = Program.CreateForm("Form116");
            Form.Show();
            Application.DoEvents();
            // Setting the picker loads the base time; only after that does the slice combo show
            // the slice the window opens on.
            Get<DateTimePicker>("dateTimePicker_基准时间").Value = TestDatabase.BaseTime;
            OpenedOn = Get<ComboBox>("comboBox_时间切片").Text;
        });

        /// <summary>
        /// Reads a private instance field of the form by name; with a wrong name GetField returns
        /// null and the call throws.
        /// </summary>
        public T Get<T>(string name) => (T)Form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);

        /// <summary>A click as the user makes it: the control's own Click event.</summary>
        public static void Click(Control control) => UI.Raise(control, "OnClick", EventArgs.Empty);

        public void Select(string slice) => Get<ComboBox>("comboBox_时间切片").SelectedItem = slice;

        /// <summary>"▲ 创建未来数据", once: copies history into the plans and forecasts them.</summary>
        public void MakePlans()
        {
            // Lets several tests call this while the plans are still made only once per window;
            // later calls keep the first AfterPlans.
            if (AfterPlans != null) return;
            Click(Get<Button>("button_模拟计划"));
            AfterPlans = Get<ComboBox>("comboBox_时间切片").Text;
        }

        /// <summary>
        /// xUnit disposes the fixture after the class's last test, which closes the form.
        /// </summary>
        public void Dispose() => UI.Run(() => Form.Close());
    }

    /// <summary>
    /// xUnit hands the one shared MainWindow to each test through this constructor.
    /// </summary>
    public class Form116Tests(MainWindow main) : IClassFixture<MainWindow>
    {
        static Series Line(Chart chart, string name) => chart.Series[name];

        [Fact]
        public void OpensOnHistoryZeroAndThePickerReloadsIt() => UI.Run(() =>
        {
            var picker = main.Get<DateTimePicker>("dateTimePicker_基准时间");
            var current = Line(main.Get<Chart>("chart1"), "当前值");
            Assert.Equal("History[0]", main.OpenedOn);
            // The current-value line has a point at the picker time carrying the database's flow
            // for that hour.
            Assert.Equal(TestDatabase.GaoerjiFlow(picker.Value), current.Points.Single(p => p.XValue == picker.Value.ToOADate()).YValues[0]);
            // Both comparison lines are switched on before the reload so the check below sees them
            // follow the new time.
            main.Get<CheckBox>("checkBox_去年同期值").Checked = main.Get<CheckBox>("checkBox_昨日值").Checked = true;

            // Moving the picker thirty hours back reloads the cube: History[0] now sits at the new
            // time and the chart shows that hour's flow.
            picker.Value = TestDatabase.BaseTime.AddHours(-30);
            Assert.Equal(picker.Value, DataCube.History[0].DataTime);
            Assert.Equal(TestDatabase.GaoerjiFlow(picker.Value), current.Points.Single(p => p.XValue == picker.Value.ToOADate()).YValues[0]);
            foreach (var shown in new[] { Line(main.Get<Chart>("chart1"), "去年同期值"), Line(main.Get<Chart>("chart2"), "昨日值") })
                Assert.Equal(picker.Value.AddHours(3).ToOADate(), shown.Points.Last().XValue);
            // Puts back the base time for the other tests sharing the window.
            picker.Value = TestDatabase.BaseTime;
        });

        [Fact]
        public void TheSliceComboAndTheTreeChooseWhatTheGridShows() => UI.Run(() =>
        {
            var grid = main.Get<PropertyGrid>("propertyGrid1");
            var tree = main.Get<TreeView>("treeView1");
            main.Select("History[-2]");
            // Find searches the whole tree and Single fails unless exactly one node has this name;
            // the 3# node shows unit index 2.
            tree.SelectedNode = tree.Nodes.Find("二级供水3#机组", true).Single();
            Assert.Same(Gaoerji(DataCube.History[-2]).UnitList[2], grid.SelectedObject);
            main.Select("History[-1]");
            // Changing the slice while the node stays selected moves the grid to the same unit of
            // the new slice.
            Assert.Same(Gaoerji(DataCube.History[-1]).UnitList[2], grid.SelectedObject);
            tree.SelectedNode = tree.Nodes.Find("一级供水自动模型", true).Single();
            Assert.Same(Shenjing(DataCube.History[-1]).PLC_01, grid.SelectedObject);

            // Clicking the pool bar and then the station label selects those objects of the
            // current slice, History[-1].
            MainWindow.Click(main.Get<Control>("customProgressBar1"));
            Assert.Same(Chain(DataCube.History[-1]).WaterPools.GaoErji0, grid.SelectedObject);
            MainWindow.Click(main.Get<Label>("label2007"));
            Assert.Same(Gaoerji(DataCube.History[-1]), grid.SelectedObject);
            // Restores the slice the other tests expect.
            main.Select("History[0]");
        });

        [Fact]
        public void TrendChartsFillTheirSeriesAndAClickSyncsTheCursor() => UI.Run(() =>
        {
            var (chart1, chart2) = (main.Get<Chart>("chart1"), main.Get<Chart>("chart2"));
            main.Get<ComboBox>("comboBox_设备").SelectedItem = "一级供水泵站";
            // Removing the log first lets the later assertion show that checking these boxes
            // writes no debug file.
            File.Delete(@"C:\temp\MA_Debug.log");
            foreach (var box in new[] { "checkBox_昨日值", "checkBox_去年同期值", "checkBox_去年同期均线", "checkBok_MA均线" })
                main.Get<CheckBox>(box).Checked = true;
            Assert.False(File.Exists(@"C:\temp\MA_Debug.log"));
            foreach (var name in new[] { "当前值", "昨日值", "去年同期值", "去年同期均线值", "MA均线" })
                Assert.NotEmpty(Line(chart1, name).Points);
            Assert.NotEmpty(Line(chart2, "昨日值").Points);

            var x = TestDatabase.BaseTime.AddHours(-5).ToOADate();
            var area = chart1.ChartAreas[0];
            // Scans every pixel column and keeps the one whose axis value is nearest to five hours
            // before the base time.
            int pixel = Enumerable.Range(0, chart1.Width).OrderBy(px => Math.Abs(area.AxisX.PixelPositionToValue(px) - x)).First();
            // What a click at that pixel hands on: the form reads the pointer, then syncs the cursor.
            main.Form.GetType().GetMethod("SyncVerticalLine", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(main.Form, [chart1, chart2, new MouseEventArgs(MouseButtons.Left, 1, pixel, chart1.Height / 2, 0)]);
            // After the sync both charts' titles must name the clicked hour.
            var time = "时间: " + TestDatabase.BaseTime.AddHours(-5).ToString("HH:mm");
            Assert.Contains(time, chart1.Titles[0].Text);
            Assert.Contains(time, chart2.Titles[0].Text);

            // chart2's title names the device and property it shows: 覃家岗's outlet pressure is 0.45 in the test rows.
            main.Get<ComboBox>("comboBox_设备").SelectedItem = "三级供水B泵站";
            // The exact title for 三级供水B泵站: device, property, History[0]'s hour and the value 0.45.
            Assert.Equal($"三级供水B泵站 - 出水压力 | 时间: {DataCube.History[0].DataTime:HH:mm}  数值: 0.45", chart2.Titles[0].Text);
            var property2 = main.Get<ComboBox>("comboBox_属性2");
            property2.SelectedIndex = 1;
            // Choosing the second property renames chart2's title after it.
            Assert.StartsWith($"三级供水B泵站 - {property2.Text} |", chart2.Titles[0].Text);
            // Restores the device the window opened with.
            main.Get<ComboBox>("comboBox_设备").SelectedItem = "二级供水泵站";
        });

        [Fact]
        public void TheDiagramShowsUnitsAndLevelsOfTheSlice() => UI.Run(() =>
        {
            main.Select("History[-3]");
            var gaoerji = Gaoerji(DataCube.History[-3]);
            for (int unit = 0; unit < 6; unit++)
                Assert.Equal(gaoerji.UnitList[unit].IsRunning ? Color.FromArgb(32, 144, 255) : Color.FromArgb(45, 45, 45),
                    main.Get<Label>($"label_210{unit + 1}").BackColor);
            Assert.Equal(Chain(DataCube.History[-3]).WaterPools.GaoErji0.LiquidLevel, main.Get<MelleTra.tools.CustomProgressBar>("customProgressBar_H0").Value);
            // 覃家岗清水池 and the mean of 梨树湾1#/2# in the test rows
            Assert.Equal((3.1 + (2.5 + 2.4) / 2) / 2, main.Get<MelleTra.tools.CustomProgressBar>("customProgressBar2").Value, 6);
            // textBoxH0 shows History[0]'s flow without decimals even while History[-3] is
            // selected.
            Assert.Contains(TestDatabase.GaoerjiFlow(DataCube.History[0].DataTime).ToString("F0"), main.Get<TextBox>("textBoxH0").Text);
            main.Select("History[0]");
        });

        [Fact]
        public void AUnitClickTogglesAPlanSliceAndIsRefusedOnHistory()
        {
            // Plan slices hold data only after MakePlans; the window is then put on History[0] for
            // the refused click.
            UI.Run(main.MakePlans);
            UI.Run(() => main.Select("History[0]"));
            var before = Gaoerji(DataCube.History[0]).Combo;
            // On history the click must raise one box, reported as 提示, and leave the combo as it
            // was.
            Assert.Equal(["提示"], UI.DismissingMessageBoxes(() => MainWindow.Click(main.Get<Label>("label_2105"))));
            Assert.Equal(before, Gaoerji(DataCube.History[0]).Combo);

            UI.Run(() =>
            {
                main.Select("Plan_D[2]");
                var unit = Gaoerji(DataCube.Future.Plan_D[2]).UnitList[4];
                bool was = unit.IsRunning;
                // On Plan_D[2] the click toggles unit index 4, the new combo carries to Plan_D[3],
                // and the label recolours to match the unit.
                MainWindow.Click(main.Get<Label>("label_2105"));
                Assert.NotEqual(was, unit.IsRunning);
                Assert.Equal(Gaoerji(DataCube.Future.Plan_D[2]).Combo, Gaoerji(DataCube.Future.Plan_D[3]).Combo);
                Assert.Equal(unit.IsRunning ? Color.FromArgb(32, 144, 255) : Color.FromArgb(45, 45, 45), main.Get<Label>("label_2105").BackColor);
            });
        }

        [Fact]
        public void CreatingFutureDataGoesToPlanFAndFillsTheTextTables() => UI.Run(() =>
        {
            main.MakePlans();
            // Creating future data leaves the window on Plan_F[0].
            Assert.Equal("Plan_F[0]", main.AfterPlans);
            // Each text table starts with the name of the slice it shows.
            foreach (var (box, slice) in new[] { ("textBoxH1", "History[1]"), ("textBoxP0", "Plan_A[0]"), ("textBoxB1", "Plan_B[1]") })
                Assert.StartsWith(slice, main.Get<TextBox>(box).Text);
            Assert.Contains(Gaoerji(DataCube.History[0]).Combo, main.Get<TextBox>("textBoxH0").Text);

            var trend = main.Get<TextBox>("textBox3");
            // Typing 刷新 brings up the trend table; a row holds the plan hour's time, History's
            // demand at the same index and Plan_E's demand, tab-separated and rounded to whole
            // numbers.
            trend.Text = "刷新";
            var row = DataCube.Future.Plan_E[5];
            Assert.Contains($"{row.DataTime:MM-dd HH:mm}\t{Gaoerji(DataCube.History[5]).ZoneWaterUsage:F0}\t{Gaoerji(row).ZoneWaterUsage:F0}", trend.Text);
        });

        [Fact]
        public void SchedulingFillsTheReportAndItsEditsGoBackIntoPlanF()
        {
            var grid = main.Get<DataGridView>("dataGridView1");
            UI.Run(() =>
            {
                main.MakePlans();
                // button1 schedules Plan_F: the combos must vary over 24 hours and every hour's 深井
                // PLC_01 must report success.
                MainWindow.Click(main.Get<Button>("button1"));
                Assert.True(Enumerable.Range(0, 24).Select(i => Gaoerji(DataCube.Future.Plan_F[i]).Combo).Distinct().Count() > 1);
                Assert.All(Enumerable.Range(0, 24), i => Assert.True(((Station_Shenjing_PLC_1)Shenjing(DataCube.Future.Plan_F[i]).PLC_01).IsScheduleSuccessful));
                // A level and a demand finer than the grid shows them.
                (Chain(DataCube.Future.Plan_F[0]).WaterPools.GaoErji0.LiquidLevel, Chain(DataCube.Future.Plan_F[5]).ThirdLevel.Stations[1].ZoneWaterUsage) = (2.456, 1234.4);
                // button4 fills the report with one row per hour, 24 in all, each holding 深井's
                // count of running units.
                MainWindow.Click(main.Get<Button>("button4"));
                Assert.Equal(24, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                Assert.Equal(Shenjing(DataCube.Future.Plan_F[3]).UnitList.Count(u => u.IsRunning), grid.Rows[3].Cells["一级供水台数"].Value);
            });
            // 修改 with nothing edited writes back what the plan holds and changes nothing, not even
            // the digits the grid rounds away.
            var schedule = () => Enumerable.Range(0, 24).Select(i => (Shenjing(DataCube.Future.Plan_F[i]).Combo, Gaoerji(DataCube.Future.Plan_F[i]).Combo,
                Chain(DataCube.Future.Plan_F[i]).WaterPools.GaoErji0.LiquidLevel, Chain(DataCube.Future.Plan_F[i]).ThirdLevel.Stations[1].ZoneWaterUsage)).ToList();
            // Combos, level and demand of each hour as the plan holds them before the write-back.
            var unedited = schedule();
            // button3 writes the grid back into Plan_F; the boxes it raises are dismissed.
            UI.DismissingMessageBoxes(() => MainWindow.Click(main.Get<Button>("button3")));
            Assert.Equal(unedited, schedule());
            // A slice without a group has no row, so the rows after it still go to their own slices;
            // text that is no level changes nothing; the first hour keeps the level typed for it.
            var group = DataCube.Future.Plan_F[1].Group;
            UI.Run(() =>
            {
                // With slice 1 left without a group and the grid filled through button2, rows map
                // 0 → slice 0, 1 → slice 2 and 2 → slice 3, so the row 2 edits must land on
                // Plan_F[3].
                DataCube.Future.Plan_F[1].Group = null;
                MainWindow.Click(main.Get<Button>("button2"));
                grid.Rows[2].Cells["二级供水工况"].Value = "1大";
                grid.Rows[2].Cells["控制点☆"].Value = true;
                grid.Rows[2].Cells["二级供水清水池水位"].Value = "abc";
                grid.Rows[0].Cells["二级供水清水池水位"].Value = "2.50";
            });
            try { UI.DismissingMessageBoxes(() => MainWindow.Click(main.Get<Button>("button3"))); }
            finally { DataCube.Future.Plan_F[1].Group = group; }
            Assert.Equal("1大", Gaoerji(DataCube.Future.Plan_F[3]).Combo);
            Assert.True(Shenjing(DataCube.Future.Plan_F[3]).PLC_02.IsControlPoint);
            Assert.Equal(2.5, Chain(DataCube.Future.Plan_F[0]).WaterPools.GaoErji0.LiquidLevel);
        }

        [Fact]
        public void TheTenMinuteTabLoadsAndMovesBetweenSubSlices() => UI.Run(() =>
        {
            main.Get<DateTimePicker>("dateTimePicker10min").Value = TestDatabase.BaseTime;
            // Loading the ten-minute tab must end its log with the === 载入完成 === line.
            Assert.EndsWith("=== 载入完成 ===", main.Get<TextBox>("textBox4").Text.Trim());
            var tree = main.Get<TreeView>("treeView10min");
            var station = tree.Nodes.Find("高二级泵站", true).Select(n => n.Tag).OfType<Station_Gaoerji>().Single();
            // The ten-minute station carries the hourly flow of History[0].
            Assert.Equal(TestDatabase.GaoerjiFlow(DataCube.History[0].DataTime), station.OutletFlowRate);

            main.Get<NumericUpDown>("textBox_Minute").Value = 3;
            // Minute 3 of hour -2 picks History[-2][3]; its time is -120 + 3 × 10 = -90 minutes
            // from the base, which the status bar shows once the pool node is selected.
            main.Get<NumericUpDown>("textBox_Hour").Value = -2;
            station = tree.Nodes.Find("高二级泵站", true).Select(n => n.Tag).OfType<Station_Gaoerji>().Single();
            Assert.Same(DataCube.History[-2][3].Group, station.Group);
            Assert.Equal(TestDatabase.GaoerjiFlow(DataCube.History[-2].DataTime), station.OutletFlowRate);

            var node = tree.Nodes.Find("高二级清水池", true).First();
            tree.SelectedNode = node;
            Assert.Same(node.Tag, main.Get<PropertyGrid>("propertyGrid10min").SelectedObject);
            Assert.EndsWith("时间: " + TestDatabase.BaseTime.AddMinutes(-90).ToString("yyyy-MM-dd HH:mm"), main.Get<ToolStripStatusLabel>("toolStripStatusLabel1").Text);

            // Naming Plan_F and pressing button5 moves the tab to Plan_F[2][1], whose flow must
            // equal the hourly Plan_F[2] flow and not be zero.
            main.Get<TextBox>("textBox_SliceName").Text = "Plan_F";
            main.Get<NumericUpDown>("textBox_Minute").Value = 1;
            main.Get<NumericUpDown>("textBox_Hour").Value = 2;
            MainWindow.Click(main.Get<Button>("button5"));
            station = tree.Nodes.Find("高二级泵站", true).Select(n => n.Tag).OfType<Station_Gaoerji>().Single();
            Assert.Same(DataCube.Future.Plan_F[2][1].Group, station.Group);
            Assert.Equal(Gaoerji(DataCube.Future.Plan_F[2]).OutletFlowRate, station.OutletFlowRate);
            Assert.NotEqual(0, station.OutletFlowRate);
        });
    }
}

/*
 * Fills two time-series charts and a property grid from the time slices in Models.DataCube for the
 * device picked in comboBox_设备. chart1 plots the property chosen in comboBox_属性1 and chart2 the
 * one chosen in comboBox_属性2. Each series loader clears its series and walks a fixed range of
 * slice offsets. For each slice it resolves the device, reads one numeric property and adds a
 * point at that slice's DataTime, skipping slices, devices or values that cannot be found.
 * Checkboxes load a series when checked and clear it when unchecked, and a click on either chart
 * moves the X cursor on both and writes the nearest current-value point into each chart's title.
 * The tree view and the time-slice combo choose which device object the property grid shows.
 */
using MelleTra.DataResolver;
using static MelleTra.DataResolver.TimeResolver;
using DataVisualization = System.Windows.Forms.DataVisualization;

namespace MelleTra.Forms.Form116
{
    public partial class Form116 : Form
    {
        private System.ComponentModel.IContainer components = null;

        public Form116()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plots the device's fixed property "去年同日值" at each slice time from offset -24 to 3 (28
        /// slices); comboBox_属性1 only has to be non-empty and does not choose the value. An empty
        /// device or property combo returns before the series is touched, so its old points stay.
        /// </summary>
        private void LoadChart1YearOnYearSameDayData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性1.Text))
            {
                return;
            }

            // 标记该系列为时间序列
            chart1.Series["去年同期值"].XValueType = DataVisualization.Charting.ChartValueType.DateTime;
            chart1.Series["去年同期值"].Points.Clear();          // 清空旧数据
            int startIndex = -24;  // 起始偏移
            int endIndex = 3;     // 结束偏移

            // Offsets are relative to History[0]. A null slice, an unresolved device or a failed
            // read omits that point rather than plotting a zero.
            for (int i = startIndex; i <= endIndex; i++)
            {
                var slice = Models.DataCube.History[i];
                if (slice == null) continue;


                var device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(device, "去年同日值", out double value)) continue;

                chart1.Series["去年同期值"].Points.AddXY(slice.DataTime, value);
            }

            // The X range is set from History[0] whatever points were added, so points more than
            // 24 hours before or 2 hours after it lie off the visible axis.
            SetChart1AxisRange();

            chart1.Update();
        }

        private void LoadChart1CurrentCharts()
        {
            // A series counts as shown while its checkbox is checked. When the property changes,
            // only shown series are reloaded, so series the user cleared stay empty, and a shown
            // series whose last load found no points is loaded again.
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
            if (checkBok_MA均线.Checked)
                LoadChart1MAData();
        }

        /// <summary>
        /// Plots a moving average of the selected property for offsets -72 to 2 (75 slices). For
        /// each slice, Indicators.MovingAverage.Get3DayAverage gets the slice and a selector that
        /// resolves the device in whatever slice it is handed and reads comboBox_属性1's property.
        /// Which slices it averages is decided inside that method.
        /// </summary>
        private void LoadChart1MAData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性1.Text))
            {
                return;
            }

            chart1.Series["MA均线"].XValueType = DataVisualization.Charting.ChartValueType.DateTime;
            chart1.Series["MA均线"].Points.Clear();          // 清空旧数据
            int startIndex = -72;  // 起始偏移
            int endIndex = 2;     // 结束偏移

            for (int i = startIndex; i <= endIndex; i++)
            {
                var slice = Models.DataCube.History[i];
                if (slice == null) continue;
                // Unlike the other loaders, a point is added for every non-null slice. The lambda
                // returns whatever TryGetValue left in v even when ok is false, and it logs each
                // read to the debug output.
                double Ma2Value = Indicators.MovingAverage.Get3DayAverage(slice, s =>
                {
                    var dev = DeviceResolver.GetDevice(comboBox_设备.Text, s);
                    bool ok = MelleTra.DataResolver.PropertyResolver.TryGetValue(dev, comboBox_属性1.Text, out double v);
                    System.Diagnostics.Debug.WriteLine($"时间: {s.DataTime:MM-dd HH:mm}, 成功: {ok}, 值: {v}");
                    return v;
                });
                chart1.Series["MA均线"].Points.AddXY(slice.DataTime, Ma2Value);

                // 输出对比信息
                var currentDev = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                double currentValue = 0;
                if (currentDev != null)
                    MelleTra.DataResolver.PropertyResolver.TryGetValue(currentDev, comboBox_属性1.Text, out currentValue);

                System.Diagnostics.Debug.WriteLine($"=== {slice.DataTime:MM-dd HH:mm} === 当前值: {currentValue:F2}, MA2值: {Ma2Value:F2}");
            }

            SetChart1AxisRange();

            chart1.Update();
        }

        /// <summary>
        /// Loads chart2's current-value series from offsets -24 to 0 (25 slices), ending at
        /// History[0]. When at least one point was added, the last point's X goes to
        /// UpdateValueDisplay, and the nearest point to that X is that point itself, so chart2's
        /// title shows the newest value.
        /// </summary>
        private void LoadChart2CurrentValueData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性2.Text))
            {
                return;
            }

            DataVisualization.Charting.Series series = chart2.Series["当前值"];
            // DateTime X values are held as OLE Automation dates, the same unit SetChart2AxisRange
            // uses for the axis limits and UpdateValueDisplay decodes with DateTime.FromOADate.
            series.XValueType = DataVisualization.Charting.ChartValueType.DateTime;
            series.Points.Clear();
            int startIndex = -24;  // 显示最近24个时间切片的数据
            int endIndex = 0;      // 到当前时间

            for (int i = startIndex; i <= endIndex; i++)
            {
                var slice = Models.DataCube.History[i];
                if (slice == null) continue;
                var device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(device, comboBox_属性2.Text, out double value)) continue;

                series.Points.AddXY(slice.DataTime, value);    // ← 用真实时间
            }
            if (series.Points.Count > 0)
                UpdateValueDisplay(chart2, series.Points.Last().XValue, "当前值", comboBox_属性2);

            SetChart2AxisRange();

            chart2.Update();
        }

        /// <summary>
        /// Plots the selected property read from the slice 24 offsets earlier, placed at the
        /// DataTime of each slice from offset -24 to 3, so the earlier curve lies over the current
        /// timeline. Example: for i = 0 the value comes from History[-24] but is drawn at
        /// History[0].DataTime; for i = -24 it comes from History[-48].
        /// </summary>
        private void LoadChart2YesterdayPressureData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性2.Text))
            {
                return;
            }

            DataVisualization.Charting.Series series = chart2.Series["昨日值"];
            series.XValueType = DataVisualization.Charting.ChartValueType.DateTime;
            series.Points.Clear();
            int startIndex = -24;  // 显示昨日24个时间切片的数据
            int endIndex = 3;      // 到当前时间左右

            for (int i = startIndex; i <= endIndex; i++)
            {
                var slice = Models.DataCube.History[i];
                if (slice == null) continue;
                // Both the display slice and the earlier slice must exist; if either is missing,
                // the point is dropped.
                var yslice = Models.DataCube.History[i - 24];
                if (yslice == null) continue;
                var device = DeviceResolver.GetDevice(comboBox_设备.Text, yslice);
                if (device == null) continue;

                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(device, comboBox_属性2.Text, out double value)) continue;

                series.Points.AddXY(slice.DataTime, value);
            }


            SetChart2AxisRange();

            chart2.Update();
        }

        /// <summary>
        /// Plots the selected property from the first two plan slices, Plan_A[0] and Plan_A[1], at
        /// their own DataTime. Under the shared X range, a plan time later than 2 hours after
        /// History[0] falls outside the view.
        /// </summary>
        private void LoadChart2FuturePlanData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性2.Text))
            {
                return;
            }

            DataVisualization.Charting.Series series = chart2.Series["未来计划值"];
            series.XValueType = DataVisualization.Charting.ChartValueType.DateTime;
            series.Points.Clear();

            // 从Plan_A[0]开始显示未来计划数据
            int startIndex = 0;  // 从计划开始时间
            int endIndex = 1;    // 结束偏移

            for (int i = startIndex; i <= endIndex; i++)
            {
                var slice = Models.DataCube.Future.Plan_A[i];
                if (slice == null) continue;
                var device = DeviceResolver.GetDevice(comboBox_设备.Text, slice);
                if (device == null) continue;

                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(device, comboBox_属性2.Text, out double value)) continue;

                series.Points.AddXY(slice.DataTime, value);
            }

            SetChart2AxisRange();

            chart2.Update();
        }

        /// <summary>
        /// Unlike LoadChart1CurrentCharts, this loads the current-value series whether or not
        /// checkBox_当前值 is checked.
        /// </summary>
        private void LoadChart2CurrentCharts()
        {
            LoadChart2CurrentValueData();
            // 默认不显示历史值与预测值，点击复选框时加载
        }

        /// <summary>
        /// A device change reloads no chart here; it only calls RefreshPropertyOptions.
        /// </summary>
        private void comboBox_设备_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshPropertyOptions();
        }

        /// <summary>
        /// Reloads only the chart1 series whose checkboxes are checked.
        /// </summary>
        private void comboBox_属性1_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadChart1CurrentCharts();
        }

        private void comboBox_属性2_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadChart2CurrentCharts();
        }

        /// <summary>
        /// Covers both charts: checking loads the current-value series on chart1 and chart2, and
        /// unchecking clears both. The loaders still return early when a combo is empty.
        /// </summary>
        private void checkBox_当前值_CheckedChanged(object sender, EventArgs e)
        { 
            if (checkBox_当前值.Checked)
            {
                LoadChart1CurrentValueData();
                LoadChart2CurrentValueData();
            }
            else
            {
                chart1.Series["当前值"].Points.Clear();
                chart2.Series["当前值"].Points.Clear();
            }
            chart1.Update();
            chart2.Update();
        }


        /// <summary>
        /// Same pattern for the yesterday series. On chart2 it uses
        /// LoadChart2YesterdayPressureData, which moves values from 24 slices earlier onto the
        /// current slice times.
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

        /// <summary>
        /// Affects chart1 only.
        /// </summary>
        private void checkBox_去年同期值_CheckedChanged(object sender, EventArgs e)
        {
            // 去年同期值数据显示逻辑
            if (checkBox_去年同期值.Checked)
                LoadChart1YearOnYearSameDayData();
            else
                chart1.Series["去年同期值"].Points.Clear();
            chart1.Update();
        }

        /// <summary>
        /// Checking the plan box also makes sure current values are shown beside the plan on both
        /// charts.
        /// </summary>
        private void checkBox_未来计划_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_未来计划.Checked)
            {
                // 检查"当前值"是否已选中，如果没选中则自动勾选
                if (!checkBox_当前值.Checked)
                {
                    // Setting Checked on an unchecked box raises its CheckedChanged event. This
                    // branch makes no load call of its own, so the current series are loaded by
                    // whatever handles that event.
                    checkBox_当前值.Checked = true;
                    // 不显示错误信息，直接加载数据
                }
                else {
                    // When the box is already checked, only chart1's current series is reloaded
                    // and chart2's is left as it is.
                    LoadChart1CurrentValueData();
                }
                


                // 加载图表1和图表2的未来预测值数据
                LoadChart1FuturePlanData();
                LoadChart2FuturePlanData();
            }
            else
            {
                // 清空数据
                chart1.Series["未来计划值"].Points.Clear();
                chart2.Series["未来计划值"].Points.Clear();
                chart1.Update();
                chart2.Update();
            }
        }

        private void checkBox_去年同期均线_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_去年同期均线.Checked)
                LoadChart1YearOnYearAverageData();
            else
                chart1.Series["去年同期均线值"].Points.Clear();
            chart1.Update();
        }

        private void checkBok_MA均线_CheckedChanged(object sender, EventArgs e)
        {

            if (checkBok_MA均线.Checked)
            {
                LoadChart1MAData();
            }
            else
            {
                chart1.Series["MA均线"].Points.Clear();
            }
            chart1.Update();
        }

        /// <summary>
        /// Sets up the chart side of the form. It fills the device and property lists, sets both X
        /// ranges when the time-slice combo resolves to a slice, hooks the click handlers for
        /// cursor sync, checks the current-value box and lays out both chart areas. The ranges are
        /// computed from History[0]; firstSlice only decides whether they are set here.
        /// </summary>
        private void Charts_Initialize()
        {
            LoadDevices();
            RefreshPropertyOptions();

            // 如果有可用时间切片则定位到第一个
            var firstSlice = MelleTra.DataResolver.TimeResolver.GetSlice(comboBox_时间切片.Text);
            if (firstSlice != null)
            {
                SetChart1AxisRange();
                SetChart2AxisRange();
            }

            // 添加图表点击事件，实现光标联动
            chart1.Click += chart1_ClickSyncCursor;
            chart2.Click += chart2_ClickSyncCursor;

            // 默认显示：只选择"当前值"
            if (checkBox_当前值 != null)
                checkBox_当前值.Checked = true;  // 默认勾选当前值

            // 自定义图表边距，让曲线图更居中且标题显示在上边
            if (chart1 != null)
                OptimizeChartMargin(chart1);
            if (chart2 != null)
                OptimizeChartMargin(chart2);

        }

        /// <summary>
        /// Sets chart1's X axis to the 26 hours from 24 hours before to 2 hours after
        /// History[0].DataTime, in OLE Automation dates to match the DateTime series. Example:
        /// History[0] at 10:00 gives a minimum of 10:00 the previous day and a maximum of 12:00. A
        /// null History, zero slices, a null History[0] or a DateTime.MinValue time makes the
        /// lifted comparison false and leaves the axis untouched.
        /// </summary>
        private void SetChart1AxisRange()
        {
            if (MelleTra.Models.DataCube.History?.SliceCount > 0 && MelleTra.Models.DataCube.History[0]?.DataTime > DateTime.MinValue)
            {
                DateTime currentDataTime = MelleTra.Models.DataCube.History[0].DataTime;
                chart1.ChartAreas["ChartArea1"].AxisX.Minimum = currentDataTime.AddHours(-24).ToOADate();
                chart1.ChartAreas["ChartArea1"].AxisX.Maximum = currentDataTime.AddHours(2).ToOADate();
            }
        }

        /// <summary>
        /// Uses the same X window as SetChart1AxisRange, with explicit early returns for the same
        /// empty cases. It also formats X labels as hours:minutes and Y labels with three decimals.
        /// </summary>
        private void SetChart2AxisRange()
        {
            // 设置图表2的X轴显示范围为24小时（从当前时间前24小时到当前时间后2小时）
            if (MelleTra.Models.DataCube.History == null || MelleTra.Models.DataCube.History.SliceCount == 0) return;
            var currentSlice = MelleTra.Models.DataCube.History[0];
            if (currentSlice == null || currentSlice.DataTime == DateTime.MinValue) return;

            // 计算24小时范围：从当前时间前24小时到当前时间后2小时
            var currentDataTime = currentSlice.DataTime;
            var startOfRange = currentDataTime.AddHours(-24);
            var endOfRange = currentDataTime.AddHours(2);

            // 设置图表2的X轴显示范围
            chart2.ChartAreas["ChartArea1"].AxisX.LabelStyle.Format = "HH:mm";
            chart2.ChartAreas["ChartArea1"].AxisX.Minimum = startOfRange.ToOADate();
            chart2.ChartAreas["ChartArea1"].AxisX.Maximum = endOfRange.ToOADate();

            // Y轴标签格式
            chart2.ChartAreas["ChartArea1"].AxisY.LabelStyle.Format = "F3";
        }



        /// <summary>
        /// Moves the X cursor on both charts to the clicked time and refreshes both titles. When
        /// the hit test lands on a data point, the cursor snaps to that point's X. Otherwise the
        /// pixel is converted to an axis value, so a click between points still yields a time. Both
        /// charts are set directly, whichever chart is the source.
        /// </summary>
        private void SyncVerticalLine(DataVisualization.Charting.Chart sourceChart, DataVisualization.Charting.Chart targetChart, MouseEventArgs e)
        {
            // Any exception from the hit test, cursor placement or title updates is discarded, so
            // a click raises no error. Steps completed before the exception stay applied.
            try
            {

                DataVisualization.Charting.HitTestResult hit = sourceChart.HitTest(e.X, e.Y);
                DataVisualization.Charting.ChartArea area = hit.ChartArea;

                // A click outside any chart area returns with nothing changed.
                if (area == null) return;
                // 直接使用 OADate 转横坐标；X 轴必须是 DateTime
                double clickedTime = hit.PointIndex >= 0 && hit.Series != null
                                     ? hit.Series.Points[hit.PointIndex].XValue
                                     : area.AxisX.PixelPositionToValue(e.X);
                // 同步到两张图
                chart1.ChartAreas[0].CursorX.SetCursorPosition(clickedTime);
                chart2.ChartAreas[0].CursorX.SetCursorPosition(clickedTime);

                // 显示当前值和时间信息
                UpdateValueDisplay(chart1, clickedTime, "当前值", comboBox_属性1);
                UpdateValueDisplay(chart2, clickedTime, "当前值", comboBox_属性2);
            }
            catch { }
        }

        /// <summary>
        /// Writes the device, the property in 属性下拉框, and the time and value of the series point
        /// nearest xValue into the chart's first title. A missing series, or one with no points,
        /// returns with the title unchanged.
        /// </summary>
        private void UpdateValueDisplay(DataVisualization.Charting.Chart chart, double xValue, string seriesName, ComboBox 属性下拉框)
        {
            if (chart.Series.IndexOf(seriesName).Equals(-1))
                return;

            DataVisualization.Charting.Series series = chart.Series[seriesName];
            if (series.Points.Count == 0)
                return;

            // 找最近点（使用 XValue）
            DataVisualization.Charting.DataPoint nearestPoint = series.Points
                .OrderBy(p => Math.Abs(p.XValue - xValue))
                .FirstOrDefault();

            // Nearest means the smallest absolute X difference, and OrderBy is stable, so of two
            // equally close points the earlier one in the series wins. Example: with points at
            // 10:00 and 11:00, a click at 10:40 picks 11:00, which is 20 minutes away against 40.
            if (nearestPoint != null)
            {
                string time = DateTime.FromOADate(nearestPoint.XValue).ToString("HH:mm");
                double value = nearestPoint.YValues[0];
                string propertyName = 属性下拉框.Text;
                string valueStr;
                // Only the property "S.阻力系数" is shown with 10 decimals; every other property uses
                // 2.
                if (propertyName == "S.阻力系数") 
                {
                    valueStr = value.ToString("F10");
                }
                else 
                {
                   valueStr = value.ToString("F2");
                }
                    // 显示在标题栏：几号设备，什么属性，时间和数值
                    string displayText = $"{comboBox_设备.Text} - {propertyName} | 时间: {time}  数值: {valueStr}";

                // 确保图表有标题并设置显示
                if (chart.Titles.Count == 0)
                {
                    // A title is created only when the chart has none. Otherwise Titles[0] is
                    // reused, whatever it was first added for.
                    var title = chart.Titles.Add("DataTitle");
                    title.Docking = DataVisualization.Charting.Docking.Top;
                    title.Alignment = ContentAlignment.MiddleLeft;
                    title.Font = new Font("微软雅黑", 9, FontStyle.Bold);
                }
                // Both text and colour go to the first title, and the colour is the series colour
                // so the title matches the curve it reports.
                chart.Titles[0].Text = displayText;

                // 设置标题文字和颜色
                chart.Titles[0].ForeColor = series.Color;

              
            }
        }

        /// <summary>
        /// Click events carry no coordinates, so the current screen cursor position is converted to
        /// chart1's client coordinates. That position is wrapped in a MouseEventArgs for
        /// SyncVerticalLine.
        /// </summary>
        private void chart1_ClickSyncCursor(object sender, EventArgs e)
        {
            // 获取鼠标位置并创建一个鼠标事件参数
            Point mousePos = chart1.PointToClient(Control.MousePosition);
            MouseEventArgs mouseArgs = new MouseEventArgs(MouseButtons.Left, 1, mousePos.X, mousePos.Y, 0);
            SyncVerticalLine(chart1, chart2, mouseArgs);
        }

        /// <summary>
        /// Mirror of chart1_ClickSyncCursor with chart2 as the source.
        /// </summary>
        private void chart2_ClickSyncCursor(object sender, EventArgs e)
        {
            // 获取鼠标位置并创建一个鼠标事件参数
            Point mousePos = chart2.PointToClient(Control.MousePosition);
            MouseEventArgs mouseArgs = new MouseEventArgs(MouseButtons.Left, 1, mousePos.X, mousePos.Y, 0);
            SyncVerticalLine(chart2, chart1, mouseArgs);
        }

        // 优化图表布局函数
        private void OptimizeChartMargin(DataVisualization.Charting.Chart chart)
        {
            // 获取第一个（也是唯一的）绘图区域
            var chartArea = chart.ChartAreas[0];

            // 禁用自动定位
            chartArea.Position.Auto = false;

            // 根据不同图表设置不同的位置，为标题留出空间
            if (chart.Name == "chart1")
            {
                // 图表1整体向下偏移，为上方标题留出空间
                chartArea.Position = new DataVisualization.Charting.ElementPosition(0.5f, 10, 99, 85);
            }
            else // chart2
            {
                // 图表2整体向上偏移，充分利用底部X轴标签空间
                chartArea.Position = new DataVisualization.Charting.ElementPosition(0.5f, 15, 99, 95);
            }

            // 仍然保持内部图形区域自动调整
            chartArea.InnerPlotPosition.Auto = true;

            // 隐藏图例，避免遮挡数据显示
            chart.Legends.Clear();
        }



        /// <summary>
        /// Shows in the property grid the device named by the selected node, as it exists in the
        /// slice named by comboBox_时间切片. That slice is first applied through
        /// Models.SliceTime.ApplyFromSlice. A null slice still goes through both calls, and the
        /// status bar then shows "未知时间" in place of the data time.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string time = comboBox_时间切片.Text;
            var slice = GetSlice(time);
            Models.SliceTime.ApplyFromSlice(slice);

            propertyGrid1.SelectedObject = DeviceResolver.GetDevice(e.Node.Text,slice);
            // 更新状态栏显示的时间信息
            string dataTime = slice?.DataTime.ToString("yyyy-MM-dd HH:mm") ?? "未知时间";
            if (toolStripStatusLabel1 != null)
            {
                toolStripStatusLabel1.ForeColor = System.Drawing.Color.White;
                toolStripStatusLabel1.Text = $"设备路径 📍: {treeView1.SelectedNode.Text}  |  时空切片 📅: {time}  |  数据时间 ⏰: {dataTime}";
            }
        }
        /// <summary>
        /// Fills the property grid for the current tree selection, first selecting the first root
        /// node when nothing is selected and the tree has nodes. Assigning SelectedNode can raise
        /// AfterSelect, which runs treeView1_AfterSelect once View_Initialize has attached it. The
        /// block below also covers a node that was already selected, where no selection event
        /// fires.
        /// </summary>
        private void LoadPropertyGrid1()
        {

            if (treeView1.SelectedNode == null && treeView1.Nodes.Count > 0)
            {
                treeView1.SelectedNode = treeView1.Nodes[0];
            }

            // An empty tree leaves the grid and the status bar as they were.
            if (treeView1.SelectedNode != null)
            {
                var slice = MelleTra.DataResolver.TimeResolver.GetSlice(comboBox_时间切片.Text);
                Models.SliceTime.ApplyFromSlice(slice);
                propertyGrid1.SelectedObject = DeviceResolver.GetDevice(treeView1.SelectedNode.Text,slice);
                // 更新状态栏显示的时间信息
                string dataTime = slice?.DataTime.ToString("yyyy-MM-dd HH:mm") ?? "未知时间";
                if (toolStripStatusLabel1 != null)
                {
                    toolStripStatusLabel1.Text = $"设备路径 📍: {treeView1.SelectedNode.Text}  |  时空切片 📅: {comboBox_时间切片.Text}  |  数据时间 ⏰: {dataTime}";
                    toolStripStatusLabel1.ForeColor = System.Drawing.Color.White;
                }

            }
        }
        /// <summary>
        /// Hooks tree selection to the property grid and expands the root nodes. When the
        /// time-slice combo names an existing slice, it shows the device "二级供水泵站" from that slice
        /// by default; if that device is not found, the grid keeps its current object.
        /// </summary>
        private void View_Initialize()
        {
            treeView1.AfterSelect += treeView1_AfterSelect;
           

            // 默认展开第一层节点（根节点）
            foreach (System.Windows.Forms.TreeNode node in treeView1.Nodes)
            {
                node.Expand(); // 展开第一层节点
            }

            // 如果有可用时间切片则定位到第一个
            var firstSlice = MelleTra.DataResolver.TimeResolver.GetSlice(comboBox_时间切片.Text);
            if (firstSlice != null)
            {
               
                var defaultDevice = DeviceResolver.GetDevice("二级供水泵站",firstSlice);
                if (defaultDevice != null)
                {
                    propertyGrid1.SelectedObject = defaultDevice;
                }
            }

        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Copies history into the plan through CopyHistoryToPlan, then reinitialises all future
        /// data; that second step runs whether or not the copy succeeded. Only on success are the
        /// flow diagram, time-slice selection, label, property grid and pressure/flow boxes
        /// refreshed.
        /// </summary>
        private void button_模拟计划_Click_1(object sender, EventArgs e)
        {
            bool success = MelleTra.FutureData.CopyHistory.CopyHistoryToPlan(true, true, true, true, true, true, true, 720);
            MelleTra.FutureData.FutureDataInitializer.FutureDataInitialize_ALL();
            if (success)
            {
                工艺流程图更新();
                // The plan slice is selected before LoadPropertyGrid1 and
                // LoadPressureFlowTextBoxes run, so the grid reads the combo text this assignment
                // sets, provided "Plan_F[0]" is one of the combo's items.
                comboBox_时间切片.SelectedItem = "Plan_F[0]";


                label1.Text = "复制成功并已刷新预测";

                LoadPropertyGrid1(); // 刷新设备属性表
                LoadPressureFlowTextBoxes();
            }
        }


        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}

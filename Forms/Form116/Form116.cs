/*
 * Loads a 10-minute-resolution data cube for a chosen base time and lets the user browse one
 * sub-slice's pump-chain equipment in a tree and property grid, and plots hourly history for a
 * chosen device and property. LoadMinData fills DataCube in stages: it gives every sub-slice a
 * Group, links each hour to its first sub-slice, injects fetched history, hands each hour's data
 * down to its sub-slices, stamps slice info, then builds plans and future data.
 * _currentMinSubSlice is the single shared selection that BuildTreeView10min,
 * UpdateSliceInfoDisplay and the status bar read. _isNavigating keeps the spinner handlers from
 * calling NavigateToSlice again while UpdateSliceInfoDisplay writes the spinners. Each chart
 * loader clears and refills one named series of chart1 from DataCube offsets.
 */
using MelleTra.tools;
using Force.DeepCloner;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MelleTra.DataFiller;
using MelleTra.DataResolver;
using MelleTra.FutureData;
using MelleTra.initialization;
using MelleTra.Models;

namespace MelleTra.Forms.Form116
{
    public partial class Form116 : Form
    {
        /// <summary>
        /// The sub-slice whose Group feeds the tree, the property grid and the spinners.
        /// NavigateToSlice, SwitchToMinSlice and LoadMinData replace it.
        /// </summary>
        MinSubTimeSlice _currentMinSubSlice;
        /// <summary>
        /// True only while UpdateSliceInfoDisplay writes the spinners, so that the ValueChanged
        /// events raised by those writes do not start another navigation.
        /// </summary>
        bool _isNavigating;

        private ComboBox comboBox_换车;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private PropertyGrid propertyGrid1;
        private TabPage tabPage2;
        private Panel panel2;
        private Panel panel2_Content;
        private Label label_2101;
        private Label label_2106;
        private Label label_2105;
        private Label label_2104;
        private Label label_2103;
        private Label label_2102;
        private TextBox textBox_2001;
        private TextBox textBox_2002;
        private Label label20;
        private Label label6;
        private Label label2010;
        private Label label2009;
        private Label label5;
        private Label label11;
        private Label label10;
        private Label label_1103;
        private Label label_1102;
        private Label label_1101;
        private Label label_1104;
        private Label label1007;
        private Label label1008;
        private Label label8;
        private Label label7;
        private Label label2007;
        private Label label2017;
        private Label label12;
        private Label label_2203;
        private Label label_2202;
        private Label label_2201;
        private Label label_3390;
        private Label label26;
        private Label label_3303;
        private Label label_3302;
        private Label label_3301;
        private Label label_3290;
        private Label label21;
        private Label label_3203;
        private Label label_3202;
        private Label label_3201;
        private Label label_3190;
        private Label label15;
        private Label label_3103;
        private Label label_3102;
        private Label label_3101;
        private TextBox textBox_3001;
        private Label label3010;
        private Label label3009;
        private TextBox textBox2;
        private CustomProgressBar customProgressBar2;
        private Label label30;
        private Label label1;
        private Panel panel3;
        private Label label9;
        private Panel panel4;
        private StatusStrip statusStrip_Msg;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private CustomProgressBar customProgressBar1;
        private CustomProgressBar customProgressBar_H0;
        private TextBox textBoxP1;
        private TextBox textBoxP0;
        private TextBox textBoxH1;
        private TextBox textBoxH0;
        private Panel panel5;
        private Panel panel6;
        private TextBox textBoxB1;
        private TextBox textBoxB0;
        private TabPage tabPage3;
        private TextBox textBox3;
        private TabControl tabControl2;
        private TabPage tabPage4;
        private TreeView treeView1;
        private TabPage tabPage5;
        private TabControl tabControl3;
        private TabPage tabPage6;
        private TableLayoutPanel tableLayoutPanel3;
        private TabPage tabPage7;
        private Chart chart2;
        private Chart chart1;
        private TabControl tabControl4;
        private TabPage tabPage8;
        private TabPage tabPage9;
        private TabControl tabControl6;
        private TabPage tabPage11;
        private TableLayoutPanel tableLayoutPanel5;
        private TabPage tabPage12;
        private TabControl tabControl7;
        private TabPage tabPage13;
        private GroupBox groupBox1;
        private Label label19;
        private Label label18;
        private Label label17;
        private Label label16;
        private Label label14;
        private Label label13;
        private CheckBox checkBok_MA均线;
        private Button button_模拟计划;
        private Label label4;
        private Label label3;
        private Label label2;
        private ComboBox comboBox_属性2;
        private ComboBox comboBox_设备;
        private ComboBox comboBox_属性1;
        private CheckBox checkBox_当前值;
        private DateTimePicker dateTimePicker_基准时间;
        private ComboBox comboBox_时间切片;
        private CheckBox checkBox_昨日值;
        private CheckBox checkBox_未来计划;
        private CheckBox checkBox_去年同期值;
        private CheckBox checkBox_去年同期均线;
        private Button button_查询;
        private Button button1;
        private TableLayoutPanel tableLayoutPanel2;
        private Button button2;
        private Button button3;
        private Panel panel7;
        private Button button4;
        private TextBox textBox1;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn Time;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn 值;
        private Label label22;
        private TabPage tabPage10;
        private Panel panel8;
        private TextBox textBox4;
        private Button button5;
        private DateTimePicker dateTimePicker10min;
        private TextBox textBox_SliceName;
        private NumericUpDown textBox_Hour;
        private NumericUpDown textBox_Minute;
        private TreeView treeView10min;
        private PropertyGrid propertyGrid10min;

        private void dateTimePicker10min_ValueChanged(object? sender, EventArgs e)
        {
            // Every date change rebuilds the whole cube from the new base time, which replaces all
            // Groups and resets the selection to History[0][0].
            LoadMinData(dateTimePicker10min.Value);
        }

        private void textBox_Hour_ValueChanged(object sender, EventArgs e)
        {
            // Skips spinner writes made by UpdateSliceInfoDisplay. Without this guard, the hour
            // write would navigate using the old minute value before the minute spinner was
            // updated.
            if (_isNavigating) return;
            NavigateToSlice(textBox_SliceName.Text.Trim(), (int)textBox_Hour.Value, (int)textBox_Minute.Value);
        }

        private void textBox_Minute_ValueChanged(object sender, EventArgs e)
        {
            if (_isNavigating) return;
            NavigateToSlice(textBox_SliceName.Text.Trim(), (int)textBox_Hour.Value, (int)textBox_Minute.Value);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            // Navigates with the typed slice name and both spinner values, even when the spinners
            // have not changed.
            NavigateToSlice(textBox_SliceName.Text.Trim(),
                (int)textBox_Hour.Value,
                (int)textBox_Minute.Value);
        }

        private void NavigateToSlice(string sliceName, int mainOffset, int minuteOffset)
        {
            try
            {
                // The hour value is passed as typed. For History that is the offset form that
                // UpdateSliceInfoDisplay writes, not the raw hour index.
                _currentMinSubSlice = MinTimeResolver.GetSubSlice(sliceName, mainOffset, minuteOffset);
                if (_currentMinSubSlice == null)
                {
                    // The field has already been set to null here, and the tree and spinners keep
                    // their previous contents.
                    Log($"错误: 切片越界 {sliceName}[{mainOffset}][{minuteOffset}]");
                    return;
                }

                // Takes the first company, first factory and first chain, the same path that
                // BuildTreeView10min and LoadMinData use, so the slice info lands on the object
                // shown as the tree root. Any null level skips the assignment.
                var pumpChain = _currentMinSubSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]
                    ?.PumpStationChain?[0];
                if (pumpChain != null)
                {
                    SliceInfoAssigner.AssignSliceInfo(pumpChain,
                        sliceName,
                        mainOffset,
                        _currentMinSubSlice.SliceFlatIndex,
                        _currentMinSubSlice.SubSliceIndexMin10,
                        _currentMinSubSlice.DataTime,
                        _currentMinSubSlice.Group);
                }

                // The path is captured before the rebuild, because BuildTreeView10min clears every
                // node and then selects the first station. Restoring afterwards puts the same
                // device back in view, now taken from the new slice's Group.
                var selectedPath = GetSelectedNodePath();
                BuildTreeView10min();
                UpdateSliceInfoDisplay();
                RestoreSelectedNode(selectedPath);
                Log($"跳转到 {sliceName}[{mainOffset}][{minuteOffset}]: SetTime={_currentMinSubSlice.SetTime:yyyy-MM-dd HH:mm} | DataTime={_currentMinSubSlice.DataTime:yyyy-MM-dd HH:mm}");
            }
            catch (Exception ex) { Log($"错误: {ex.Message}"); }
        }

        /// <summary>
        /// The data is hourly: each sub-slice follows its hour's (re-stamped) time, the first one
        /// shares the hour's Group and the other five take a copy of it.
        /// </summary>
        private static void HandDownHours(TimeManager manager)
        {
            // Runs for each sub-slice, including index 0, so the hour's SetTime decides every
            // sub-slice time.
            foreach (var sub in manager.GetAllSubSlices())
            {
                var hour = manager.BaseSlices[sub.MainSliceIndexHour];
                // Worked example: an hour with SetTime 08:00 and a sub-slice with index 3 gives
                // SetTime = DataTime = 08:30 and EndTime = 08:40.
                sub.SetTime = sub.DataTime = hour.SetTime.AddMinutes(10 * sub.SubSliceIndexMin10);
                sub.EndTime = sub.SetTime.AddMinutes(10);
                // This replaces whatever Group the sub-slice held before. For History, that
                // discards the template clones set in LoadMinData for indexes 1 to 5. The copies
                // are taken when this runs, so they carry whatever the hour's Group held at that
                // moment.
                sub.Group = sub.SubSliceIndexMin10 == 0 ? hour.Group : hour.Group?.DeepClone();
            }
        }

        private void LoadMinData(DateTime baseTime)
        {
            // The button stays disabled for the whole load, and the finally block re-enables it
            // even when a step throws.
            button5.Enabled = false;
            textBox4.Clear();
            Log($"=== Min 10分钟数据载入开始 ===");
            Log($"基准时间: {baseTime:yyyy-MM-dd HH:mm}");

            try
            {
                var sw = Stopwatch.StartNew();

                // Initialize runs first because every later step reads DataCube.History or
                // DataCube.Future.
                DataCube.Initialize(baseTime);
                Log($"DataCube 初始化完成: History={DataCube.History.SubSliceCount}子切片, Future={DataCube.Future.Plans.Count}个计划 ({sw.ElapsedMilliseconds}ms)");

                sw.Restart();
                // One template is built and each sub-slice gets its own deep copy, so no two
                // sub-slices share mutable equipment objects until the hour links below.
                var templateGroup = GroupInitializer.CreateFirstGroup();
                foreach (var sub in DataCube.History.GetAllSubSlices())
                    sub.Group = templateGroup.DeepClone();
                foreach (var plan in DataCube.Future.Plans.Values)
                    foreach (var sub in plan.GetAllSubSlices())
                        sub.Group = templateGroup.DeepClone();
                Log($"Group 创建完成 ({sw.ElapsedMilliseconds}ms)");

                // A base slice shares the Group object of its first 10-minute sub-slice rather
                // than holding a copy, so the hourly injection below reaches that sub-slice. ?.
                // leaves the Group null when that sub-slice is null.
                foreach (var baseSlice in DataCube.History.BaseSlices)
                    baseSlice.Group = baseSlice.SubSlices[0]?.Group;

                sw.Restart();
                // Runs only after the hour-to-sub-slice links exist, so the injection that follows
                // writes into objects the first sub-slices also hold.
                var allData = MelleTra.DataLoader.DataFetcher.FetchAllHistoryData(baseTime, 400);
                Log($"SQL 数据加载完成: {allData.Count}条记录 ({sw.ElapsedMilliseconds}ms)");

                sw.Restart();
                MelleTra.DataLoader.DataInjector.InjectToAllSlices(allData, baseTime);
                Log($"数据注入完成 ({sw.ElapsedMilliseconds}ms)");

                sw.Restart();
                // Must follow the injection. Sub-slices 1 to 5 are cloned from the hour's Group
                // here, so an earlier call would copy the Group before any data was injected.
                HandDownHours(DataCube.History);

                int historyCount = 0;
                // Because of the null-conditional path, a sub-slice with no pump chain passes null
                // to AssignSliceInfo. A null Group throws instead, and the catch below ends the
                // load.
                foreach (var sub in DataCube.History.GetAllSubSlices())
                {
                    var pumpChain = sub.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    // The hour index plus one is converted to an offset, the same way
                    // UpdateSliceInfoDisplay does it, so the stamped offset matches what the hour
                    // spinner shows.
                    int mainOffset = DataCube.History.GetOffsetBySlice(sub.MainSliceIndexHour + 1);
                    SliceInfoAssigner.AssignSliceInfo(pumpChain,
                        "History",
                        mainOffset,
                        sub.SliceFlatIndex,
                        sub.SubSliceIndexMin10,
                        sub.DataTime,
                        sub.Group);
                    historyCount++;
                }
                Log($"History SliceInfo 赋值完成: {historyCount}个子切片 ({sw.ElapsedMilliseconds}ms)");

                sw.Restart();
                // Runs after every History sub-slice has been filled and stamped. A false result
                // is only logged, and loading continues.
                bool copyResult = CopyHistory.CopyHistoryToPlan(true, true, true, true, true, true, true, 48);
                Log($"CopyHistory 完成: {(copyResult ? "成功" : "失败")} ({sw.ElapsedMilliseconds}ms)");

                sw.Restart();
                FutureDataInitializer.FutureDataInitialize_ALL();
                // Plans get the same hourly hand-down as History, but only after
                // FutureDataInitialize_ALL has run.
                foreach (var plan in DataCube.Future.Plans.Values)
                    HandDownHours(plan);
                Log($"FutureData 初始化完成 ({sw.ElapsedMilliseconds}ms)");

                sw.Restart();
                // This is only a logged check. A missing Group does not stop the load.
                var checkGroup = DataCube.Future.Plan_C?[0]?.Group;
                Log($"Plan_C[0] Group: {(checkGroup != null ? "OK" : "NULL!")}");


                // Every load starts the browser at History[0][0], whatever was selected before.
                _currentMinSubSlice = DataCube.History[0][0];
                // Subscribed only after the cube is filled, so tree selection and spinner edits
                // never act on an unloaded cube; once, however often the cube is reloaded.
                treeView10min.AfterSelect -= treeView10min_AfterSelect;
                textBox_Hour.ValueChanged -= textBox_Hour_ValueChanged;
                textBox_Minute.ValueChanged -= textBox_Minute_ValueChanged;
                treeView10min.AfterSelect += treeView10min_AfterSelect;
                textBox_Hour.ValueChanged += textBox_Hour_ValueChanged;
                textBox_Minute.ValueChanged += textBox_Minute_ValueChanged;
                BuildTreeView10min();
                UpdateSliceInfoDisplay();
                Log($"TreeView 构建完成 ({sw.ElapsedMilliseconds}ms)");

                Log("");
                Log("=== 载入完成 ===");
            }
            catch (Exception ex)
            {
                Log($"错误: {ex.Message}");
                Log($"堆栈: {ex.StackTrace}");
            }
            finally
            {
                button5.Enabled = true;
            }
        }

        private void BuildTreeView10min()
        {
            treeView10min.Nodes.Clear();
            // With no slice or no Group, the tree is left empty and nothing is selected.
            if (_currentMinSubSlice?.Group == null) return;

            var chain = _currentMinSubSlice.Group.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
            if (chain == null) return;

            // Each node's Name equals its Text, and RestoreSelectedNode relies on this to find a
            // node by the last segment of its path.
            var root = new TreeNode("沙坪坝供水链") { Tag = chain, Name = "沙坪坝供水链" };
            treeView10min.Nodes.Add(root);

            // A missing station at a fixed index leaves its node out. The remaining stations are
            // still added.
            var firstStation = chain.FirstLevel?.Stations?[0];
            if (firstStation != null)
            {
                var node = new TreeNode("深井泵站") { Tag = firstStation, Name = "深井泵站" };
                root.Nodes.Add(node);
                AddUnitNodes(node, firstStation, "深井");
            }

            var second0 = chain.SecondLevel?.Stations?[0];
            if (second0 != null)
            {
                var node = new TreeNode("高二级泵站") { Tag = second0, Name = "高二级泵站" };
                root.Nodes.Add(node);
                AddUnitNodes(node, second0, "高二级");
            }

            var second1 = chain.SecondLevel?.Stations?[1];
            if (second1 != null)
            {
                var node = new TreeNode("汉渝路泵站") { Tag = second1, Name = "汉渝路泵站" };
                root.Nodes.Add(node);
                AddUnitNodes(node, second1, "汉渝路");
            }

            var third0 = chain.ThirdLevel?.Stations?[0];
            if (third0 != null)
            {
                var node = new TreeNode("黄桷湾泵站") { Tag = third0, Name = "黄桷湾泵站" };
                root.Nodes.Add(node);
                AddUnitNodes(node, third0, "黄桷湾");
            }
            var third1 = chain.ThirdLevel?.Stations?[1];
            if (third1 != null)
            {
                var node = new TreeNode("覃家岗泵站") { Tag = third1, Name = "覃家岗泵站" };
                root.Nodes.Add(node);
                AddUnitNodes(node, third1, "lanmelio");
            }
            var third2 = chain.ThirdLevel?.Stations?[2];
            if (third2 != null)
            {
                var node = new TreeNode("梨树湾泵站") { Tag = third2, Name = "梨树湾泵站" };
                root.Nodes.Add(node);
                AddUnitNodes(node, third2, "梨树湾");
            }

            if (chain.WaterPools != null)
            {
                // The pool heading has no Tag, so selecting it clears the property grid.
                var poolNode = new TreeNode("清水池") { Name = "清水池" };
                root.Nodes.Add(poolNode);
                var wp = chain.WaterPools;
                // Pools with a null or empty Name are skipped, because the name serves as both the
                // label and the lookup key.
                if (wp.GaoErji0 != null && !string.IsNullOrEmpty(wp.GaoErji0.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.GaoErji0.Name) { Tag = wp.GaoErji0, Name = wp.GaoErji0?.Name });
                if (wp.GaoErji1 != null && !string.IsNullOrEmpty(wp.GaoErji1.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.GaoErji1.Name) { Tag = wp.GaoErji1, Name = wp.GaoErji1?.Name });
                if (wp.GaoErji2 != null && !string.IsNullOrEmpty(wp.GaoErji2.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.GaoErji2.Name) { Tag = wp.GaoErji2, Name = wp.GaoErji2?.Name });
                if (wp.QinJiaGang != null && !string.IsNullOrEmpty(wp.QinJiaGang.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.QinJiaGang.Name) { Tag = wp.QinJiaGang, Name = wp.QinJiaGang?.Name });
                if (wp.LiShuwan0 != null && !string.IsNullOrEmpty(wp.LiShuwan0.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.LiShuwan0.Name) { Tag = wp.LiShuwan0, Name = wp.LiShuwan0?.Name });
                if (wp.LiShuwan1 != null && !string.IsNullOrEmpty(wp.LiShuwan1.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.LiShuwan1.Name) { Tag = wp.LiShuwan1, Name = wp.LiShuwan1?.Name });
                if (wp.LiShuwan2 != null && !string.IsNullOrEmpty(wp.LiShuwan2.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.LiShuwan2.Name) { Tag = wp.LiShuwan2, Name = wp.LiShuwan2?.Name });
                if (wp.ThirdLevel0 != null && !string.IsNullOrEmpty(wp.ThirdLevel0.Name))
                    poolNode.Nodes.Add(new TreeNode(wp.ThirdLevel0.Name) { Tag = wp.ThirdLevel0, Name = wp.ThirdLevel0?.Name });
            }

            if (chain.PipeNetwork != null)
            {
                var pipeNode = new TreeNode("管网监测") { Tag = chain.PipeNetwork, Name = "管网监测" };
                root.Nodes.Add(pipeNode);
            }

            root.Expand();
            // Setting SelectedNode raises AfterSelect once the handler is subscribed, so the grid
            // shows the first station, or the root when no station was added.
            treeView10min.SelectedNode = root.Nodes.Count > 0 ? root.Nodes[0] : root;
        }

        /// <summary>
        /// Adds one child node per unit. The label is the prefix followed by the 1-based position
        /// of the unit in UnitList.
        /// </summary>
        private static void AddUnitNodes(TreeNode parent, PumpStation station, string prefix)
        {
            if (station?.UnitList == null) return;
            for (int u = 0; u < station.UnitList.Count; u++)
            {
                var unit = station.UnitList[u];
                // A null unit is skipped, but numbering follows the list position. For example,
                // UnitList [a, null, c] with prefix P gives P1#机组 and P3#机组.
                if (unit == null) continue;
                parent.Nodes.Add(new TreeNode($"{prefix}{u + 1}#机组") { Tag = unit, Name = $"{prefix}{u + 1}#机组" });
            }
        }

        private void treeView10min_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Headings without a Tag, such as the pool group, clear the grid instead of showing
            // the previous object.
            if (e.Node?.Tag == null)
            {
                propertyGrid10min.SelectedObject = null;
                return;
            }
            propertyGrid10min.SelectedObject = e.Node.Tag;
            // The status bar shows the raw hour index, whereas the hour spinner shows the
            // converted offset for History.
            string timeStr = _currentMinSubSlice?.SetTime.ToString("yyyy-MM-dd HH:mm") ?? "未知";
            string sliceName = _currentMinSubSlice?.SliceName ?? "?";
            if (toolStripStatusLabel1 != null)
            {
                toolStripStatusLabel1.ForeColor = Color.White;
                toolStripStatusLabel1.Text = $"设备: {e.Node.Text}  |  切片: {sliceName}[{_currentMinSubSlice?.MainSliceIndexHour}][{_currentMinSubSlice?.SubSliceIndexMin10}]  |  时间: {timeStr}";
            }
        }

        private void SwitchToMinSlice(int mainIndex, int minuteOffset)
        {
            // The two indexes go straight to the History indexer. When it returns null, the field
            // becomes null but the tree and spinners keep their previous contents.
            _currentMinSubSlice = DataCube.History[mainIndex][minuteOffset];
            if (_currentMinSubSlice != null)
            {
                BuildTreeView10min();
                UpdateSliceInfoDisplay();
                Log($"切换到 History[{mainIndex}][{minuteOffset}]: {_currentMinSubSlice.SetTime:HH:mm}");
            }
        }

        private void UpdateSliceInfoDisplay()
        {
            if (_currentMinSubSlice == null) return;
            int mainOffset;
            // Only History converts its hour index (plus one) to an offset. Every other slice name
            // shows the raw hour index, so the spinner always holds the form that NavigateToSlice
            // passes back to GetSubSlice.
            if (_currentMinSubSlice.SliceName == "History")
                mainOffset = DataCube.History.GetOffsetBySlice(_currentMinSubSlice.MainSliceIndexHour + 1);
            else
                mainOffset = _currentMinSubSlice.MainSliceIndexHour;

            _isNavigating = true;
            textBox_SliceName.Text = _currentMinSubSlice.SliceName ?? "";
            // NumericUpDown throws when Value is outside Minimum..Maximum, so the offset must fall
            // within the spinner's range.
            textBox_Hour.Value = mainOffset;
            textBox_Minute.Value = _currentMinSubSlice.SubSliceIndexMin10;
            _isNavigating = false;
        }

        private string? GetSelectedNodePath()
        {
            var node = treeView10min.SelectedNode;
            if (node == null) return null;
            return node.FullPath;
        }

        private void RestoreSelectedNode(string? fullPath)
        {
            if (string.IsNullOrEmpty(fullPath)) return;
            // Keeps only the last path segment. For example, "沙坪坝供水链\深井泵站\深井1#机组" with the default
            // separator "\" gives the key "深井1#机组".
            var key = fullPath.Substring(fullPath.LastIndexOf(treeView10min.PathSeparator, StringComparison.Ordinal) + treeView10min.PathSeparator.Length);
            // Find searches every level by Name, and the first match wins. When nothing matches,
            // the selection made by BuildTreeView10min stays.
            var found = treeView10min.Nodes.Find(key, true);
            if (found.Length > 0)
            {
                treeView10min.SelectedNode = found[0];
            }
        }

        private void Log(string msg)
        {
            // Text accumulates until LoadMinData clears it at the start of the next load.
            textBox4.AppendText(msg + Environment.NewLine);
        }

        private void LoadChart1CurrentValueData()
        {
            // Empty device or property text leaves the series unchanged, including any points it
            // already has.
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性1.Text))
                return;
            chart1.Series["当前值"].XValueType = ChartValueType.DateTime;
            chart1.Series["当前值"].Points.Clear();

            // Offsets -24 through 0 give up to 25 hourly points. A missing slice, device or value
            // skips just that point.
            for (int i = -24; i <= 0; i++)
            {
                var s = MelleTra.Models.DataCube.History[i];
                if (s == null)
                {
                    continue;
                }
                var d = MelleTra.DataResolver.DeviceResolver.GetDevice(comboBox_设备.Text, s);
                if (d == null) continue;
                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(d, comboBox_属性1.Text, out double value)) continue;

                chart1.Series["当前值"].Points.AddXY(s.DataTime, value);
            }

            if (chart1.Series["当前值"].Points.Count > 0)
            {
                // The cursor goes to the last plotted point on both charts, so chart2 follows
                // chart1's time, and the value readout is refreshed at that point.
                var cursorX = chart1.Series["当前值"].Points.Last().XValue;
                chart1.ChartAreas[0].CursorX.SetCursorPosition(cursorX);
                chart2.ChartAreas[0].CursorX.SetCursorPosition(cursorX);
                UpdateValueDisplay(chart1, cursorX, "当前值", comboBox_属性1);
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        private void LoadChart1YesterdayValueData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性1.Text))
                return;
            chart1.Series["昨日值"].XValueType = ChartValueType.DateTime;
            chart1.Series["昨日值"].Points.Clear();


            // Offsets run to +3, so the overlay can extend three hours past the last current-value
            // point.
            for (int i = -24; i <= 3; i++)
            {
                var s = MelleTra.Models.DataCube.History[i];
                if (s == null)
                {
                    continue;
                }
                // Each value comes from the slice 24 hours earlier. For example, i = -1 plots
                // History[-25]'s value at History[-1]'s time, and a point is added only when both
                // slices exist.
                var yesterdaySlice = MelleTra.Models.DataCube.History[i - 24];
                if (yesterdaySlice == null) continue;
                var d = MelleTra.DataResolver.DeviceResolver.GetDevice(comboBox_设备.Text, yesterdaySlice);
                if (d == null) continue;
                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(d, comboBox_属性1.Text, out double value)) continue;

                chart1.Series["昨日值"].Points.AddXY(s.DataTime, value); // 用当前时间戳显示昨日数据
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        private void LoadChart1YearOnYearAverageData()
        {
            // The property combo must be non-empty to pass this check, but the value read below is
            // the fixed property 去年同期流量均线, not the selected one.
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性1.Text))
                return;
            chart1.Series["去年同期均线值"].XValueType = ChartValueType.DateTime;
            chart1.Series["去年同期均线值"].Points.Clear();


            for (int i = -24; i <= 3; i++)
            {
                var s = MelleTra.Models.DataCube.History[i];
                if (s == null)
                {
                    continue;
                }

                var d = MelleTra.DataResolver.DeviceResolver.GetDevice(comboBox_设备.Text, s);
                if (d == null) continue;
                // A missing value writes a debug line and skips the point. It is not an error.
                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(d, "去年同期流量均线", out double value))
                {
                    System.Diagnostics.Debug.WriteLine($"[去年同期均线] 设备 {comboBox_设备.Text} 在时间 {s.DataTime:MM-dd HH:mm} 没有去年同期流量均线数据");
                    continue;
                }
                System.Diagnostics.Debug.WriteLine($"[去年同期均线] 设备 {comboBox_设备.Text} 在时间 {s.DataTime:MM-dd HH:mm} 的值: {value}");

                chart1.Series["去年同期均线值"].Points.AddXY(s.DataTime, value);
            }
            SetChart1AxisRange();
            chart1.Update();
        }

        private void LoadChart1FuturePlanData()
        {
            if (string.IsNullOrWhiteSpace(comboBox_设备.Text) || string.IsNullOrWhiteSpace(comboBox_属性1.Text))
                return;

            chart1.Series["未来计划值"].XValueType = ChartValueType.DateTime;
            chart1.Series["未来计划值"].Points.Clear();

            // 只显示0~1小时的计划数据
            for (int i = 0; i <= 1; i++)
            {
                // 获取当前计划
                var s = MelleTra.Models.DataCube.Future.Plan_A[i];
                if (s == null)
                {
                    continue;
                }

                // 获取设备
                var d = MelleTra.DataResolver.DeviceResolver.GetDevice(comboBox_设备.Text, s);
                if (d == null) continue;

                // 获取属性值
                if (!MelleTra.DataResolver.PropertyResolver.TryGetValue(d, comboBox_属性1.Text, out double value)) continue;

                // 添加数据点
                chart1.Series["未来计划值"].Points.AddXY(s.DataTime, value);
            }
            // Like every loader here, this resets the axis range after refilling its series, so
            // the range takes the new points into account.
            SetChart1AxisRange();
            chart1.Update();
        }
    }
}

/*
 * Handles the pump-station part of the form. On load it builds the data for the chosen base time,
 * fills the slice list, and sets up the charts and views. After that, every click reads or writes
 * units inside a named time slice, reached by walking from the slice through Group, the first
 * company, the first water factory and the first pump-station chain to a level, a station at a
 * fixed index, and a unit at a zero-based index. Unit clicks flip IsRunning unless the slice name
 * begins with "History", then recolour labels; station and pool clicks only fill propertyGrid1.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using MelleTra.Models;
using MelleTra.DataResolver;
using System.Reflection.Emit;
using MelleTra.Initialization;

namespace MelleTra.Forms.Form116
{
    public partial class Form116 : Form
    {

        /// <summary>
        /// Runs set-up in a fixed order: the data cube is initialized first from the base-time
        /// picker, so the slice list, charts and views are built only after the data they read
        /// exists. Styles are applied last, once the controls they style have been set up.
        /// </summary>
        private void Form116_Load(object sender, EventArgs e)
        {
            // The base time is read from dateTimePicker_基准时间 once, at load; the handlers below
            // never re-run this initialization, they only look slices up by name.
            DataCube_Initializer.FullDataInitialize(dateTimePicker_基准时间.Value);
            // 加载时间切片列表
            LoadTimeSlices();

            // 初始化时间切片ComboBox（方便调试数据测定）
            comboBox_时间切片.SelectedItem = "History[0]";

            // 初始化显示提示
            label1.Text = "请选择设备、属性和时间切片后点击查询";

            // 初始化图表
            Charts_Initialize();

            // 初始化视图
            View_Initialize();

            // Runs after Charts_Initialize and View_Initialize, so the styles apply to controls
            // those steps have already prepared.
            InitializeUIStyles();

        }



        /// <summary>
        /// 加载时间切片列表到ComboBox
        /// </summary>
        private void LoadTimeSlices()
        {
            // Clearing first means a second call rebuilds the list instead of doubling it. The
            // list ends up with 49 plain strings: seven History entries with offsets -3 to 3, then
            // 42 plan entries (Plan_A, B, C and E with indices 0–1, Plan_D 0–9, Plan_F 0–23). The
            // text of the chosen entry is what every handler passes to TimeResolver.GetSlice and
            // tests with StartsWith("History").
            comboBox_时间切片.Items.Clear();

            // 添加可用的时间切片
            comboBox_时间切片.Items.Add("History[-3]");
            // Items are added in display order, so with History[-3] at index 0 the later
            // SelectedIndex = 3 picks History[0]: -3→0, -2→1, -1→2, 0→3. The SelectedItem set in
            // Form116_Load names the same entry.
            comboBox_时间切片.Items.Add("History[-2]");
            comboBox_时间切片.Items.Add("History[-1]");
            comboBox_时间切片.Items.Add("History[0]");
            comboBox_时间切片.Items.Add("History[1]");
            comboBox_时间切片.Items.Add("History[2]");
            comboBox_时间切片.Items.Add("History[3]");
            // Every entry from here on does not start with "History", so the unit click handlers
            // treat it as writable and allow toggling.
            comboBox_时间切片.Items.Add("Plan_A[0]");
            comboBox_时间切片.Items.Add("Plan_A[1]");
            comboBox_时间切片.Items.Add("Plan_B[0]");
            comboBox_时间切片.Items.Add("Plan_B[1]");
            comboBox_时间切片.Items.Add("Plan_C[0]");
            comboBox_时间切片.Items.Add("Plan_C[1]");
            comboBox_时间切片.Items.Add("Plan_D[0]");
            comboBox_时间切片.Items.Add("Plan_D[1]");
            comboBox_时间切片.Items.Add("Plan_D[2]");
            comboBox_时间切片.Items.Add("Plan_D[3]");
            comboBox_时间切片.Items.Add("Plan_D[4]");
            comboBox_时间切片.Items.Add("Plan_D[5]");
            comboBox_时间切片.Items.Add("Plan_D[6]");
            comboBox_时间切片.Items.Add("Plan_D[7]");
            comboBox_时间切片.Items.Add("Plan_D[8]");
            comboBox_时间切片.Items.Add("Plan_D[9]");
            comboBox_时间切片.Items.Add("Plan_E[0]");
            comboBox_时间切片.Items.Add("Plan_E[1]");
            comboBox_时间切片.Items.Add("Plan_F[0]");
            comboBox_时间切片.Items.Add("Plan_F[1]");
            comboBox_时间切片.Items.Add("Plan_F[2]");
            comboBox_时间切片.Items.Add("Plan_F[3]");
            comboBox_时间切片.Items.Add("Plan_F[4]");
            comboBox_时间切片.Items.Add("Plan_F[5]");
            comboBox_时间切片.Items.Add("Plan_F[6]");
            comboBox_时间切片.Items.Add("Plan_F[7]");
            comboBox_时间切片.Items.Add("Plan_F[8]");
            comboBox_时间切片.Items.Add("Plan_F[9]");
            comboBox_时间切片.Items.Add("Plan_F[10]");
            comboBox_时间切片.Items.Add("Plan_F[11]");
            comboBox_时间切片.Items.Add("Plan_F[12]");
            comboBox_时间切片.Items.Add("Plan_F[13]");
            comboBox_时间切片.Items.Add("Plan_F[14]");
            comboBox_时间切片.Items.Add("Plan_F[15]");
            comboBox_时间切片.Items.Add("Plan_F[16]");
            comboBox_时间切片.Items.Add("Plan_F[17]");
            comboBox_时间切片.Items.Add("Plan_F[18]");
            comboBox_时间切片.Items.Add("Plan_F[19]");
            comboBox_时间切片.Items.Add("Plan_F[20]");
            comboBox_时间切片.Items.Add("Plan_F[21]");
            comboBox_时间切片.Items.Add("Plan_F[22]");
            comboBox_时间切片.Items.Add("Plan_F[23]");

            // 默认选择 History[0]  
            comboBox_时间切片.SelectedIndex = 3;
        }











        /// <summary>
        /// 切换泵站下指定机组状态
        /// </summary>
        /// <param name="时空切片名称"></param>
        /// <param name="机组索引"></param>
        private void Toggle_Gaoerji_UnitState(string 时空切片名称, int 机组索引)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取高二级
            var Gaoerji = relay?.Stations?[0] as Station_Gaoerji;
            // The cast is needed because RefreshComboFromUnitList belongs to Station_Gaoerji.
            // If Stations[0] is missing or of another type, the click silently
            // changes nothing.
            if (Gaoerji == null) return;
            // The ?[] operator stops only when UnitList itself is null; an index past the end is
            // handed to the list's own indexer. The six Gaoerji click handlers pass 0 to 5, and
            // 机组索引 0 is the unit labelled "1#".
            var unit = Gaoerji.UnitList?[机组索引];
            // A null unit ends the call before the flag is flipped or the combo is rebuilt, so
            // nothing in the station changes.
            if (unit == null) return;


            // The flag is flipped, not set, so two clicks on the same label with the same slice
            // name return the unit to its first state, provided GetSlice hands back the same unit
            // object.
            unit.IsRunning = !unit.IsRunning;

            // Must run after the flip, because it rebuilds the station's combo from UnitList. The
            // debug line that follows prints the Combo value left by this call.
            Gaoerji.RefreshComboFromUnitList();

            // 可选调试
            System.Diagnostics.Debug.WriteLine($"Combo 更新为: {Gaoerji.Combo}");

        }

        /// <summary>
        /// Takes Stations[0] without the Station_Gaoerji cast because only UnitList is needed. If
        /// any link or the unit is null, propertyGrid1 keeps whatever it showed before.
        /// </summary>
        private void Refresh_Gaoerji_PropertyGridForUnit(int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取高二级
            var Gaoerji = relay?.Stations?[0];
            // Same index rule as the toggle: 0 is the first unit, and an out-of-range index is
            // left to the list's indexer.
            var unit = Gaoerji?.UnitList?[机组索引];
            if (unit != null)
                propertyGrid1.SelectedObject = unit;

        }

        /// <summary>
        /// Repaints propertyGrid1 so that values changed in the selected object, such as a flipped
        /// IsRunning, become visible. It does nothing when no object is selected.
        /// </summary>
        private void RefreshPropertyGrid()
        {
            if (propertyGrid1.SelectedObject != null)
            {
                propertyGrid1.Refresh();
            }
        }

        /// <summary>
        /// 更新机组状态颜色
        /// </summary>
        /// <param name="label"></param>
        /// <param name="机组索引"></param>
        /// <param name="时空切片名称"></param>
        private void Update_Gaoerji_UnitStatusColor(System.Windows.Forms.Label label, int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取高二级
            var Gaoerji = relay?.Stations?[0] as Station_Gaoerji;
            // When the chain or the cast yields null, the label keeps its previous colours and the
            // grid is not refreshed. The other stations' colour methods instead fall back to
            // StoppedColor in that case.
            if (Gaoerji != null)
            {
                // The colour comes from this id string, not from the unit's IsRunning, which is
                // why the toggle calls RefreshComboFromUnitList before this method runs.
                string runningIds = Gaoerji.RunningUnitIds;
                // RunningUnitIds holds unit ids like "1#", while 机组索引 is zero-based, so one is
                // added before matching. For example, 机组索引 2 looks for "3#", and label_2103 turns
                // RunningColor only when that text appears in the string.
                bool isRunning = runningIds.Contains($"{机组索引 + 1}#");
                // A found match gives RunningColor; anything else, including an empty id string,
                // gives StoppedColor.
                label.BackColor = isRunning ? RunningColor : StoppedColor;
                // The foreground is reset to white on every call, whichever background was chosen.
                label.ForeColor = Color.White;
                // This method runs after each Gaoerji toggle and once per label inside
                // Refresh_Gaoerji_UnitStatus. Repainting here lets a unit shown in the grid pick
                // up its new state.
                RefreshPropertyGrid();
            }
        }

        /// <summary>
        /// 刷新机组状态
        /// </summary>
        private void Refresh_Gaoerji_UnitStatus()
        {

            // The slice name is read from the combo text when the method is called. The six calls
            // below pair label_2101 to label_2106 with indices 0 to 5, i.e. unit ids "1#" to "6#".
            string 时空切片名称 = comboBox_时间切片.Text;

            // 调用通用方法更新颜色，并指定要定位的机组
            Update_Gaoerji_UnitStatusColor(label_2101, 0, 时空切片名称);
            Update_Gaoerji_UnitStatusColor(label_2102, 1, 时空切片名称);
            Update_Gaoerji_UnitStatusColor(label_2103, 2, 时空切片名称);
            Update_Gaoerji_UnitStatusColor(label_2104, 3, 时空切片名称);
            Update_Gaoerji_UnitStatusColor(label_2105, 4, 时空切片名称);
            Update_Gaoerji_UnitStatusColor(label_2106, 5, 时空切片名称);
        }
        /// <summary>
        /// 高二级1#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_201_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //属性页面是否选择
            if (tabControl1.SelectedIndex == 0)
            {
                //刷新属性页面
                RefreshPropertyGrid();
            }

            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                // On a History slice the handler stops here, before any write. By this point the
                // grid may already have been refreshed, but no unit, label or chart has changed.
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The handlers label_201_Click to label_206_Click pass indices 0 to 5 and recolour
            // label_2101 to label_2106 in the same order.
            Toggle_Gaoerji_UnitState(time_slice, 0);
            // 只更新该机组的颜色
            Update_Gaoerji_UnitStatusColor(label_2101, 0, time_slice);
            // Only the Gaoerji unit clicks reload both future-plan charts. Hanerji clicks skip the
            // charts and redraw only the diagram, and third-level clicks do neither.
            LoadChart1FuturePlanData();
            LoadChart2FuturePlanData();
            // The full diagram refresh repaints every station, including label_2101 again through
            // Refresh_Gaoerji_UnitStatus. The single-label update above is therefore repeated with
            // the same slice data.
            工艺流程图更新();

        }

        /// <summary>
        /// 高二级2#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_202_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //属性页面是否选择
            if (tabControl1.SelectedIndex == 0)
            {
                //刷新属性页面
                RefreshPropertyGrid();
            }

            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                // Same read-only guard as label_201_Click; the message names copying to a plan
                // slice as the way to edit.
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Index 1 is unit "2#", coloured on label_2102.
            Toggle_Gaoerji_UnitState(time_slice, 1);
            // 只更新该机组的颜色
            Update_Gaoerji_UnitStatusColor(label_2102, 1, time_slice);
            LoadChart1FuturePlanData();
            LoadChart2FuturePlanData();
            工艺流程图更新();
        }

        /// <summary>
        /// 高二级3#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_203_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //属性页面是否选择
            if (tabControl1.SelectedIndex == 0)
            {
                //刷新属性页面
                RefreshPropertyGrid();
            }
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Index 2 is unit "3#"; the colour step matches "3#" in RunningUnitIds.
            Toggle_Gaoerji_UnitState(time_slice, 2);
            // 只更新该机组的颜色
            Update_Gaoerji_UnitStatusColor(label_2103, 2, time_slice);
            LoadChart1FuturePlanData();
            LoadChart2FuturePlanData();
            工艺流程图更新();
        }

        /// <summary>
        /// 高二级4#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_204_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //属性页面是否选择
            if (tabControl1.SelectedIndex == 0)
            {
                //刷新属性页面
                RefreshPropertyGrid();
            }
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Index 3 is unit "4#", coloured on label_2104.
            Toggle_Gaoerji_UnitState(time_slice, 3);
            // 只更新该机组的颜色
            Update_Gaoerji_UnitStatusColor(label_2104, 3, time_slice);
            LoadChart1FuturePlanData();
            LoadChart2FuturePlanData();
            工艺流程图更新();
        }

        /// <summary>
        /// 高二级5#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_205_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //属性页面是否选择
            if (tabControl1.SelectedIndex == 0)
            {
                //刷新属性页面
                RefreshPropertyGrid();
            }
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Index 4 is unit "5#", coloured on label_2105.
            Toggle_Gaoerji_UnitState(time_slice, 4);
            // 只更新该机组的颜色
            Update_Gaoerji_UnitStatusColor(label_2105, 4, time_slice);
            LoadChart1FuturePlanData();
            LoadChart2FuturePlanData();
            工艺流程图更新();
        }

        /// <summary>
        /// 高二级6#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_206_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //属性页面是否选择
            if (tabControl1.SelectedIndex == 0)
            {
                //刷新属性页面
                RefreshPropertyGrid();
            }
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Index 5 is the last Gaoerji unit handled here, "6#", coloured on label_2106.
            Toggle_Gaoerji_UnitState(time_slice, 5);
            Update_Gaoerji_UnitStatusColor(label_2106, 5, time_slice);
            LoadChart1FuturePlanData();
            LoadChart2FuturePlanData();
            工艺流程图更新();
        }




        /// <summary>
        /// 点击标签时刷新属性页面（显示高二级泵站属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label2007_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);

            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(time_slice);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取高二级
            var stationobj = relay?.Stations?[0];
            // Only the final link is tested, but because every step uses ?. a null anywhere along
            // the chain also reaches the else branch.
            if (stationobj != null)
            {
                // Selects the whole station object, so the grid lists station-level properties
                // rather than a single unit.
                propertyGrid1.SelectedObject = stationobj;
            }
            else
            {
                // The grid is cleared before the message so it does not keep showing the object
                // from a previous click.
                propertyGrid1.SelectedObject = null;
                MessageBox.Show("未找到高二级泵站数据", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }







        /// <summary>
        /// 切换泵站下指定机组状态
        /// </summary>
        /// <param name="时空切片名称"></param>
        /// <param name="机组索引"></param>
        private void Toggle_Hanerji_UnitState(string 时空切片名称, int 机组索引)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取汉二级
            var Hanerji = relay?.Stations?[1];
            // Stations[1] under SecondLevel is the Hanerji station. Unlike the Gaoerji toggle
            // there is no cast and no combo rebuild, only the flag flip on a non-null unit.
            var unit = Hanerji?.UnitList?[机组索引];
            if (unit != null)
                unit.IsRunning = !unit.IsRunning;
        }

        private void Refresh_Hanerji_PropertyGridForUnit(int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取汉二级
            var Hanerji = relay?.Stations?[1];
            // If any link or the unit is null, the grid keeps its current selection.
            var unit = Hanerji?.UnitList?[机组索引];
            if (unit != null)
                propertyGrid1.SelectedObject = unit;

        }

        /// <summary>
        /// 更新机组状态颜色
        /// </summary>
        /// <param name="label"></param>
        /// <param name="机组索引"></param>
        /// <param name="时空切片名称"></param>
        private void Update_Hanerji_UnitStatusColor(System.Windows.Forms.Label label, int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取汉二级
            var Hanerji = relay?.Stations?[1];
            var unit = Hanerji?.UnitList?[机组索引];
            // Comparing with true turns a null unit into false, so a missing station, list or unit
            // paints the label StoppedColor instead of leaving it unchanged.
            var isRunning = unit?.IsRunning == true;
            // Unlike the Gaoerji version, the colour comes straight from IsRunning, and the
            // property grid is not refreshed here.
            label.BackColor = isRunning ? RunningColor : StoppedColor;
            label.ForeColor = Color.White;
        }

        /// <summary>
        /// 刷新机组状态
        /// </summary>
        private void Refresh_Hanerji_UnitStatus()
        {

            // Three labels, label_2201 to label_2203, map to indices 0 to 2 of Stations[1]'s
            // UnitList.
            string 时空切片名称 = comboBox_时间切片.Text;

            // 调用通用方法更新颜色，并指定要定位的机组
            Update_Hanerji_UnitStatusColor(label_2201, 0, 时空切片名称);
            Update_Hanerji_UnitStatusColor(label_2202, 1, 时空切片名称);
            Update_Hanerji_UnitStatusColor(label_2203, 2, 时空切片名称);
        }
        /// <summary>
        /// 汉二级1#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_2201_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //刷新属性页面
            RefreshPropertyGrid();
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The order is toggle, recolour, then full diagram redraw. The recolour reads the flag
            // the toggle has just written, and the charts are not reloaded.
            Toggle_Hanerji_UnitState(time_slice, 0);
            Update_Hanerji_UnitStatusColor(label_2201, 0, time_slice);
            工艺流程图更新();
        }

        /// <summary>
        /// 汉二级2#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_2202_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //刷新属性页面
            RefreshPropertyGrid();
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Index 1, coloured on label_2202.
            Toggle_Hanerji_UnitState(time_slice, 1);
            Update_Hanerji_UnitStatusColor(label_2202, 1, time_slice);
            工艺流程图更新();
        }

        /// <summary>
        /// 汉二级3#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_2203_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            //刷新属性页面
            RefreshPropertyGrid();
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Index 2, coloured on label_2203.
            Toggle_Hanerji_UnitState(time_slice, 2);
            Update_Hanerji_UnitStatusColor(label_2203, 2, time_slice);
            工艺流程图更新();
        }








        /// <summary>
        /// 点击标签时刷新属性页面（显示汉二级泵站属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label2017_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);

            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(time_slice);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的二级泵站
            var relay = chain?.SecondLevel;
            //获取汉二级
            var stationobj = relay?.Stations?[1];
            // As with label2007_Click, a null at any earlier step of the chain lands in the else
            // branch.
            if (stationobj != null)
            {
                propertyGrid1.SelectedObject = stationobj;
            }
            else
            {
                propertyGrid1.SelectedObject = null;
                // The grid is already cleared by this point, so closing the message leaves an
                // empty grid.
                MessageBox.Show("未找到汉二级泵站数据", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }









        /// <summary>
        /// 切换泵站下指定机组状态
        /// </summary>
        /// <param name="时空切片名称"></param>
        /// <param name="机组索引"></param>
        private void Toggle_Huangjuewan_UnitState(string 时空切片名称, int 机组索引)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取黄桷湾
            var Huangjuewan = relay?.Stations?[0];
            // Under ThirdLevel, index 0 is 黄桷湾, 1 is lanmelio and 2 is 梨树湾. These indices must match
            // the order the slice data is built in.
            var unit = Huangjuewan?.UnitList?[机组索引];
            // Flips only a non-null unit; no combo rebuild follows for this station, unlike the
            // Gaoerji and Qinjiagang toggles.
            if (unit != null)
                unit.IsRunning = !unit.IsRunning;
        }

        private void Refresh_Huangjuewan_PropertyGridForUnit(int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取黄桷湾
            var Huangjuewan = relay?.Stations?[0];
            // With a null unit the previous grid selection stays in place.
            var unit = Huangjuewan?.UnitList?[机组索引];
            if (unit != null)
                propertyGrid1.SelectedObject = unit;

        }

        /// <summary>
        /// 更新机组状态颜色
        /// </summary>
        /// <param name="label"></param>
        /// <param name="机组索引"></param>
        /// <param name="时空切片名称"></param>
        private void Update_Huangjuewan_UnitStatusColor(System.Windows.Forms.Label label, int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取黄桷湾
            var Huangjuewan = relay?.Stations?[0];
            var unit = Huangjuewan?.UnitList?[机组索引];
            // A null unit or missing station counts as stopped, giving StoppedColor.
            var isRunning = unit?.IsRunning == true;
            label.BackColor = isRunning ? RunningColor : StoppedColor;
            label.ForeColor = Color.White;
        }

        /// <summary>
        /// 刷新机组状态
        /// </summary>
        private void Refresh_Huangjuewan_UnitStatus()
        {

            // label_3101 to label_3103 map to indices 0 to 2 of ThirdLevel.Stations[0].
            string 时空切片名称 = comboBox_时间切片.Text;

            // 调用通用方法更新颜色，并指定要定位的机组

            Update_Huangjuewan_UnitStatusColor(label_3101, 0, 时空切片名称);
            Update_Huangjuewan_UnitStatusColor(label_3102, 1, 时空切片名称);
            Update_Huangjuewan_UnitStatusColor(label_3103, 2, 时空切片名称);
        }
        /// <summary>
        /// 黄桷湾1#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3101_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            // The unit is put into the grid before the History check, so a click on a read-only
            // slice still shows that unit's properties; that and the message are its only effects.
            Refresh_Huangjuewan_PropertyGridForUnit(0, time_slice);
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Third-level unit clicks end after recolouring this one label; neither the charts nor
            // the full diagram are refreshed.
            Toggle_Huangjuewan_UnitState(time_slice, 0);
            Update_Huangjuewan_UnitStatusColor(label_3101, 0, time_slice);
        }

        /// <summary>
        /// 黄桷湾2#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3102_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            // Index 1 is shown in the grid, and toggled only on a plan slice.
            Refresh_Huangjuewan_PropertyGridForUnit(1, time_slice);
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Toggle_Huangjuewan_UnitState(time_slice, 1);
            Update_Huangjuewan_UnitStatusColor(label_3102, 1, time_slice);
        }

        /// <summary>
        /// 黄桷湾3#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3103_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            // Index 2 is shown in the grid, and toggled only on a plan slice.
            Refresh_Huangjuewan_PropertyGridForUnit(2, time_slice);
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Toggle_Huangjuewan_UnitState(time_slice, 2);
            Update_Huangjuewan_UnitStatusColor(label_3103, 2, time_slice);
        }

        /// <summary>
        /// 点击标签时刷新属性页面（显示黄桷湾泵站属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3190_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);

            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(time_slice);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取黄桷湾
            var stationobj = relay?.Stations?[0];
            // A null at any step of the ThirdLevel chain ends in the else branch with the message.
            if (stationobj != null)
            {
                propertyGrid1.SelectedObject = stationobj;
            }
            else
            {
                propertyGrid1.SelectedObject = null;
                MessageBox.Show("未找到黄桷湾泵站数据", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }











        /// <summary>
        /// 切换泵站下指定机组状态
        /// </summary>
        /// <param name="时空切片名称"></param>
        /// <param name="机组索引"></param>
        private void Toggle_Lishuwan_UnitState(string 时空切片名称, int 机组索引)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取梨树湾
            var Lishuwan = relay?.Stations?[2];
            // Stations[2] under ThirdLevel is the Lishuwan station. The flag flip needs only
            // UnitList, so no cast is made.
            var unit = Lishuwan?.UnitList?[机组索引];
            if (unit != null)
                unit.IsRunning = !unit.IsRunning;
        }

        private void Refresh_Lishuwan_PropertyGridForUnit(int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取梨树湾
            var Lishuwan = relay?.Stations?[2];
            // A null unit leaves the grid as it was.
            var unit = Lishuwan?.UnitList?[机组索引];
            if (unit != null)
                propertyGrid1.SelectedObject = unit;

        }

        /// <summary>
        /// 更新机组状态颜色
        /// </summary>
        /// <param name="label"></param>
        /// <param name="机组索引"></param>
        /// <param name="时空切片名称"></param>
        private void Update_Lishuwan_UnitStatusColor(System.Windows.Forms.Label label, int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取梨树湾
            var Lishuwan = relay?.Stations?[2];
            var unit = Lishuwan?.UnitList?[机组索引];
            // As in the other uncast colour methods, null resolves to false and the label shows
            // StoppedColor.
            var isRunning = unit?.IsRunning == true;
            label.BackColor = isRunning ? RunningColor : StoppedColor;
            label.ForeColor = Color.White;
        }

        /// <summary>
        /// 刷新机组状态
        /// </summary>
        private void Refresh_Lishuwan_UnitStatus()
        {

            // label_3301 to label_3303 map to indices 0 to 2 of ThirdLevel.Stations[2].
            string 时空切片名称 = comboBox_时间切片.Text;

            // 调用通用方法更新颜色，并指定要定位的机组

            Update_Lishuwan_UnitStatusColor(label_3301, 0, 时空切片名称);
            Update_Lishuwan_UnitStatusColor(label_3302, 1, 时空切片名称);
            Update_Lishuwan_UnitStatusColor(label_3303, 2, 时空切片名称);
        }
        /// <summary>
        /// 梨树湾1#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3301_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            // The grid selection happens first, so it also works on History slices, where the
            // toggle below is refused.
            Refresh_Lishuwan_PropertyGridForUnit(0, time_slice);
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Toggle, then recolour this label only; no chart or diagram refresh follows.
            Toggle_Lishuwan_UnitState(time_slice, 0);
            Update_Lishuwan_UnitStatusColor(label_3301, 0, time_slice);
        }

        /// <summary>
        /// 梨树湾2#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3302_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            Refresh_Lishuwan_PropertyGridForUnit(1, time_slice);
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Toggle_Lishuwan_UnitState(time_slice, 1);
            Update_Lishuwan_UnitStatusColor(label_3302, 1, time_slice);
        }

        /// <summary>
        /// 梨树湾3#液体水泵单击事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3303_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);
            Refresh_Lishuwan_PropertyGridForUnit(2, time_slice);
            //判断切片是否支持写入
            if (time_slice.StartsWith("History"))
            {
                MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Toggle_Lishuwan_UnitState(time_slice, 2);
            Update_Lishuwan_UnitStatusColor(label_3303, 2, time_slice);
        }

        /// <summary>
        /// 点击标签时刷新属性页面（显示梨树湾泵站属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label_3390_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);

            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(time_slice);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取梨树湾
            var stationobj = relay?.Stations?[2];
            // Any null along the chain to Stations[2] falls through to the message.
            if (stationobj != null)
            {
                propertyGrid1.SelectedObject = stationobj;
            }
            else
            {
                propertyGrid1.SelectedObject = null;
                MessageBox.Show("未找到梨树湾泵站数据", "提示",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }









        //单击块事件统一刷新工艺流程图
        private void 工艺流程图更新()
        {
            // Runs the eight section refreshes in a fixed order. The station refreshes read the
            // slice name from comboBox_时间切片 rather than taking the clicked slice as a parameter,
            // so they follow whatever the combo shows at that moment.
            工艺流程高二级更新();
            工艺流程汉二级更新();
            工艺流程深井更新();
            工艺流程二级水池更新();
            工艺流程三级水池更新();
            工艺流程黄桷湾更新();
            工艺流程覃家岗更新();
            工艺流程梨树湾更新();

        }


        /// <summary>
        /// 高二级泵站工艺流程图更新
        /// </summary>
        private void 工艺流程高二级更新()
        {
            // Recolours all six Gaoerji labels; each of those calls also repaints the property
            // grid.
            Refresh_Gaoerji_UnitStatus();
            // Refreshes the pressure and flow text boxes after the unit colours.
            LoadPressureFlowTextBoxes();
        }
        /// <summary>
        /// 高二级泵站二级水池工艺流程图更新
        /// </summary>
        private void 工艺流程二级水池更新()
        {
            // The two water-level updates run before the display and arrow updates in this order.
            Update_Gaoerji_WaterLevel_h0();
            Update_Gaoerji_WaterLevel_h1();
            Update_Gaoerji_WaterLevel_h0Display();
            Update_Gaoerji_LiquidLevelArrows();
        }

        /// <summary>
        /// 汉二级泵站工艺流程图更新
        /// </summary>
        private void 工艺流程汉二级更新()
        {
            // Recolours label_2201 to label_2203 from the current slice.
            Refresh_Hanerji_UnitStatus();
        }

        /// <summary>
        /// 深井泵站工艺流程图更新
        /// </summary>
        private void 工艺流程深井更新()
        {
            // Refreshes the deep-well unit labels, then the river water level.
            Refresh_Shenjing_UnitStatus();
            Update_Shenjing_RiverWaterLevel();
        }


        /// <summary>
        /// 三级水池工艺流程图更新
        /// </summary>
        private void 工艺流程三级水池更新()
        {
            // Water level first, then its display, then the level arrows.
            Update_ThirdLevel_WaterLevel();
            Update_ThirdLevel_WaterLevelDisplay();
            Update_ThirdLevel_LiquidLevelArrows();
        }

        /// <summary>
        /// 黄桷湾泵站工艺流程图更新
        /// </summary>
        private void 工艺流程黄桷湾更新()
        {
            // Recolours label_3101 to label_3103.
            Refresh_Huangjuewan_UnitStatus();
        }

        /// <summary>
        /// 覃家岗泵站工艺流程图更新
        /// </summary>
        private void 工艺流程覃家岗更新()
        {
            // Refreshes the Qinjiagang unit labels, which sit under ThirdLevel.Stations[1].
            Refresh_Qinjiagang_UnitStatus();
        }

        /// <summary>
        /// 梨树湾泵站工艺流程图更新
        /// </summary>
        private void 工艺流程梨树湾更新()
        {
            // Recolours label_3301 to label_3303.
            Refresh_Lishuwan_UnitStatus();
        }






        /// <summary>
        /// 点击标签时刷新属性页面（显示一级水池属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label10_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);

            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(time_slice);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取一级水池
            var firstlevel = chain?.FirstLevel;
            // Assigned without a null check, so a missing chain or level clears the grid with no
            // message, unlike the station labels.
            propertyGrid1.SelectedObject = firstlevel;
        }

        /// <summary>
        /// 点击标签时刷新属性页面（显示二级水池属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label20_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);

            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(time_slice);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取二级水池
            var secondLevel = chain?.SecondLevel;
            // SecondLevel is the same object whose Stations list holds the Gaoerji station at 0
            // and the Hanerji station at 1, so its own properties are shown here.
            propertyGrid1.SelectedObject = secondLevel;
        }

        /// <summary>
        /// 点击标签时刷新属性页面（显示三级水池属性）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void label30_Click(object sender, EventArgs e)
        {
            //获取时空切片名称
            string time_slice = (comboBox_时间切片.Text);

            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(time_slice);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取三级水池
            var thirdLevel = chain?.ThirdLevel;
            // The third level object is shown, which is the same object that holds the 黄桷湾, lanmelio
            // and 梨树湾 station list.
            propertyGrid1.SelectedObject = thirdLevel;
        }








        /// <summary>
        /// 切换泵站下指定机组状态
        /// </summary>
        /// <param name="时空切片名称"></param>
        /// <param name="机组索引"></param>
        private void Toggle_Qinjiagang_UnitState(string 时空切片名称, int 机组索引)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取覃家岗
            var QinJiaGang = relay?.Stations?[1] as StationLevel_3_QinJiaGang;
            // The cast to StationLevel_3_QinJiaGang gives access to RefreshComboFromUnitList. If
            // the cast yields null, QinJiaGang?. makes unit null and the next line returns before
            // anything changes.
            var unit = QinJiaGang?.UnitList?[机组索引];
            if (unit == null) return;


            // Same flip as the Gaoerji toggle, and again it is reversed by a second call on the
            // same unit.
            unit.IsRunning = !unit.IsRunning;

            // Rebuilds the combo after the flip so it reflects the new unit flags; the debug line
            // prints the result.
            QinJiaGang.RefreshComboFromUnitList();

            // 可选调试
            System.Diagnostics.Debug.WriteLine($"Combo 更新为: {QinJiaGang.Combo}");

        }

        private void Refresh_Qinjiagang_PropertyGridForUnit(int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取覃家岗
            var QinJiaGang = relay?.Stations?[1];
            // Stations[1] is used uncast because only UnitList is needed; a null unit leaves the
            // grid unchanged.
            var unit = QinJiaGang?.UnitList?[机组索引];
            if (unit != null)
                propertyGrid1.SelectedObject = unit;

        }

        /// <summary>
        /// 更新机组状态颜色
        /// </summary>
        /// <param name="label"></param>
        /// <param name="机组索引"></param>
        /// <param name="时空切片名称"></param>
        private void Update_Qinjiagang_UnitStatusColor(System.Windows.Forms.Label label, int 机组索引, string 时空切片名称)
        {
            //加载宇宙时空切片
            var snapshot = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
            //获取集团
            var group = snapshot?.Group;
            //获取第一个公司
            var company = group?.CompanyList?[0];
            //获取公司的第一个水厂
            var factory = company?.WaterFactoryList?[0];
            //获取水厂的第一个泵站链
            var chain = factory?.PumpStationChain?[0];
            //获取泵站链的三级泵站
            var relay = chain?.ThirdLevel;
            //获取覃家岗
            var QinJiaGang = relay?.Stations?[1];
            var unit = QinJiaGang?.UnitList?[机组索引];
            // Null resolves to false, so a missing unit paints StoppedColor.
            var isRunning = unit?.IsRunning == true;
            label.BackColor = isRunning ? RunningColor : StoppedColor;
            label.ForeColor = Color.White;
        }





    }
}

/*
 * Shows and tests a prediction step for the first Station_Gaoerji in the shared static DataCube.
 * On load, and again whenever the picker time changes, FullDataInitialize rebuilds DataCube for
 * that time. The History[0] and History[1] views are then redrawn into textBox3 and textBox4, and
 * PredictData runs. PredictData sets the chosen combo on Plan_A[0]'s station, calls its
 * UpdateStationData and prints Plan_A[1]'s station into textBox2, reporting missing data or errors
 * in textBox1.
 */
namespace MelleTra.Forms {
    public partial class Form109 : TimerForm {
        public Form109() {
            InitializeComponent();
        }

        /// <summary>
        /// The data cube must be built before the text boxes read History and before PredictData
        /// reads Plan_A.
        /// </summary>
        private void Form109_Load(object sender, EventArgs e) {
            // 初始化所有控件
            InitializeControls();

            // 绑定事件
            BindEvents();

            // 初始化数据
            Initialization.DataCube_Initializer.FullDataInitialize(dateTimePicker1.Value);

            // 刷新所有文本框
            RefreshAllTextBoxes();

            // 初始预测
            PredictData();
        }

        /// <summary>
        /// SelectedIndex 3 is set before BindEvents attaches PredictData, so this first selection
        /// does not run a prediction before the data exists.
        /// </summary>
        private void InitializeControls() {
            // 添加所有工况选项
            comboBox1.Items.AddRange(new[]
            {
                "1大",    // 0
    "1大1小", // 1
    "2大",    // 2
    "2大1小", // 3
    "3大",    // 4
    "3大1小", // 5
    "4大",    // 6
    "4大1小"  // 7
            });

            // 设置默认选择为"2大1小"（索引3）
            comboBox1.SelectedIndex = 3;
        }

        private void BindEvents() {
            // A new time rebuilds the whole cube, so the history views and the prediction are
            // recomputed in the same order as on load.
            dateTimePicker1.ValueChanged += (s, e) => {
                Initialization.DataCube_Initializer.FullDataInitialize(dateTimePicker1.Value);
                RefreshAllTextBoxes();
                PredictData();
            };

            // Only the prediction depends on the combo, so a new selection skips the history
            // refresh.
            comboBox1.SelectedIndexChanged += (s, e) => PredictData();
        }

        private void RefreshAllTextBoxes() {
            RefreshTextBox3();
            RefreshTextBox4();
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, whose reason goes to textBox1. The
        /// combo text must be a key of v_高二级_泵特性, so an empty or unlisted combo stops here.
        /// </summary>
        private bool IsDataReady(string 用户选择的工况) {
            // 检查泵特性数据
            if(!Models.DataCube.Views.v_高二级_泵特性.ContainsKey(用户选择的工况)) {
                textBox1.Text = $"未找到工况 {用户选择的工况} 的泵特性数据";
                return false;
            }

            // 检查管网阻力数据
            if(Models.DataCube.Views.v_高二级_管网阻力.Count == 0) {
                textBox1.Text = "管网阻力数据为空";
                return false;
            }

            // 检查History[0]数据
            if(Models.DataCube.History?[0] == null) {
                textBox1.Text = "History[0] 数据不可用";
                return false;
            }

            // 检查Plan[0]数据
            if(Models.DataCube.Future.Plan_A?[0] == null) {
                textBox1.Text = "Plan[0] 数据不可用";
                return false;
            }

            return true;
        }

        private void PredictData() {
            try {
                if(!IsDataReady(comboBox1.Text)) {
                    return;
                }

                // 读取 Plan[0] 中的高二级泵站
                var planGaoerji = Models.DataCube.Future.Plan_A[0]
                    ?.Group?.CompanyList?[0]
                    ?.WaterFactoryList?[0]
                    ?.PumpStationChain?[0]
                    ?.SecondLevel?.Stations?[0] as Models.Station_Gaoerji;

                // The cast gives null when the station is missing or of another type, which leads
                // to the message below.
                if(planGaoerji != null) {
                    // 设置工况
                    planGaoerji.Combo = comboBox1.Text;

                    // 调用 UpdateStationData 方法
                    planGaoerji.UpdateStationData();

                    // 更新显示
                    RefreshTextBox3();
                    // textBox3 is redrawn from History[0] first; then Plan_A[1]'s first station is
                    // printed, with blanks wherever a link in the chain is null.
                    var predicted = Models.DataCube.Future.Plan_A[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                    textBox2.Text = $"Plan[1] 预测：\r\n工况：{predicted?.Combo}\r\n出水压力：{predicted?.OutletPressure:F3} MPa\r\n出水流量：{predicted?.OutletFlowRate:F0} m³/h";
                }
                else {
                    textBox1.Text = "无法获取Plan[0]中的高二级泵站实例";
                }
            }
            catch(Exception ex) {
                // Exceptions from the chain, UpdateStationData or RefreshTextBox3 become a message
                // in textBox1.
                textBox1.Text = "预测失败: " + ex.Message;
            }
        }

        private void RefreshTextBox3() {
            var data = Models.DataCube.History[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] as Models.Station_Gaoerji;
            var 出口压力 = data?.OutletPressure ?? 0;
            var 出口流量 = data?.OutletFlowRate ?? 0;
            // A missing end pressure falls back to 0.01 MPa, while missing outlet values fall back
            // to 0.
            var 末端压力 = Models.DataCube.History[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevelEndPressure ?? 0.01;
            // S0 is pressure drop over flow squared. For example, outlet 0.45, end 0.25 and flow
            // 2000 give 0.2 / 4,000,000 = 0.00000005. With no drop or no flow the result is 0, and
            // the text shows it beside data.S0 for comparison.
            var S0手动计算 = (出口压力 > 末端压力 && 出口流量 > 0) ? (出口压力 - 末端压力) / (出口流量 * 出口流量) : 0;

            // 诊断信息
            textBox3.Text = $"=== S0 调试信息 ===\r\n" +
                            $"出口压力: {出口压力:F4} MPa\r\n" +
                            $"末端压力: {末端压力:F4} MPa\r\n" +
                            $"出口流量: {出口流量:F0} m³/h\r\n" +
                            $"压差: {出口压力 - 末端压力:F4} MPa\r\n" +
                            $"\r\n--- S0 值 ---\r\n" +
                            $"程序计算的 S0: {data?.S0:F10}\r\n" +
                            $"手动计算的 S0: {S0手动计算:F10}\r\n" +
                            $"\r--- 判断 ---\r\n" +
                            $"{(出口压力 > 末端压力 && 出口流量 > 0 ? "✅ 计算条件满足" : "❌ 计算条件不满足")}";
        }

        private void RefreshTextBox4() {
            try {
                // 显示 History[1] 的数据
                if(Models.DataCube.History[1] == null) {
                    textBox4.Text = "History[1] 数据不可用";
                    return;
                }

                textBox4.Text = $"History[1] 数据：textBox4\r\n" +
                                $"时间：{Models.DataCube.History[1]?.SetTime:yyyy-MM-dd HH:mm}\r\n" +
                                $"工况：{Models.DataCube.History[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.Combo}\r\n" +
                                $"出水压力：{Models.DataCube.History[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.OutletPressure:F2} MPa\r\n" +
                                 $"出水流量：{Models.DataCube.History[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.OutletFlowRate:F0} m³/h\r\n" +
                                $"黄站进水压力：{Models.DataCube.History[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0]?.InletPressure:F2} MPa\r\n" +
                                $"覃站进水压力：{Models.DataCube.History[1]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1]?.InletPressure:F2} MPa";
            }
            catch(Exception ex) {
                textBox4.Text = "显示History[1]数据失败: " + ex.Message;
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {

        }

        private void button1_Click(object sender, EventArgs e) {

        }
    }
}

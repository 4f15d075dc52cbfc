/*
 * Shows and edits the second-level pump station of the first company, water factory and pump chain
 * inside one time slice of the data cube, chosen by date and by the slice name in comboBox2. On
 * load and on every date change the cube is reloaded, and then the text box and the six unit
 * labels are redrawn from the selected slice. Clicking a unit label flips that unit's IsRunning,
 * and picking a mode writes the station's Combo, but only in Plan slices. Every read and write
 * resolves the slice again from comboBox2.Text and walks the same null-conditional path, so
 * missing data shows defaults instead of throwing.
 */
using MelleTra.Initialization;
using static MelleTra.Initialization.DataCube_Initializer;

namespace MelleTra.Forms
{

    /// <summary>
    /// Controls are built in InitializeComponent, but the handlers that read or change data are
    /// attached only in BindEvents during Load.
    /// </summary>
    public class Form111 : TimerForm
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only the controls exist after construction; the cube is not loaded and no data handler
        /// is attached until Load runs.
        /// </summary>
        public Form111()
        {
            InitializeComponent();
        }
        private void Form111_Load(object sender, EventArgs e)
        {
            // Setting comboBox2.SelectedIndex here, before any handler is bound, means it triggers
            // no refresh before FullDataInitialize has loaded the cube.
            InitializeControls();
            BindEvents();
            // The data cube must be loaded for the picked date before the first refresh, because
            // GetSlice reads from it.
            Initialization.DataCube_Initializer.FullDataInitialize(dateTimePicker1.Value);
            // 初始化第一次刷新
            RefreshAllTextBoxes();
        }
        /// <summary>
        /// The comboBox1 item strings are stored as Combo values, so changing them changes the data
        /// that is written.
        /// </summary>
        private void InitializeControls()
        {
            // 初始化comboBox1
            comboBox1.Items.AddRange(new string[] { "0", "1大", "1大1小", "2大", "2大1小", "3大", "3大1小", "4大", "4大1小" });
            // Set before BindEvents attaches the mode handler, so this default does not overwrite
            // the slice's stored Combo at load.
            comboBox1.SelectedIndex = 2;

            // 初始化comboBox2时空切片
            comboBox2.Items.AddRange(new string[]
            {
                "Plan[0]",
                "Plan[1]",
                "History[0]",
                "History[1]",
                "History[-1]"
            });
            // The screen opens on History[0], which is read-only, so the user must pick a Plan
            // slice before mode or pump changes take effect.
            comboBox2.SelectedIndex = 2;
        }
        /// <summary>
        /// Each handler reads comboBox2.Text when it fires, so it always acts on the slice selected
        /// at that moment.
        /// </summary>
        private void BindEvents()
        {
            // Changing the date reloads the cube before the refresh, so the text and labels always
            // show the new date's data.
            dateTimePicker1.ValueChanged += (s, e) =>
            {
                // With ShowUpDown on, each step of a field such as the minute raises ValueChanged,
                // and each step reloads the whole cube.
                DataCube_Initializer.FullDataInitialize(dateTimePicker1.Value);
                RefreshAllTextBoxes();
            };
            // comboBox2 切片切换 = 刷新textBox1 和 全部机组状态
            comboBox2.SelectedIndexChanged += (s, e) => RefreshAllTextBoxes();
            // comboBox1 工况切换 = 刷新textBox1
            comboBox1.SelectedIndexChanged += (s, e) =>
            {
                // 更新当前切片的模式
                string slice = comboBox2.Text;
                // In history slices the chosen mode is not stored, but the text still refreshes,
                // so the textbox keeps the slice's own Combo rather than the dropdown value.
                if (!slice.StartsWith("History")) // 历史只读
                {
                    // Only the first company, factory, chain and station is used; if any link is
                    // null the mode is left unchanged.
                    if (GetSlice(slice)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] != null)
                    {
                        // Stores the item text itself: picking "2大1小" writes that string, and
                        // RefreshTextBox1 then prints it after 高二级运行工况.
                        GetSlice(slice).Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].Combo = comboBox1.Text;
                    }
                }
                // Both refreshes run even in History slices, where nothing was written.
                RefreshTextBox1();
                RefreshUnitLabels();
            };
            // 标签点击事件
            label1.Click += 机组1标签_Click; label2.Click += 机组2标签_Click; label3.Click += 机组3标签_Click;
            // Handler names follow the unit number printed on the label, not the label field's
            // number, so label6 with "5#" gets the unit-5 handler.
            label4.Click += 机组4标签_Click; label5.Click += 机组6标签_Click; label6.Click += 机组5标签_Click;
        }
        // 全量刷新文本框和机组标签
        private void RefreshAllTextBoxes()
        {
            // Neither refresh writes data, so their order here does not change what is shown.
            RefreshTextBox1();
            RefreshUnitLabels();
        }
        // 统一获取当前切片
        private MelleTra.Models.BaseTimeSlice GetSlice(string 时空切片)
        {
            // The keys must match the comboBox2 items exactly; any other text gives null, which
            // RefreshTextBox1 shows as "数据不可用".
            return 时空切片 switch
            {
                "Plan[0]" => MelleTra.Models.DataCube.Future.Plan_A[0],
                "Plan[1]" => MelleTra.Models.DataCube.Future.Plan_A[1],
                "History[0]" => MelleTra.Models.DataCube.History[0],
                "History[1]" => MelleTra.Models.DataCube.History[1],
                "History[-1]" => MelleTra.Models.DataCube.History[-1],
                _ => null
            };
        }
        // 标签点击切换机组状态
        private void 机组1标签_Click(object sender, EventArgs e) => Toggle_Gaoerji_UnitState(comboBox2.Text, 0);
        /// <summary>
        /// Each handler passes the slice name rather than a slice object, so Toggle resolves the
        /// slice at click time.
        /// </summary>
        private void 机组2标签_Click(object sender, EventArgs e) => Toggle_Gaoerji_UnitState(comboBox2.Text, 1);
        private void 机组3标签_Click(object sender, EventArgs e) => Toggle_Gaoerji_UnitState(comboBox2.Text, 2);
        private void 机组4标签_Click(object sender, EventArgs e) => Toggle_Gaoerji_UnitState(comboBox2.Text, 3);
        private void 机组5标签_Click(object sender, EventArgs e) => Toggle_Gaoerji_UnitState(comboBox2.Text, 4);
        private void 机组6标签_Click(object sender, EventArgs e) => Toggle_Gaoerji_UnitState(comboBox2.Text, 5);
        /// <summary>
        /// 机组索引 is 0 to 5, fixed by the six label click handlers; label5 reads "6#" and label6 "5#".
        /// </summary>
        private void Toggle_Gaoerji_UnitState(string 时空切片, int 机组索引)
        {
            // Any slice name starting with "History" is treated as read-only, whatever follows the
            // prefix.
            if (时空切片.StartsWith("History"))
            {
                // The early return skips both refreshes, so the labels keep their colors.
                MessageBox.Show("历史数据只读，不能修改机组状态", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // 修改状态
            if (GetSlice(时空切片)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[机组索引] != null)
            {
                // The state is read and then written back negated through a second lookup of the
                // same path: a running unit (true) becomes false, and its label turns red on the
                // refresh below.
                var oldState = GetSlice(时空切片)
                    .Group.CompanyList[0]
                    .WaterFactoryList[0]
                    .PumpStationChain[0]
                    .SecondLevel.Stations[0]
                    .UnitList[机组索引].IsRunning;

                GetSlice(时空切片)
                    .Group.CompanyList[0]
                    .WaterFactoryList[0]
                    .PumpStationChain[0]
                    .SecondLevel.Stations[0]
                    .UnitList[机组索引].IsRunning = !oldState;
            }
            // 刷新UI
            RefreshUnitLabels();
            // The text is refreshed after the labels so the running count shown follows the
            // toggled state.
            RefreshTextBox1();
        }
        // 机组状态 → 标签颜色
        private void RefreshUnitLabels()
        {
            // Each label repeats the full lookup from the slice name, with the unit index picked
            // to match the label text.
            string 时空切片 = comboBox2.Text;
            // A null anywhere along the path counts as not running, so missing data shows red just
            // like a stopped pump.
            label1.BackColor = GetSlice(时空切片)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[0]?.IsRunning == true ? Color.Green : Color.Red;
            // White text is set on every refresh so it stays readable on both the green and the
            // red background.
            label1.ForeColor = Color.White;

            label2.BackColor = GetSlice(时空切片)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[1]?.IsRunning == true ? Color.Green : Color.Red;
            label2.ForeColor = Color.White;

            label3.BackColor = GetSlice(时空切片)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[2]?.IsRunning == true ? Color.Green : Color.Red;
            label3.ForeColor = Color.White;

            label4.BackColor = GetSlice(时空切片)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[3]?.IsRunning == true ? Color.Green : Color.Red;
            label4.ForeColor = Color.White;

            // label5 reads UnitList[5] and label6 reads UnitList[4], the same indices their click
            // handlers toggle.
            label5.BackColor = GetSlice(时空切片)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[5]?.IsRunning == true ? Color.Green : Color.Red;
            label5.ForeColor = Color.White;

            label6.BackColor = GetSlice(时空切片)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[4]?.IsRunning == true ? Color.Green : Color.Red;
            label6.ForeColor = Color.White;
        }
        // 刷新内容
        private void RefreshTextBox1()
        {
            string 时空切片 = comboBox2.Text;
            // The slice is resolved once here, but the inner links can still be null, which is why
            // the ?. chain continues after the null check.
            var slice = GetSlice(时空切片);
            // This is null only when the slice name is not one of the switch keys.
            if (slice == null)
                textBox1.Text = $"当前切片：{时空切片}\r\n数据不可用";
            else
                textBox1.Text =
                              $"当前切片：{时空切片}\r\n" +
                              $"高二级机组总数：{slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitTotalCount ?? 0} 台\r\n" +
                              $"高二级运行台数：{slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.RunningUnits ?? 0} 台\r\n" +
                              $"高二级运行工况：{slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.Combo ?? "0"}";
        }
        private void label6_Click(object sender, EventArgs e)
        {
        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged_1(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned components.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call runs whether or not components exists, so the form's own controls are
            // still released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The six unit labels sit at y 317 with left edges 115 px apart (61, 176, 291, 406, 521,
        /// 636), so label6 ("5#") at 521 sits left of label5 ("6#") at 636, and the screen shows 1#
        /// to 6# in order. SuspendLayout with ResumeLayout(false) and then PerformLayout lets
        /// layout run once, after every control is added.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            comboBox1 = new System.Windows.Forms.ComboBox();
            comboBox2 = new System.Windows.Forms.ComboBox();
            textBox1 = new System.Windows.Forms.TextBox();
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            SuspendLayout();
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            label1.Location = new System.Drawing.Point(61, 317);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(93, 94);
            label1.TabIndex = 0;
            label1.Text = "1#";
            // 
            // label2
            // 
            label2.BackColor = System.Drawing.SystemColors.AppWorkspace;
            label2.Location = new System.Drawing.Point(176, 317);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(93, 94);
            label2.TabIndex = 1;
            label2.Text = "2#";
            // 
            // label4
            // 
            label4.BackColor = System.Drawing.SystemColors.AppWorkspace;
            label4.Location = new System.Drawing.Point(406, 317);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(93, 94);
            label4.TabIndex = 3;
            label4.Text = "4#";
            // 
            // label3
            // 
            label3.BackColor = System.Drawing.SystemColors.AppWorkspace;
            label3.Location = new System.Drawing.Point(291, 317);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(93, 94);
            label3.TabIndex = 2;
            label3.Text = "3#";
            label3.Click += label4_Click;
            // 
            // label5
            // 
            label5.BackColor = System.Drawing.SystemColors.AppWorkspace;
            label5.Location = new System.Drawing.Point(636, 317);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(93, 94);
            label5.TabIndex = 5;
            label5.Text = "6#";
            // 
            // label6
            // 
            label6.BackColor = System.Drawing.SystemColors.AppWorkspace;
            label6.Location = new System.Drawing.Point(521, 317);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(93, 94);
            label6.TabIndex = 4;
            label6.Text = "5#";
            label6.Click += label6_Click;
            // 
            // comboBox1
            // 
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new System.Drawing.Point(285, 90);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(161, 25);
            comboBox1.TabIndex = 6;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged_1;
            // 
            // comboBox2
            // 
            comboBox2.FormattingEnabled = true;
            comboBox2.Location = new System.Drawing.Point(471, 90);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new System.Drawing.Size(161, 25);
            comboBox2.TabIndex = 7;
            // 
            // textBox1
            // 
            textBox1.Location = new System.Drawing.Point(61, 145);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(668, 145);
            textBox1.TabIndex = 8;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm";
            dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dateTimePicker1.Location = new System.Drawing.Point(64, 90);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.ShowUpDown = true;
            dateTimePicker1.Size = new System.Drawing.Size(200, 23);
            dateTimePicker1.TabIndex = 9;
            // 
            // Form111
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(818, 553);
            Controls.Add(dateTimePicker1);
            Controls.Add(textBox1);
            Controls.Add(comboBox2);
            Controls.Add(comboBox1);
            Controls.Add(label5);
            Controls.Add(label6);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Name = "Form111";
            Text = "Form111";
            Load += Form111_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

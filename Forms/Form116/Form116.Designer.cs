using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MelleTra.tools;



namespace MelleTra.Forms.Form116
{
    public partial class Form116 :Form
    {
        /// <summary>
        /// Layout stays suspended until every control exists; hour spinner spans -1000 to 1000,
        /// minute spinner 0 to 5 by 1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form116));
            TreeNode treeNode1 = new TreeNode("城市供水链");
            TreeNode treeNode2 = new TreeNode("管网监测");
            TreeNode treeNode3 = new TreeNode("一级供水1#机组");
            TreeNode treeNode4 = new TreeNode("一级供水2#机组");
            TreeNode treeNode5 = new TreeNode("一级供水3#机组");
            TreeNode treeNode6 = new TreeNode("一级供水4#机组");
            TreeNode treeNode7 = new TreeNode("一级供水PLC01");
            TreeNode treeNode8 = new TreeNode("一级供水PLC02");
            TreeNode treeNode9 = new TreeNode("一级供水自动模型");
            TreeNode treeNode10 = new TreeNode("一级供水泵站", new TreeNode[] { treeNode3, treeNode4, treeNode5, treeNode6, treeNode7, treeNode8, treeNode9 });
            TreeNode treeNode11 = new TreeNode("一级加压站", new TreeNode[] { treeNode10 });
            TreeNode treeNode12 = new TreeNode("二级供水1#机组");
            TreeNode treeNode13 = new TreeNode("二级供水2#机组");
            TreeNode treeNode14 = new TreeNode("二级供水3#机组");
            TreeNode treeNode15 = new TreeNode("二级供水4#机组");
            TreeNode treeNode16 = new TreeNode("二级供水5#机组");
            TreeNode treeNode17 = new TreeNode("二级供水6#机组");
            TreeNode treeNode18 = new TreeNode("二级供水泵站", new TreeNode[] { treeNode12, treeNode13, treeNode14, treeNode15, treeNode16, treeNode17 });
            TreeNode treeNode19 = new TreeNode("二级供水B1#机组");
            TreeNode treeNode20 = new TreeNode("二级供水B2#机组");
            TreeNode treeNode21 = new TreeNode("二级供水B3#机组");
            TreeNode treeNode22 = new TreeNode("二级供水B泵站", new TreeNode[] { treeNode19, treeNode20, treeNode21 });
            TreeNode treeNode23 = new TreeNode("二级加压站", new TreeNode[] { treeNode18, treeNode22 });
            TreeNode treeNode24 = new TreeNode("三级供水A1#机组");
            TreeNode treeNode25 = new TreeNode("三级供水A2#机组");
            TreeNode treeNode26 = new TreeNode("三级供水A3#机组");
            TreeNode treeNode27 = new TreeNode("三级供水A泵站", new TreeNode[] { treeNode24, treeNode25, treeNode26 });
            TreeNode treeNode28 = new TreeNode("三级供水B1#机组");
            TreeNode treeNode29 = new TreeNode("三级供水B2#机组");
            TreeNode treeNode30 = new TreeNode("三级供水B3#机组");
            TreeNode treeNode31 = new TreeNode("三级供水B泵站", new TreeNode[] { treeNode28, treeNode29, treeNode30 });
            TreeNode treeNode32 = new TreeNode("三级供水C1#机组");
            TreeNode treeNode33 = new TreeNode("三级供水C2#机组");
            TreeNode treeNode34 = new TreeNode("三级供水C3#机组");
            TreeNode treeNode35 = new TreeNode("三级供水C泵站", new TreeNode[] { treeNode32, treeNode33, treeNode34 });
            TreeNode treeNode36 = new TreeNode("三级加压站", new TreeNode[] { treeNode27, treeNode31, treeNode35 });
            TreeNode treeNode37 = new TreeNode("二级供水清水池");
            TreeNode treeNode38 = new TreeNode("二级供水1#清水池");
            TreeNode treeNode39 = new TreeNode("二级供水2#清水池");
            TreeNode treeNode40 = new TreeNode("三级供水B清水池");
            TreeNode treeNode41 = new TreeNode("三级供水C清水池");
            TreeNode treeNode42 = new TreeNode("三级供水C1#清水池");
            TreeNode treeNode43 = new TreeNode("三级供水C2#清水池");
            TreeNode treeNode44 = new TreeNode("三级虚拟清水池");
            TreeNode treeNode45 = new TreeNode("清水池集合", new TreeNode[] { treeNode37, treeNode38, treeNode39, treeNode40, treeNode41, treeNode42, treeNode43, treeNode44 });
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
            Series series11 = new Series();
            comboBox_换车 = new ComboBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel2 = new Panel();
            tabControl4 = new TabControl();
            tabPage8 = new TabPage();
            panel2_Content = new Panel();
            customProgressBar1 = new tools.CustomProgressBar();
            label_3390 = new Label();
            label26 = new Label();
            label_3303 = new Label();
            label_3302 = new Label();
            label_3301 = new Label();
            label_3290 = new Label();
            label21 = new Label();
            label_3203 = new Label();
            label_3202 = new Label();
            label_3201 = new Label();
            label_3190 = new Label();
            label15 = new Label();
            label_3103 = new Label();
            label_3102 = new Label();
            label_3101 = new Label();
            textBox_3001 = new TextBox();
            label3010 = new Label();
            label3009 = new Label();
            textBox2 = new TextBox();
            customProgressBar2 = new tools.CustomProgressBar();
            label2017 = new Label();
            label12 = new Label();
            label_2203 = new Label();
            label_2202 = new Label();
            label_2201 = new Label();
            label2007 = new Label();
            label1008 = new Label();
            label8 = new Label();
            label7 = new Label();
            textBox_2001 = new TextBox();
            label1007 = new Label();
            label_1104 = new Label();
            label11 = new Label();
            label10 = new Label();
            label_1103 = new Label();
            label_1102 = new Label();
            label_1101 = new Label();
            label5 = new Label();
            label2010 = new Label();
            label2009 = new Label();
            label6 = new Label();
            label20 = new Label();
            textBox_2002 = new TextBox();
            label_2106 = new Label();
            label_2105 = new Label();
            label_2104 = new Label();
            label_2103 = new Label();
            label_2102 = new Label();
            label_2101 = new Label();
            customProgressBar_H0 = new tools.CustomProgressBar();
            label30 = new Label();
            tabPage9 = new TabPage();
            panel7 = new Panel();
            label22 = new Label();
            textBox1 = new TextBox();
            button4 = new Button();
            button2 = new Button();
            button3 = new Button();
            panel3 = new Panel();
            label9 = new Label();
            panel4 = new Panel();
            statusStrip_Msg = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            panel5 = new Panel();
            panel1 = new Panel();
            panel6 = new Panel();
            tabControl6 = new TabControl();
            tabPage11 = new TabPage();
            tableLayoutPanel5 = new TableLayoutPanel();
            tabControl2 = new TabControl();
            tabPage4 = new TabPage();
            treeView1 = new TreeView();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            propertyGrid1 = new PropertyGrid();
            tabPage2 = new TabPage();
            textBoxB1 = new TextBox();
            textBoxB0 = new TextBox();
            textBoxP1 = new TextBox();
            textBoxP0 = new TextBox();
            textBoxH1 = new TextBox();
            textBoxH0 = new TextBox();
            tabPage3 = new TabPage();
            textBox3 = new TextBox();
            tabPage5 = new TabPage();
            tabControl3 = new TabControl();
            tabPage6 = new TabPage();
            tableLayoutPanel3 = new TableLayoutPanel();
            chart2 = new Chart();
            chart1 = new Chart();
            tabPage7 = new TabPage();
            button1 = new Button();
            tabControl7 = new TabControl();
            tabPage13 = new TabPage();
            groupBox1 = new GroupBox();
            label19 = new Label();
            label18 = new Label();
            label17 = new Label();
            label16 = new Label();
            label14 = new Label();
            label13 = new Label();
            checkBok_MA均线 = new CheckBox();
            button_模拟计划 = new Button();
            label4 = new Label();
            label3 = new Label();
            label2 = new Label();
            comboBox_属性2 = new ComboBox();
            comboBox_设备 = new ComboBox();
            comboBox_属性1 = new ComboBox();
            checkBox_当前值 = new CheckBox();
            dateTimePicker_基准时间 = new DateTimePicker();
            comboBox_时间切片 = new ComboBox();
            checkBox_昨日值 = new CheckBox();
            checkBox_未来计划 = new CheckBox();
            checkBox_去年同期值 = new CheckBox();
            checkBox_去年同期均线 = new CheckBox();
            button_查询 = new Button();
            tabPage12 = new TabPage();
            tableLayoutPanel2 = new TableLayoutPanel();
            dataGridView1 = new DataGridView();
            Time = new DataGridViewTextBoxColumn();
            Column1 = new DataGridViewTextBoxColumn();
            值 = new DataGridViewTextBoxColumn();
            tabPage10 = new TabPage();
            panel8 = new Panel();
            treeView10min = new TreeView();
            propertyGrid10min = new PropertyGrid();
            textBox4 = new TextBox();
            button5 = new Button();
            dateTimePicker10min = new DateTimePicker();
            textBox_SliceName = new TextBox();
            textBox_Hour = new NumericUpDown();
            textBox_Minute = new NumericUpDown();
            label1 = new Label();
            tableLayoutPanel1.SuspendLayout();
            panel2.SuspendLayout();
            tabControl4.SuspendLayout();
            tabPage8.SuspendLayout();
            panel2_Content.SuspendLayout();
            tabPage9.SuspendLayout();
            panel7.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            statusStrip_Msg.SuspendLayout();
            panel1.SuspendLayout();
            tabControl6.SuspendLayout();
            tabPage11.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            tabControl2.SuspendLayout();
            tabPage4.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage3.SuspendLayout();
            tabControl3.SuspendLayout();
            tabPage6.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)chart2).BeginInit();
            ((ISupportInitialize)chart1).BeginInit();
            tabPage7.SuspendLayout();
            tabControl7.SuspendLayout();
            tabPage13.SuspendLayout();
            groupBox1.SuspendLayout();
            tabPage12.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)dataGridView1).BeginInit();
            tabPage10.SuspendLayout();
            panel8.SuspendLayout();
            SuspendLayout();
            // 
            // comboBox_换车
            // 
            comboBox_换车.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_换车.FormattingEnabled = true;
            comboBox_换车.Location = new Point(330, 43);
            comboBox_换车.Name = "comboBox_换车";
            comboBox_换车.Size = new Size(108, 25);
            comboBox_换车.TabIndex = 21;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = SystemColors.Control;
            tableLayoutPanel1.ColumnCount = 6;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 2.042557F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 11.942676F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 32.64331F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40.870487F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.403397F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 2.036868F));
            tableLayoutPanel1.Controls.Add(panel2, 1, 5);
            tableLayoutPanel1.Controls.Add(panel3, 0, 0);
            tableLayoutPanel1.Controls.Add(panel4, 0, 6);
            tableLayoutPanel1.Controls.Add(panel5, 0, 3);
            tableLayoutPanel1.Controls.Add(panel1, 0, 2);
            tableLayoutPanel1.Controls.Add(panel6, 5, 3);
            tableLayoutPanel1.Controls.Add(tabControl6, 1, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 8;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 2.1076765F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.979373F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0.0101891225F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 42.120567F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 16.750082F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 25.94637F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 2.0300953F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 1.0556493F));
            tableLayoutPanel1.Size = new Size(1884, 961);
            tableLayoutPanel1.TabIndex = 23;
            tableLayoutPanel1.Paint += tableLayoutPanel1_Paint;
            // 
            // panel2
            // 
            panel2.BackColor = Color.Transparent;
            tableLayoutPanel1.SetColumnSpan(panel2, 4);
            panel2.Controls.Add(tabControl4);
            panel2.Dock = DockStyle.Fill;
            panel2.ForeColor = SystemColors.Control;
            panel2.Location = new Point(41, 682);
            panel2.Name = "panel2";
            panel2.Size = new Size(1800, 243);
            panel2.TabIndex = 28;
            panel2.Paint += panel2_Paint;
            // 
            // tabControl4
            // 
            tabControl4.Controls.Add(tabPage8);
            tabControl4.Controls.Add(tabPage9);
            tabControl4.Dock = DockStyle.Fill;
            tabControl4.Location = new Point(0, 0);
            tabControl4.Name = "tabControl4";
            tabControl4.SelectedIndex = 0;
            tabControl4.Size = new Size(1800, 243);
            tabControl4.TabIndex = 0;
            // 
            // tabPage8
            // 
            tabPage8.Controls.Add(panel2_Content);
            tabPage8.Location = new Point(4, 26);
            tabPage8.Name = "tabPage8";
            tabPage8.Padding = new Padding(3);
            tabPage8.Size = new Size(1792, 213);
            tabPage8.TabIndex = 0;
            tabPage8.Text = "工艺流程图";
            tabPage8.UseVisualStyleBackColor = true;
            // 
            // panel2_Content
            // 
            panel2_Content.BackColor = SystemColors.Control;
            panel2_Content.BackgroundImage = (Image)resources.GetObject("panel2_Content.BackgroundImage");
            panel2_Content.BackgroundImageLayout = ImageLayout.Stretch;
            panel2_Content.BorderStyle = BorderStyle.FixedSingle;
            panel2_Content.Controls.Add(customProgressBar1);
            panel2_Content.Controls.Add(label_3390);
            panel2_Content.Controls.Add(label26);
            panel2_Content.Controls.Add(label_3303);
            panel2_Content.Controls.Add(label_3302);
            panel2_Content.Controls.Add(label_3301);
            panel2_Content.Controls.Add(label_3290);
            panel2_Content.Controls.Add(label21);
            panel2_Content.Controls.Add(label_3203);
            panel2_Content.Controls.Add(label_3202);
            panel2_Content.Controls.Add(label_3201);
            panel2_Content.Controls.Add(label_3190);
            panel2_Content.Controls.Add(label15);
            panel2_Content.Controls.Add(label_3103);
            panel2_Content.Controls.Add(label_3102);
            panel2_Content.Controls.Add(label_3101);
            panel2_Content.Controls.Add(textBox_3001);
            panel2_Content.Controls.Add(label3010);
            panel2_Content.Controls.Add(label3009);
            panel2_Content.Controls.Add(textBox2);
            panel2_Content.Controls.Add(customProgressBar2);
            panel2_Content.Controls.Add(label2017);
            panel2_Content.Controls.Add(label12);
            panel2_Content.Controls.Add(label_2203);
            panel2_Content.Controls.Add(label_2202);
            panel2_Content.Controls.Add(label_2201);
            panel2_Content.Controls.Add(label2007);
            panel2_Content.Controls.Add(label1008);
            panel2_Content.Controls.Add(label8);
            panel2_Content.Controls.Add(label7);
            panel2_Content.Controls.Add(textBox_2001);
            panel2_Content.Controls.Add(label1007);
            panel2_Content.Controls.Add(label_1104);
            panel2_Content.Controls.Add(label11);
            panel2_Content.Controls.Add(label10);
            panel2_Content.Controls.Add(label_1103);
            panel2_Content.Controls.Add(label_1102);
            panel2_Content.Controls.Add(label_1101);
            panel2_Content.Controls.Add(label5);
            panel2_Content.Controls.Add(label2010);
            panel2_Content.Controls.Add(label2009);
            panel2_Content.Controls.Add(label6);
            panel2_Content.Controls.Add(label20);
            panel2_Content.Controls.Add(textBox_2002);
            panel2_Content.Controls.Add(label_2106);
            panel2_Content.Controls.Add(label_2105);
            panel2_Content.Controls.Add(label_2104);
            panel2_Content.Controls.Add(label_2103);
            panel2_Content.Controls.Add(label_2102);
            panel2_Content.Controls.Add(label_2101);
            panel2_Content.Controls.Add(customProgressBar_H0);
            panel2_Content.Controls.Add(label30);
            panel2_Content.Dock = DockStyle.Fill;
            panel2_Content.ForeColor = SystemColors.Control;
            panel2_Content.Location = new Point(3, 3);
            panel2_Content.Name = "panel2_Content";
            panel2_Content.Size = new Size(1786, 207);
            panel2_Content.TabIndex = 0;
            // 
            // customProgressBar1
            // 
            customProgressBar1.BorderColor = Color.FromArgb(100, 100, 120);
            customProgressBar1.BorderWidth = 1;
            customProgressBar1.Direction = tools.CustomProgressBar.FillDirection.Bottom2Top;
            customProgressBar1.Location = new Point(515, 29);
            customProgressBar1.MaximumValue = 3.8;
            customProgressBar1.MinimumValue = 0D;
            customProgressBar1.Name = "customProgressBar1";
            customProgressBar1.Radius = 0;
            customProgressBar1.RuntimeBackColor = SystemColors.Control;
            customProgressBar1.ShowText = false;
            customProgressBar1.Size = new Size(36, 50);
            customProgressBar1.TabIndex = 52;
            customProgressBar1.TextColor = SystemColors.ControlDark;
            customProgressBar1.TextFont = new Font("Microsoft YaHei UI", 2F);
            customProgressBar1.Value = 0D;
            customProgressBar1.Click += customProgressBar1_Click;
            // 
            // label_3390
            // 
            label_3390.AutoSize = true;
            label_3390.BackColor = Color.FromArgb(16, 61, 125);
            label_3390.Font = new Font("思源宋体 CN", 11.999999F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label_3390.ForeColor = SystemColors.Control;
            label_3390.Location = new Point(1487, 176);
            label_3390.Name = "label_3390";
            label_3390.Size = new Size(90, 23);
            label_3390.TabIndex = 50;
            label_3390.Text = "三级供水C泵站";
            label_3390.Click += label_3390_Click;
            // 
            // label26
            // 
            label26.BackColor = SystemColors.Control;
            label26.Location = new Point(1524, 163);
            label26.Name = "label26";
            label26.Size = new Size(5, 5);
            label26.TabIndex = 49;
            label26.Text = "0";
            // 
            // label_3303
            // 
            label_3303.BackColor = SystemColors.ControlDark;
            label_3303.Location = new Point(1547, 47);
            label_3303.Name = "label_3303";
            label_3303.Size = new Size(36, 35);
            label_3303.TabIndex = 48;
            label_3303.Text = "3#";
            label_3303.Click += label_3303_Click;
            // 
            // label_3302
            // 
            label_3302.BackColor = SystemColors.ControlDark;
            label_3302.Location = new Point(1506, 47);
            label_3302.Name = "label_3302";
            label_3302.Size = new Size(36, 35);
            label_3302.TabIndex = 47;
            label_3302.Text = "2#";
            label_3302.Click += label_3302_Click;
            // 
            // label_3301
            // 
            label_3301.BackColor = SystemColors.ControlDark;
            label_3301.Location = new Point(1465, 47);
            label_3301.Name = "label_3301";
            label_3301.Size = new Size(36, 35);
            label_3301.TabIndex = 46;
            label_3301.Text = "1#";
            label_3301.Click += label_3301_Click;
            // 
            // label_3290
            // 
            label_3290.AutoSize = true;
            label_3290.BackColor = Color.FromArgb(16, 61, 125);
            label_3290.Font = new Font("思源宋体 CN", 11.999999F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label_3290.ForeColor = SystemColors.Control;
            label_3290.Location = new Point(1331, 176);
            label_3290.Name = "label_3290";
            label_3290.Size = new Size(90, 23);
            label_3290.TabIndex = 45;
            label_3290.Text = "三级供水B泵站";
            label_3290.Click += label_3290_Click;
            // 
            // label21
            // 
            label21.BackColor = SystemColors.Control;
            label21.Location = new Point(1368, 163);
            label21.Name = "label21";
            label21.Size = new Size(5, 5);
            label21.TabIndex = 44;
            label21.Text = "0";
            // 
            // label_3203
            // 
            label_3203.BackColor = SystemColors.ControlDark;
            label_3203.Location = new Point(1388, 47);
            label_3203.Name = "label_3203";
            label_3203.Size = new Size(36, 35);
            label_3203.TabIndex = 43;
            label_3203.Text = "3#";
            label_3203.Click += label_3203_Click;
            // 
            // label_3202
            // 
            label_3202.BackColor = SystemColors.ControlDark;
            label_3202.Location = new Point(1347, 47);
            label_3202.Name = "label_3202";
            label_3202.Size = new Size(36, 35);
            label_3202.TabIndex = 42;
            label_3202.Text = "2#";
            label_3202.Click += label_3202_Click;
            // 
            // label_3201
            // 
            label_3201.BackColor = SystemColors.ControlDark;
            label_3201.Location = new Point(1306, 47);
            label_3201.Name = "label_3201";
            label_3201.Size = new Size(36, 35);
            label_3201.TabIndex = 41;
            label_3201.Text = "1#";
            label_3201.Click += label_3201_Click;
            // 
            // label_3190
            // 
            label_3190.AutoSize = true;
            label_3190.BackColor = Color.FromArgb(16, 61, 125);
            label_3190.Font = new Font("思源宋体 CN", 11.999999F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label_3190.ForeColor = SystemColors.Control;
            label_3190.Location = new Point(1178, 176);
            label_3190.Name = "label_3190";
            label_3190.Size = new Size(90, 23);
            label_3190.TabIndex = 40;
            label_3190.Text = "三级供水A泵站";
            label_3190.Click += label_3190_Click;
            // 
            // label15
            // 
            label15.BackColor = SystemColors.Control;
            label15.Location = new Point(1215, 163);
            label15.Name = "label15";
            label15.Size = new Size(5, 5);
            label15.TabIndex = 39;
            label15.Text = "0";
            // 
            // label_3103
            // 
            label_3103.BackColor = SystemColors.ControlDark;
            label_3103.Location = new Point(1227, 47);
            label_3103.Name = "label_3103";
            label_3103.Size = new Size(36, 35);
            label_3103.TabIndex = 38;
            label_3103.Text = "3#";
            label_3103.Click += label_3103_Click;
            // 
            // label_3102
            // 
            label_3102.BackColor = SystemColors.ControlDark;
            label_3102.Location = new Point(1186, 47);
            label_3102.Name = "label_3102";
            label_3102.Size = new Size(36, 35);
            label_3102.TabIndex = 37;
            label_3102.Text = "2#";
            label_3102.Click += label_3102_Click;
            // 
            // label_3101
            // 
            label_3101.BackColor = SystemColors.ControlDark;
            label_3101.Location = new Point(1145, 47);
            label_3101.Name = "label_3101";
            label_3101.Size = new Size(36, 35);
            label_3101.TabIndex = 36;
            label_3101.Text = "1#";
            label_3101.Click += label_3101_Click;
            // 
            // textBox_3001
            // 
            textBox_3001.BackColor = Color.FromArgb(16, 61, 125);
            textBox_3001.BorderStyle = BorderStyle.None;
            textBox_3001.Font = new Font("Microsoft YaHei UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 134);
            textBox_3001.ForeColor = SystemColors.Control;
            textBox_3001.Location = new Point(1032, 110);
            textBox_3001.Name = "textBox_3001";
            textBox_3001.Size = new Size(101, 16);
            textBox_3001.TabIndex = 32;
            textBox_3001.Text = "3.8";
            // 
            // label3010
            // 
            label3010.AutoSize = true;
            label3010.BackColor = Color.FromArgb(16, 61, 125);
            label3010.Font = new Font("思源宋体 CN", 15.749998F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label3010.ForeColor = SystemColors.Control;
            label3010.Location = new Point(1093, 51);
            label3010.Name = "label3010";
            label3010.Size = new Size(34, 30);
            label3010.TabIndex = 35;
            label3010.Text = "↓";
            // 
            // label3009
            // 
            label3009.AutoSize = true;
            label3009.BackColor = Color.FromArgb(16, 61, 125);
            label3009.Font = new Font("思源宋体 CN", 15.749998F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label3009.ForeColor = SystemColors.Control;
            label3009.Location = new Point(1070, 51);
            label3009.Name = "label3009";
            label3009.Size = new Size(34, 30);
            label3009.TabIndex = 34;
            label3009.Text = "↑";
            // 
            // textBox2
            // 
            textBox2.BackColor = Color.FromArgb(16, 61, 125);
            textBox2.BorderStyle = BorderStyle.None;
            textBox2.ForeColor = SystemColors.Control;
            textBox2.Location = new Point(1033, 94);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(101, 16);
            textBox2.TabIndex = 33;
            textBox2.Text = "h0       h1    h2";
            // 
            // customProgressBar2
            // 
            customProgressBar2.BorderColor = Color.FromArgb(100, 100, 120);
            customProgressBar2.BorderWidth = 1;
            customProgressBar2.Direction = tools.CustomProgressBar.FillDirection.Bottom2Top;
            customProgressBar2.Location = new Point(1032, 29);
            customProgressBar2.MaximumValue = 3.8;
            customProgressBar2.MinimumValue = 0D;
            customProgressBar2.Name = "customProgressBar2";
            customProgressBar2.Radius = 0;
            customProgressBar2.RuntimeBackColor = SystemColors.Control;
            customProgressBar2.ShowText = false;
            customProgressBar2.Size = new Size(36, 50);
            customProgressBar2.TabIndex = 31;
            customProgressBar2.TextColor = SystemColors.ControlDark;
            customProgressBar2.TextFont = new Font("Microsoft YaHei UI", 2F);
            customProgressBar2.Value = 0D;
            customProgressBar2.Click += customProgressBar2_Click;
            // 
            // label2017
            // 
            label2017.AutoSize = true;
            label2017.BackColor = Color.FromArgb(16, 61, 125);
            label2017.Font = new Font("思源宋体 CN", 11.999999F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label2017.ForeColor = SystemColors.Control;
            label2017.Location = new Point(893, 176);
            label2017.Name = "label2017";
            label2017.Size = new Size(90, 23);
            label2017.TabIndex = 30;
            label2017.Text = "二级供水B泵站";
            label2017.Click += label2017_Click;
            // 
            // label12
            // 
            label12.BackColor = SystemColors.Control;
            label12.Location = new Point(930, 163);
            label12.Name = "label12";
            label12.Size = new Size(5, 5);
            label12.TabIndex = 29;
            label12.Text = "0";
            // 
            // label_2203
            // 
            label_2203.BackColor = SystemColors.ControlDark;
            label_2203.Location = new Point(975, 44);
            label_2203.Name = "label_2203";
            label_2203.Size = new Size(36, 35);
            label_2203.TabIndex = 28;
            label_2203.Text = "3#";
            label_2203.Click += label_2203_Click;
            // 
            // label_2202
            // 
            label_2202.BackColor = SystemColors.ControlDark;
            label_2202.Location = new Point(931, 44);
            label_2202.Name = "label_2202";
            label_2202.Size = new Size(36, 35);
            label_2202.TabIndex = 27;
            label_2202.Text = "2#";
            label_2202.Click += label_2202_Click;
            // 
            // label_2201
            // 
            label_2201.BackColor = SystemColors.ControlDark;
            label_2201.Location = new Point(888, 44);
            label_2201.Name = "label_2201";
            label_2201.Size = new Size(36, 35);
            label_2201.TabIndex = 26;
            label_2201.Text = "1#";
            label_2201.Click += label_2201_Click;
            // 
            // label2007
            // 
            label2007.AutoSize = true;
            label2007.BackColor = Color.FromArgb(16, 61, 125);
            label2007.Font = new Font("思源宋体 CN", 11.999999F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label2007.ForeColor = SystemColors.Control;
            label2007.Location = new Point(672, 175);
            label2007.Name = "label2007";
            label2007.Size = new Size(90, 23);
            label2007.TabIndex = 25;
            label2007.Text = "二级供水泵站";
            label2007.Click += label2007_Click;
            // 
            // label1008
            // 
            label1008.AutoSize = true;
            label1008.BackColor = Color.FromArgb(16, 61, 125);
            label1008.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, 134);
            label1008.ForeColor = SystemColors.ButtonHighlight;
            label1008.Location = new Point(231, 53);
            label1008.Name = "label1008";
            label1008.Size = new Size(63, 14);
            label1008.TabIndex = 22;
            label1008.Text = "168.00 m";
            label1008.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            label8.BackColor = SystemColors.AppWorkspace;
            label8.ForeColor = SystemColors.ButtonHighlight;
            label8.Location = new Point(261, 80);
            label8.Name = "label8";
            label8.Size = new Size(1, 85);
            label8.TabIndex = 24;
            label8.Text = "label8";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.BackColor = Color.FromArgb(16, 61, 125);
            label7.Font = new Font("Californian FB", 21.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.ForeColor = SystemColors.ButtonHighlight;
            label7.Location = new Point(219, 59);
            label7.Name = "label7";
            label7.Size = new Size(87, 33);
            label7.TabIndex = 23;
            label7.Text = "~~~~~~~~~";
            // 
            // textBox_2001
            // 
            textBox_2001.BackColor = Color.FromArgb(16, 61, 125);
            textBox_2001.BorderStyle = BorderStyle.None;
            textBox_2001.Font = new Font("Microsoft YaHei UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 134);
            textBox_2001.ForeColor = SystemColors.Control;
            textBox_2001.Location = new Point(499, 109);
            textBox_2001.Name = "textBox_2001";
            textBox_2001.Size = new Size(101, 16);
            textBox_2001.TabIndex = 8;
            textBox_2001.Text = "3.8";
            // 
            // label1007
            // 
            label1007.AutoSize = true;
            label1007.BackColor = Color.FromArgb(16, 61, 125);
            label1007.Font = new Font("思源宋体 CN", 11.999999F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label1007.ForeColor = SystemColors.Control;
            label1007.Location = new Point(360, 177);
            label1007.Name = "label1007";
            label1007.Size = new Size(74, 23);
            label1007.TabIndex = 21;
            label1007.Text = "一级供水泵站";
            label1007.Click += label1007_Click;
            // 
            // label_1104
            // 
            label_1104.BackColor = SystemColors.ControlDark;
            label_1104.Location = new Point(451, 44);
            label_1104.Name = "label_1104";
            label_1104.Size = new Size(36, 35);
            label_1104.TabIndex = 20;
            label_1104.Text = "4#";
            label_1104.Click += label_104_Click;
            // 
            // label11
            // 
            label11.BackColor = SystemColors.Control;
            label11.Location = new Point(391, 163);
            label11.Name = "label11";
            label11.Size = new Size(5, 5);
            label11.TabIndex = 19;
            label11.Text = "0";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.BackColor = Color.FromArgb(16, 61, 125);
            label10.Font = new Font("思源宋体 CN ExtraLight", 21.749998F);
            label10.ForeColor = SystemColors.InactiveCaption;
            label10.Location = new Point(342, 118);
            label10.Name = "label10";
            label10.Size = new Size(116, 42);
            label10.TabIndex = 18;
            label10.Text = "Level 1";
            label10.Click += label10_Click;
            // 
            // label_1103
            // 
            label_1103.BackColor = SystemColors.ControlDark;
            label_1103.Location = new Point(410, 44);
            label_1103.Name = "label_1103";
            label_1103.Size = new Size(36, 35);
            label_1103.TabIndex = 17;
            label_1103.Text = "3#";
            label_1103.Click += label_103_Click;
            // 
            // label_1102
            // 
            label_1102.BackColor = SystemColors.ControlDark;
            label_1102.Location = new Point(369, 44);
            label_1102.Name = "label_1102";
            label_1102.Size = new Size(36, 35);
            label_1102.TabIndex = 16;
            label_1102.Text = "2#";
            label_1102.Click += label_102_Click;
            // 
            // label_1101
            // 
            label_1101.BackColor = SystemColors.ControlDark;
            label_1101.Location = new Point(328, 44);
            label_1101.Name = "label_1101";
            label_1101.Size = new Size(36, 35);
            label_1101.TabIndex = 15;
            label_1101.Text = "1#";
            label_1101.Click += label_101_Click;
            // 
            // label5
            // 
            label5.BackColor = SystemColors.Control;
            label5.Location = new Point(713, 163);
            label5.Name = "label5";
            label5.Size = new Size(5, 5);
            label5.TabIndex = 14;
            label5.Text = "0";
            // 
            // label2010
            // 
            label2010.AutoSize = true;
            label2010.BackColor = Color.FromArgb(16, 61, 125);
            label2010.Font = new Font("思源宋体 CN", 15.749998F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label2010.ForeColor = SystemColors.ButtonHighlight;
            label2010.Location = new Point(178, 52);
            label2010.Name = "label2010";
            label2010.Size = new Size(34, 30);
            label2010.TabIndex = 13;
            label2010.Text = "↓";
            label2010.Visible = false;
            // 
            // label2009
            // 
            label2009.AutoSize = true;
            label2009.BackColor = Color.FromArgb(16, 61, 125);
            label2009.Font = new Font("思源宋体 CN", 15.749998F, FontStyle.Regular, GraphicsUnit.Point, 128);
            label2009.ForeColor = SystemColors.Control;
            label2009.Location = new Point(557, 49);
            label2009.Name = "label2009";
            label2009.Size = new Size(34, 30);
            label2009.TabIndex = 12;
            label2009.Text = "↑";
            // 
            // label6
            // 
            label6.BackColor = SystemColors.Control;
            label6.Location = new Point(9, 166);
            label6.Name = "label6";
            label6.Size = new Size(1790, 1);
            label6.TabIndex = 11;
            label6.Text = "label6";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.BackColor = Color.FromArgb(16, 61, 125);
            label20.Font = new Font("思源宋体 CN ExtraLight", 21.749998F);
            label20.ForeColor = SystemColors.InactiveCaption;
            label20.Location = new Point(666, 118);
            label20.Name = "label20";
            label20.Size = new Size(116, 42);
            label20.TabIndex = 10;
            label20.Text = "Level 2";
            label20.Click += label20_Click;
            // 
            // textBox_2002
            // 
            textBox_2002.BackColor = Color.FromArgb(16, 61, 125);
            textBox_2002.BorderStyle = BorderStyle.None;
            textBox_2002.ForeColor = SystemColors.Control;
            textBox_2002.Location = new Point(500, 93);
            textBox_2002.Name = "textBox_2002";
            textBox_2002.Size = new Size(101, 16);
            textBox_2002.TabIndex = 9;
            textBox_2002.Text = "h0       h1    h2";
            // 
            // label_2106
            // 
            label_2106.BackColor = SystemColors.ControlDark;
            label_2106.Location = new Point(821, 44);
            label_2106.Name = "label_2106";
            label_2106.Size = new Size(36, 35);
            label_2106.TabIndex = 6;
            label_2106.Text = "6#";
            label_2106.Click += label_206_Click;
            // 
            // label_2105
            // 
            label_2105.BackColor = SystemColors.ControlDark;
            label_2105.Location = new Point(778, 44);
            label_2105.Name = "label_2105";
            label_2105.Size = new Size(36, 35);
            label_2105.TabIndex = 5;
            label_2105.Text = "5#";
            label_2105.Click += label_205_Click;
            // 
            // label_2104
            // 
            label_2104.BackColor = SystemColors.ControlDark;
            label_2104.Location = new Point(735, 44);
            label_2104.Name = "label_2104";
            label_2104.Size = new Size(36, 35);
            label_2104.TabIndex = 4;
            label_2104.Text = "4#";
            label_2104.Click += label_204_Click;
            // 
            // label_2103
            // 
            label_2103.BackColor = SystemColors.ControlDark;
            label_2103.Location = new Point(692, 44);
            label_2103.Name = "label_2103";
            label_2103.Size = new Size(36, 35);
            label_2103.TabIndex = 3;
            label_2103.Text = "3#";
            label_2103.Click += label_203_Click;
            // 
            // label_2102
            // 
            label_2102.BackColor = SystemColors.ControlDark;
            label_2102.Location = new Point(649, 44);
            label_2102.Name = "label_2102";
            label_2102.Size = new Size(36, 35);
            label_2102.TabIndex = 2;
            label_2102.Text = "2#";
            label_2102.Click += label_202_Click;
            // 
            // label_2101
            // 
            label_2101.BackColor = SystemColors.ControlDark;
            label_2101.Location = new Point(606, 44);
            label_2101.Name = "label_2101";
            label_2101.Size = new Size(36, 35);
            label_2101.TabIndex = 1;
            label_2101.Text = "1#";
            label_2101.Click += label_201_Click;
            // 
            // customProgressBar_H0
            // 
            customProgressBar_H0.BorderColor = Color.FromArgb(100, 100, 120);
            customProgressBar_H0.BorderWidth = 1;
            customProgressBar_H0.Direction = tools.CustomProgressBar.FillDirection.Bottom2Top;
            customProgressBar_H0.Location = new Point(1720, 80);
            customProgressBar_H0.MaximumValue = 3.8;
            customProgressBar_H0.MinimumValue = 0D;
            customProgressBar_H0.Name = "customProgressBar_H0";
            customProgressBar_H0.Radius = 5;
            customProgressBar_H0.RuntimeBackColor = SystemColors.Control;
            customProgressBar_H0.ShowText = false;
            customProgressBar_H0.Size = new Size(36, 70);
            customProgressBar_H0.TabIndex = 0;
            customProgressBar_H0.TextColor = SystemColors.ControlDark;
            customProgressBar_H0.TextFont = new Font("Microsoft YaHei UI", 2F);
            customProgressBar_H0.Value = 0D;
            customProgressBar_H0.Visible = false;
            customProgressBar_H0.Click += customProgressBar1_Click;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.BackColor = Color.FromArgb(16, 61, 125);
            label30.Font = new Font("思源宋体 CN ExtraLight", 21.749998F);
            label30.ForeColor = SystemColors.InactiveCaption;
            label30.Location = new Point(1168, 118);
            label30.Name = "label30";
            label30.Size = new Size(116, 42);
            label30.TabIndex = 51;
            label30.Text = "Level 3";
            label30.Click += label30_Click;
            // 
            // tabPage9
            // 
            tabPage9.BackColor = SystemColors.Control;
            tabPage9.Controls.Add(panel7);
            tabPage9.Location = new Point(4, 26);
            tabPage9.Name = "tabPage9";
            tabPage9.Padding = new Padding(3);
            tabPage9.Size = new Size(1792, 213);
            tabPage9.TabIndex = 1;
            tabPage9.Text = "tabPage9";
            // 
            // panel7
            // 
            panel7.BackColor = Color.FromArgb(16, 61, 125);
            panel7.Controls.Add(label22);
            panel7.Controls.Add(textBox1);
            panel7.Controls.Add(button4);
            panel7.Controls.Add(button2);
            panel7.Controls.Add(button3);
            panel7.Dock = DockStyle.Fill;
            panel7.Location = new Point(3, 3);
            panel7.Name = "panel7";
            panel7.Size = new Size(1786, 207);
            panel7.TabIndex = 0;
            panel7.Paint += panel7_Paint;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new Font("阿里妈妈数黑体", 45F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label22.Location = new Point(44, 53);
            label22.Name = "label22";
            label22.Size = new Size(270, 72);
            label22.TabIndex = 7;
            label22.Text = "时空报表";
            // 
            // textBox1
            // 
            textBox1.BackColor = Color.FromArgb(16, 61, 125);
            textBox1.BorderStyle = BorderStyle.None;
            textBox1.ForeColor = SystemColors.Window;
            textBox1.Location = new Point(335, 3);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(451, 201);
            textBox1.TabIndex = 6;
            // 
            // button4
            // 
            button4.FlatStyle = FlatStyle.Flat;
            button4.Font = new Font("Microsoft YaHei UI", 9F, FontStyle.Bold);
            button4.ForeColor = SystemColors.Control;
            button4.Location = new Point(61, 132);
            button4.Name = "button4";
            button4.Size = new Size(80, 30);
            button4.TabIndex = 5;
            button4.Text = "经济排班";
            button4.UseVisualStyleBackColor = true;
            button4.Click += button4_Click;
            // 
            // button2
            // 
            button2.FlatStyle = FlatStyle.Flat;
            button2.Font = new Font("Microsoft YaHei UI", 9F, FontStyle.Bold);
            button2.ForeColor = SystemColors.Control;
            button2.Location = new Point(147, 132);
            button2.Name = "button2";
            button2.Size = new Size(80, 30);
            button2.TabIndex = 1;
            button2.Text = "显示";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // button3
            // 
            button3.FlatStyle = FlatStyle.Flat;
            button3.Font = new Font("Microsoft YaHei UI", 9F, FontStyle.Bold);
            button3.ForeColor = SystemColors.Control;
            button3.Location = new Point(233, 132);
            button3.Name = "button3";
            button3.Size = new Size(80, 30);
            button3.TabIndex = 4;
            button3.Text = "修改";
            button3.UseVisualStyleBackColor = true;
            button3.Click += button3_Click;
            // 
            // panel3
            // 
            panel3.AutoScroll = true;
            panel3.BackColor = SystemColors.Control;
            tableLayoutPanel1.SetColumnSpan(panel3, 6);
            panel3.Controls.Add(label9);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(3, 3);
            panel3.Name = "panel3";
            tableLayoutPanel1.SetRowSpan(panel3, 2);
            panel3.Size = new Size(1878, 109);
            panel3.TabIndex = 30;
            panel3.Paint += panel3_Paint;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.BackColor = Color.Transparent;
            label9.Font = new Font("阿里妈妈数黑体", 42F, FontStyle.Bold, GraphicsUnit.Point, 134);
            label9.ForeColor = Color.FromArgb(16, 61, 125);
            label9.Location = new Point(40, 18);
            label9.Name = "label9";
            label9.Size = new Size(334, 67);
            label9.TabIndex = 0;
            label9.Text = "WaterCube";
            // 
            // panel4
            // 
            panel4.BackColor = Color.FromArgb(16, 61, 125);
            tableLayoutPanel1.SetColumnSpan(panel4, 6);
            panel4.Controls.Add(statusStrip_Msg);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(3, 931);
            panel4.Name = "panel4";
            tableLayoutPanel1.SetRowSpan(panel4, 2);
            panel4.Size = new Size(1878, 27);
            panel4.TabIndex = 32;
            // 
            // statusStrip_Msg
            // 
            statusStrip_Msg.BackColor = Color.FromArgb(16, 61, 125);
            statusStrip_Msg.Dock = DockStyle.None;
            statusStrip_Msg.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            statusStrip_Msg.Items.AddRange(new ToolStripItem[] { toolStripStatusLabel1 });
            statusStrip_Msg.Location = new Point(54, 2);
            statusStrip_Msg.Name = "statusStrip_Msg";
            statusStrip_Msg.Size = new Size(148, 22);
            statusStrip_Msg.TabIndex = 32;
            statusStrip_Msg.Text = "准备就绪";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.BackColor = Color.FromArgb(16, 61, 125);
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(131, 17);
            toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // panel5
            // 
            panel5.BackgroundImage = (Image)resources.GetObject("panel5.BackgroundImage");
            panel5.BackgroundImageLayout = ImageLayout.Center;
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new Point(3, 118);
            panel5.Name = "panel5";
            tableLayoutPanel1.SetRowSpan(panel5, 2);
            panel5.Size = new Size(32, 558);
            panel5.TabIndex = 33;
            // 
            // panel1
            // 
            panel1.Controls.Add(comboBox_换车);
            panel1.Location = new Point(3, 118);
            panel1.Name = "panel1";
            panel1.Size = new Size(31, 1);
            panel1.TabIndex = 24;
            panel1.Visible = false;
            // 
            // panel6
            // 
            panel6.BackgroundImage = (Image)resources.GetObject("panel6.BackgroundImage");
            panel6.BackgroundImageLayout = ImageLayout.Center;
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(1847, 118);
            panel6.Name = "panel6";
            tableLayoutPanel1.SetRowSpan(panel6, 2);
            panel6.Size = new Size(34, 558);
            panel6.TabIndex = 34;
            // 
            // tabControl6
            // 
            tableLayoutPanel1.SetColumnSpan(tabControl6, 4);
            tabControl6.Controls.Add(tabPage11);
            tabControl6.Controls.Add(tabPage12);
            tabControl6.Controls.Add(tabPage10);
            tabControl6.Dock = DockStyle.Fill;
            tabControl6.Location = new Point(41, 118);
            tabControl6.Name = "tabControl6";
            tableLayoutPanel1.SetRowSpan(tabControl6, 2);
            tabControl6.SelectedIndex = 0;
            tabControl6.Size = new Size(1800, 558);
            tabControl6.TabIndex = 35;
            // 
            // tabPage11
            // 
            tabPage11.Controls.Add(tableLayoutPanel5);
            tabPage11.Location = new Point(4, 26);
            tabPage11.Name = "tabPage11";
            tabPage11.Padding = new Padding(3);
            tabPage11.Size = new Size(1792, 528);
            tabPage11.TabIndex = 0;
            tabPage11.Text = "1";
            tabPage11.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.ColumnCount = 4;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10F));
            tableLayoutPanel5.Controls.Add(tabControl2, 0, 0);
            tableLayoutPanel5.Controls.Add(tabControl1, 1, 0);
            tableLayoutPanel5.Controls.Add(tabControl3, 2, 0);
            tableLayoutPanel5.Controls.Add(tabControl7, 3, 0);
            tableLayoutPanel5.Dock = DockStyle.Fill;
            tableLayoutPanel5.Location = new Point(3, 3);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 2;
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 60F));
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            tableLayoutPanel5.Size = new Size(1786, 522);
            tableLayoutPanel5.TabIndex = 0;
            // 
            // tabControl2
            // 
            tabControl2.Controls.Add(tabPage4);
            tabControl2.Dock = DockStyle.Fill;
            tabControl2.Location = new Point(3, 3);
            tabControl2.Name = "tabControl2";
            tableLayoutPanel5.SetRowSpan(tabControl2, 2);
            tabControl2.SelectedIndex = 0;
            tabControl2.Size = new Size(172, 516);
            tabControl2.TabIndex = 36;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(treeView1);
            tabPage4.Location = new Point(4, 26);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new Padding(3);
            tabPage4.Size = new Size(164, 486);
            tabPage4.TabIndex = 0;
            tabPage4.Text = "设备导航树";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // treeView1
            // 
            treeView1.BackColor = Color.FromArgb(16, 61, 125);
            treeView1.Dock = DockStyle.Fill;
            treeView1.ForeColor = SystemColors.Control;
            treeView1.HideSelection = false;
            treeView1.Location = new Point(3, 3);
            treeView1.Name = "treeView1";
            treeNode1.Name = "城市供水链";
            treeNode1.Text = "城市供水链";
            treeNode2.Name = "管网监测";
            treeNode2.Text = "管网监测";
            treeNode3.Name = "一级供水1#机组";
            treeNode3.Text = "一级供水1#机组";
            treeNode4.Name = "一级供水2#机组";
            treeNode4.Text = "一级供水2#机组";
            treeNode5.Name = "一级供水3#机组";
            treeNode5.Text = "一级供水3#机组";
            treeNode6.Name = "一级供水4#机组";
            treeNode6.Text = "一级供水4#机组";
            treeNode7.Name = "一级供水PLC01";
            treeNode7.Text = "一级供水PLC01";
            treeNode8.Name = "一级供水PLC02";
            treeNode8.Text = "一级供水PLC02";
            treeNode9.Name = "一级供水自动模型";
            treeNode9.Text = "一级供水自动模型";
            treeNode10.Name = "一级供水泵站";
            treeNode10.Text = "一级供水泵站";
            treeNode11.Name = "一级加压站";
            treeNode11.Text = "一级加压站";
            treeNode12.Name = "二级供水1#机组";
            treeNode12.Text = "二级供水1#机组";
            treeNode13.Name = "二级供水2#机组";
            treeNode13.Text = "二级供水2#机组";
            treeNode14.Name = "二级供水3#机组";
            treeNode14.Text = "二级供水3#机组";
            treeNode15.Name = "二级供水4#机组";
            treeNode15.Text = "二级供水4#机组";
            treeNode16.Name = "二级供水5#机组";
            treeNode16.Text = "二级供水5#机组";
            treeNode17.Name = "二级供水6#机组";
            treeNode17.Text = "二级供水6#机组";
            treeNode18.Name = "二级供水泵站";
            treeNode18.Text = "二级供水泵站";
            treeNode19.Name = "二级供水B1#机组";
            treeNode19.Text = "二级供水B1#机组";
            treeNode20.Name = "二级供水B2#机组";
            treeNode20.Text = "二级供水B2#机组";
            treeNode21.Name = "二级供水B3#机组";
            treeNode21.Text = "二级供水B3#机组";
            treeNode22.Name = "二级供水B泵站";
            treeNode22.Text = "二级供水B泵站";
            treeNode23.Name = "二级加压站";
            treeNode23.Text = "二级加压站";
            treeNode24.Name = "三级供水A1#机组";
            treeNode24.Text = "三级供水A1#机组";
            treeNode25.Name = "三级供水A2#机组";
            treeNode25.Text = "三级供水A2#机组";
            treeNode26.Name = "三级供水A3#机组";
            treeNode26.Text = "三级供水A3#机组";
            treeNode27.Name = "三级供水A泵站";
            treeNode27.Text = "三级供水A泵站";
            treeNode28.Name = "三级供水B1#机组";
            treeNode28.Text = "三级供水B1#机组";
            treeNode29.Name = "三级供水B2#机组";
            treeNode29.Text = "三级供水B2#机组";
            treeNode30.Name = "三级供水B3#机组";
            treeNode30.Text = "三级供水B3#机组";
            treeNode31.Name = "三级供水B泵站";
            treeNode31.Text = "三级供水B泵站";
            treeNode32.Name = "三级供水C1#机组";
            treeNode32.Text = "三级供水C1#机组";
            treeNode33.Name = "三级供水C2#机组";
            treeNode33.Text = "三级供水C2#机组";
            treeNode34.Name = "三级供水C3#机组";
            treeNode34.Text = "三级供水C3#机组";
            treeNode35.Name = "三级供水C泵站";
            treeNode35.Text = "三级供水C泵站";
            treeNode36.Name = "三级加压站";
            treeNode36.Text = "三级加压站";
            treeNode37.Name = "二级供水清水池";
            treeNode37.Text = "二级供水清水池";
            treeNode38.Name = "二级供水1#清水池";
            treeNode38.Text = "二级供水1#清水池";
            treeNode39.Name = "二级供水2#清水池";
            treeNode39.Text = "二级供水2#清水池";
            treeNode40.Name = "三级供水B清水池";
            treeNode40.Text = "三级供水B清水池";
            treeNode41.Name = "三级供水C清水池";
            treeNode41.Text = "三级供水C清水池";
            treeNode42.Name = "三级供水C1#清水池";
            treeNode42.Text = "三级供水C1#清水池";
            treeNode43.Name = "三级供水C2#清水池";
            treeNode43.Text = "三级供水C2#清水池";
            treeNode44.Name = "三级虚拟清水池";
            treeNode44.Text = "三级虚拟清水池";
            treeNode45.Name = "清水池集合";
            treeNode45.Text = "清水池集合";
            treeView1.Nodes.AddRange(new TreeNode[] { treeNode1, treeNode2, treeNode11, treeNode23, treeNode36, treeNode45 });
            treeView1.Size = new Size(158, 480);
            treeView1.TabIndex = 27;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage5);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(181, 3);
            tabControl1.Name = "tabControl1";
            tableLayoutPanel5.SetRowSpan(tabControl1, 2);
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(708, 516);
            tabControl1.TabIndex = 27;
            // 
            // tabPage1
            // 
            tabPage1.BackColor = SystemColors.Control;
            tabPage1.Controls.Add(propertyGrid1);
            tabPage1.Location = new Point(4, 26);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(700, 486);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "设备参数";
            // 
            // propertyGrid1
            // 
            propertyGrid1.Dock = DockStyle.Fill;
            propertyGrid1.Location = new Point(3, 3);
            propertyGrid1.Name = "propertyGrid1";
            propertyGrid1.Size = new Size(694, 480);
            propertyGrid1.TabIndex = 0;
            propertyGrid1.ViewBackColor = SystemColors.Control;
            // 
            // tabPage2
            // 
            tabPage2.BackColor = SystemColors.Control;
            tabPage2.Controls.Add(textBoxB1);
            tabPage2.Controls.Add(textBoxB0);
            tabPage2.Controls.Add(textBoxP1);
            tabPage2.Controls.Add(textBoxP0);
            tabPage2.Controls.Add(textBoxH1);
            tabPage2.Controls.Add(textBoxH0);
            tabPage2.Location = new Point(4, 26);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(700, 486);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "test";
            // 
            // textBoxB1
            // 
            textBoxB1.BackColor = SystemColors.InactiveBorder;
            textBoxB1.BorderStyle = BorderStyle.FixedSingle;
            textBoxB1.Location = new Point(308, 362);
            textBoxB1.Multiline = true;
            textBoxB1.Name = "textBoxB1";
            textBoxB1.ScrollBars = ScrollBars.Vertical;
            textBoxB1.Size = new Size(270, 170);
            textBoxB1.TabIndex = 5;
            // 
            // textBoxB0
            // 
            textBoxB0.BackColor = SystemColors.InactiveBorder;
            textBoxB0.BorderStyle = BorderStyle.FixedSingle;
            textBoxB0.Location = new Point(23, 362);
            textBoxB0.Multiline = true;
            textBoxB0.Name = "textBoxB0";
            textBoxB0.ScrollBars = ScrollBars.Vertical;
            textBoxB0.Size = new Size(270, 170);
            textBoxB0.TabIndex = 4;
            // 
            // textBoxP1
            // 
            textBoxP1.BackColor = SystemColors.InactiveBorder;
            textBoxP1.BorderStyle = BorderStyle.FixedSingle;
            textBoxP1.Location = new Point(308, 186);
            textBoxP1.Multiline = true;
            textBoxP1.Name = "textBoxP1";
            textBoxP1.ScrollBars = ScrollBars.Vertical;
            textBoxP1.Size = new Size(270, 170);
            textBoxP1.TabIndex = 3;
            // 
            // textBoxP0
            // 
            textBoxP0.BackColor = SystemColors.InactiveBorder;
            textBoxP0.BorderStyle = BorderStyle.FixedSingle;
            textBoxP0.Location = new Point(23, 186);
            textBoxP0.Multiline = true;
            textBoxP0.Name = "textBoxP0";
            textBoxP0.ScrollBars = ScrollBars.Vertical;
            textBoxP0.Size = new Size(270, 170);
            textBoxP0.TabIndex = 2;
            // 
            // textBoxH1
            // 
            textBoxH1.BackColor = SystemColors.Control;
            textBoxH1.BorderStyle = BorderStyle.FixedSingle;
            textBoxH1.Location = new Point(308, 7);
            textBoxH1.Multiline = true;
            textBoxH1.Name = "textBoxH1";
            textBoxH1.ScrollBars = ScrollBars.Vertical;
            textBoxH1.Size = new Size(270, 170);
            textBoxH1.TabIndex = 1;
            // 
            // textBoxH0
            // 
            textBoxH0.BackColor = SystemColors.Control;
            textBoxH0.BorderStyle = BorderStyle.FixedSingle;
            textBoxH0.Location = new Point(23, 7);
            textBoxH0.Multiline = true;
            textBoxH0.Name = "textBoxH0";
            textBoxH0.ScrollBars = ScrollBars.Vertical;
            textBoxH0.Size = new Size(270, 170);
            textBoxH0.TabIndex = 0;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(textBox3);
            tabPage3.Location = new Point(4, 26);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(700, 486);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "tabPage3";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // textBox3
            // 
            textBox3.Location = new Point(32, 19);
            textBox3.Multiline = true;
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(538, 333);
            textBox3.TabIndex = 0;
            textBox3.TextChanged += textBox3_TextChanged;
            // 
            // tabPage5
            // 
            tabPage5.Location = new Point(4, 26);
            tabPage5.Name = "tabPage5";
            tabPage5.Padding = new Padding(3);
            tabPage5.Size = new Size(700, 486);
            tabPage5.TabIndex = 3;
            tabPage5.Text = "tabPage5";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabControl3
            // 
            tabControl3.Controls.Add(tabPage6);
            tabControl3.Controls.Add(tabPage7);
            tabControl3.Dock = DockStyle.Fill;
            tabControl3.Location = new Point(895, 3);
            tabControl3.Name = "tabControl3";
            tableLayoutPanel5.SetRowSpan(tabControl3, 2);
            tabControl3.SelectedIndex = 0;
            tabControl3.Size = new Size(708, 516);
            tabControl3.TabIndex = 37;
            // 
            // tabPage6
            // 
            tabPage6.Controls.Add(tableLayoutPanel3);
            tabPage6.Location = new Point(4, 26);
            tabPage6.Name = "tabPage6";
            tabPage6.Padding = new Padding(3);
            tabPage6.Size = new Size(700, 486);
            tabPage6.TabIndex = 0;
            tabPage6.Text = "泵站图表";
            tabPage6.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 1;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel3.Controls.Add(chart2, 0, 1);
            tableLayoutPanel3.Controls.Add(chart1, 0, 0);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new Point(3, 3);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 62.867645F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 37.132355F));
            tableLayoutPanel3.Size = new Size(694, 480);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // chart2
            // 
            chart2.BackColor = SystemColors.Control;
            chart2.BorderlineColor = SystemColors.Control;
            chartArea1.AxisX.Enabled = AxisEnabled.True;
            chartArea1.AxisX.Interval = 1D;
            chartArea1.AxisX.IntervalType = DateTimeIntervalType.Hours;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Angle = -90;
            chartArea1.AxisX.LabelStyle.ForeColor = SystemColors.Control;
            chartArea1.AxisX.LabelStyle.Format = "HH:mm";
            chartArea1.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea1.AxisX.MinorGrid.Enabled = true;
            chartArea1.AxisX.MinorTickMark.Enabled = true;
            chartArea1.AxisX.MinorTickMark.LineColor = Color.Gray;
            chartArea1.AxisX2.LineColor = Color.Silver;
            chartArea1.AxisY.LabelStyle.Enabled = false;
            chartArea1.AxisY.MajorGrid.LineColor = Color.Silver;
            chartArea1.AxisY.MajorTickMark.LineColor = Color.DimGray;
            chartArea1.AxisY.MinorGrid.Enabled = true;
            chartArea1.AxisY.MinorGrid.LineColor = Color.Gainsboro;
            chartArea1.AxisY2.LineColor = Color.Gainsboro;
            chartArea1.BackColor = SystemColors.Control;
            chartArea1.CursorX.Interval = 0D;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorX.LineColor = SystemColors.ControlDarkDark;
            chartArea1.Name = "ChartArea1";
            chart2.ChartAreas.Add(chartArea1);
            chart2.Dock = DockStyle.Fill;
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            chart2.Legends.Add(legend1);
            chart2.Location = new Point(3, 304);
            chart2.Name = "chart2";
            series1.BorderWidth = 2;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Spline;
            series1.Color = SystemColors.ControlDark;
            series1.Legend = "Legend1";
            series1.Name = "去年同期值";
            series1.YValuesPerPoint = 4;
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
            chart2.Series.Add(series1);
            chart2.Series.Add(series2);
            chart2.Series.Add(series3);
            chart2.Series.Add(series4);
            chart2.Series.Add(series5);
            chart2.Size = new Size(688, 173);
            chart2.TabIndex = 22;
            chart2.Text = "chart2";
            // 
            // chart1
            // 
            chart1.BackColor = SystemColors.Control;
            chart1.BorderlineColor = SystemColors.Control;
            chartArea2.AxisX.Interval = 1D;
            chartArea2.AxisX.IntervalType = DateTimeIntervalType.Hours;
            chartArea2.AxisX.IsLabelAutoFit = false;
            chartArea2.AxisX.LabelStyle.Angle = -90;
            chartArea2.AxisX.LabelStyle.ForeColor = SystemColors.ActiveCaptionText;
            chartArea2.AxisX.LabelStyle.Format = "HH:mm";
            chartArea2.AxisX.MajorGrid.LineColor = Color.LightGray;
            chartArea2.AxisX.MajorTickMark.LineColor = SystemColors.Control;
            chartArea2.AxisX.TitleForeColor = Color.Silver;
            chartArea2.AxisX2.LineColor = Color.Silver;
            chartArea2.AxisY.LabelStyle.Enabled = false;
            chartArea2.AxisY.MajorGrid.LineColor = Color.Silver;
            chartArea2.AxisY2.LineColor = Color.Gainsboro;
            chartArea2.BackColor = SystemColors.Control;
            chartArea2.CursorX.Interval = 0D;
            chartArea2.CursorX.IsUserEnabled = true;
            chartArea2.CursorX.IsUserSelectionEnabled = true;
            chartArea2.CursorX.LineColor = SystemColors.ControlDarkDark;
            chartArea2.Name = "ChartArea1";
            chart1.ChartAreas.Add(chartArea2);
            chart1.Dock = DockStyle.Fill;
            legend2.Enabled = false;
            legend2.Name = "Legend1";
            chart1.Legends.Add(legend2);
            chart1.Location = new Point(3, 3);
            chart1.Name = "chart1";
            series6.BorderWidth = 2;
            series6.ChartArea = "ChartArea1";
            series6.ChartType = SeriesChartType.Spline;
            series6.Color = Color.FromArgb(255, 192, 128);
            series6.Legend = "Legend1";
            series6.Name = "去年同期值";
            series6.ShadowColor = Color.DarkGray;
            series7.BorderWidth = 2;
            series7.ChartArea = "ChartArea1";
            series7.ChartType = SeriesChartType.Spline;
            series7.Color = Color.Orange;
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
            series9.Color = Color.Lime;
            series9.Legend = "Legend1";
            series9.Name = "去年同期均线值";
            series10.BorderColor = Color.Transparent;
            series10.BorderWidth = 3;
            series10.ChartArea = "ChartArea1";
            series10.ChartType = SeriesChartType.Spline;
            series10.Color = Color.Cyan;
            series10.Legend = "Legend1";
            series10.MarkerSize = 10;
            series10.Name = "未来计划值";
            series10.YValuesPerPoint = 2;
            series11.BorderWidth = 2;
            series11.ChartArea = "ChartArea1";
            series11.ChartType = SeriesChartType.Spline;
            series11.Color = Color.Red;
            series11.Legend = "Legend1";
            series11.Name = "MA均线";
            chart1.Series.Add(series6);
            chart1.Series.Add(series7);
            chart1.Series.Add(series8);
            chart1.Series.Add(series9);
            chart1.Series.Add(series10);
            chart1.Series.Add(series11);
            chart1.Size = new Size(688, 295);
            chart1.TabIndex = 14;
            chart1.Text = "chart1";
            // 
            // tabPage7
            // 
            tabPage7.Controls.Add(button1);
            tabPage7.Location = new Point(4, 26);
            tabPage7.Name = "tabPage7";
            tabPage7.Padding = new Padding(3);
            tabPage7.Size = new Size(700, 486);
            tabPage7.TabIndex = 1;
            tabPage7.Text = "tabPage7";
            tabPage7.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            button1.Location = new Point(32, 18);
            button1.Name = "button1";
            button1.Size = new Size(262, 23);
            button1.TabIndex = 0;
            button1.Text = "泵组自动排班（Pump Scheduling）";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // tabControl7
            // 
            tabControl7.Controls.Add(tabPage13);
            tabControl7.Dock = DockStyle.Fill;
            tabControl7.Location = new Point(1609, 3);
            tabControl7.Name = "tabControl7";
            tableLayoutPanel5.SetRowSpan(tabControl7, 2);
            tabControl7.SelectedIndex = 0;
            tabControl7.Size = new Size(174, 516);
            tabControl7.TabIndex = 0;
            // 
            // tabPage13
            // 
            tabPage13.Controls.Add(groupBox1);
            tabPage13.Location = new Point(4, 26);
            tabPage13.Name = "tabPage13";
            tabPage13.Padding = new Padding(3);
            tabPage13.Size = new Size(166, 486);
            tabPage13.TabIndex = 0;
            tabPage13.Text = "图表控件";
            tabPage13.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.BackColor = SystemColors.ButtonHighlight;
            groupBox1.Controls.Add(label19);
            groupBox1.Controls.Add(label18);
            groupBox1.Controls.Add(label17);
            groupBox1.Controls.Add(label16);
            groupBox1.Controls.Add(label14);
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(checkBok_MA均线);
            groupBox1.Controls.Add(button_模拟计划);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(comboBox_属性2);
            groupBox1.Controls.Add(comboBox_设备);
            groupBox1.Controls.Add(comboBox_属性1);
            groupBox1.Controls.Add(checkBox_当前值);
            groupBox1.Controls.Add(dateTimePicker_基准时间);
            groupBox1.Controls.Add(comboBox_时间切片);
            groupBox1.Controls.Add(checkBox_昨日值);
            groupBox1.Controls.Add(checkBox_未来计划);
            groupBox1.Controls.Add(checkBox_去年同期值);
            groupBox1.Controls.Add(checkBox_去年同期均线);
            groupBox1.Controls.Add(button_查询);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new Point(3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(160, 480);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            // 
            // label19
            // 
            label19.BackColor = Color.Cyan;
            label19.Location = new Point(105, 365);
            label19.Name = "label19";
            label19.Size = new Size(10, 10);
            label19.TabIndex = 33;
            // 
            // label18
            // 
            label18.BackColor = Color.Crimson;
            label18.Location = new Point(92, 340);
            label18.Name = "label18";
            label18.Size = new Size(10, 10);
            label18.TabIndex = 32;
            // 
            // label17
            // 
            label17.BackColor = Color.Lime;
            label17.Location = new Point(115, 315);
            label17.Name = "label17";
            label17.Size = new Size(10, 10);
            label17.TabIndex = 31;
            // 
            // label16
            // 
            label16.BackColor = Color.FromArgb(255, 192, 128);
            label16.Location = new Point(140, 287);
            label16.Name = "label16";
            label16.Size = new Size(10, 10);
            label16.TabIndex = 30;
            // 
            // label14
            // 
            label14.BackColor = Color.FromArgb(255, 128, 0);
            label14.Location = new Point(119, 257);
            label14.Name = "label14";
            label14.Size = new Size(10, 10);
            label14.TabIndex = 29;
            // 
            // label13
            // 
            label13.BackColor = Color.MidnightBlue;
            label13.Location = new Point(79, 228);
            label13.Name = "label13";
            label13.Size = new Size(10, 10);
            label13.TabIndex = 28;
            label13.Text = "label13";
            // 
            // checkBok_MA均线
            // 
            checkBok_MA均线.AutoSize = true;
            checkBok_MA均线.BackColor = SystemColors.Control;
            checkBok_MA均线.Location = new Point(15, 338);
            checkBok_MA均线.Name = "checkBok_MA均线";
            checkBok_MA均线.Size = new Size(71, 21);
            checkBok_MA均线.TabIndex = 27;
            checkBok_MA均线.Text = "MA均线";
            checkBok_MA均线.UseVisualStyleBackColor = false;
            checkBok_MA均线.CheckedChanged += checkBok_MA均线_CheckedChanged;
            // 
            // button_模拟计划
            // 
            button_模拟计划.BackColor = SystemColors.Control;
            button_模拟计划.FlatStyle = FlatStyle.Flat;
            button_模拟计划.ForeColor = SystemColors.ActiveCaptionText;
            button_模拟计划.Location = new Point(15, 457);
            button_模拟计划.Name = "button_模拟计划";
            button_模拟计划.Size = new Size(130, 25);
            button_模拟计划.TabIndex = 24;
            button_模拟计划.Text = "▲ 创建未来数据";
            button_模拟计划.TextAlign = ContentAlignment.MiddleLeft;
            button_模拟计划.UseVisualStyleBackColor = false;
            button_模拟计划.Click += button_模拟计划_Click_1;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(15, 395);
            label4.Name = "label4";
            label4.Size = new Size(111, 17);
            label4.TabIndex = 23;
            label4.Text = "● 图表2属性选择：";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(15, 158);
            label3.Name = "label3";
            label3.Size = new Size(111, 17);
            label3.TabIndex = 22;
            label3.Text = "● 图表1属性选择：";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(15, 100);
            label2.Name = "label2";
            label2.Size = new Size(80, 17);
            label2.TabIndex = 21;
            label2.Text = "● 泵站选择：";
            // 
            // comboBox_属性2
            // 
            comboBox_属性2.BackColor = SystemColors.Control;
            comboBox_属性2.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_属性2.FlatStyle = FlatStyle.Popup;
            comboBox_属性2.FormattingEnabled = true;
            comboBox_属性2.Location = new Point(15, 420);
            comboBox_属性2.Name = "comboBox_属性2";
            comboBox_属性2.Size = new Size(130, 25);
            comboBox_属性2.TabIndex = 20;
            comboBox_属性2.SelectedIndexChanged += comboBox_属性2_SelectedIndexChanged;
            // 
            // comboBox_设备
            // 
            comboBox_设备.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_设备.FlatStyle = FlatStyle.System;
            comboBox_设备.FormattingEnabled = true;
            comboBox_设备.Location = new Point(15, 123);
            comboBox_设备.Name = "comboBox_设备";
            comboBox_设备.Size = new Size(130, 25);
            comboBox_设备.TabIndex = 4;
            comboBox_设备.SelectedIndexChanged += comboBox_设备_SelectedIndexChanged;
            // 
            // comboBox_属性1
            // 
            comboBox_属性1.BackColor = SystemColors.Control;
            comboBox_属性1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_属性1.FlatStyle = FlatStyle.Popup;
            comboBox_属性1.FormattingEnabled = true;
            comboBox_属性1.Location = new Point(15, 187);
            comboBox_属性1.Name = "comboBox_属性1";
            comboBox_属性1.Size = new Size(130, 25);
            comboBox_属性1.TabIndex = 6;
            comboBox_属性1.SelectedIndexChanged += comboBox_属性1_SelectedIndexChanged;
            // 
            // checkBox_当前值
            // 
            checkBox_当前值.AutoSize = true;
            checkBox_当前值.BackColor = SystemColors.Control;
            checkBox_当前值.Location = new Point(15, 224);
            checkBox_当前值.Name = "checkBox_当前值";
            checkBox_当前值.Size = new Size(63, 21);
            checkBox_当前值.TabIndex = 13;
            checkBox_当前值.Text = "当前值";
            checkBox_当前值.UseVisualStyleBackColor = false;
            checkBox_当前值.CheckedChanged += checkBox_当前值_CheckedChanged;
            // 
            // dateTimePicker_基准时间
            // 
            dateTimePicker_基准时间.CustomFormat = "yyyy-MM-dd HH:mm";
            dateTimePicker_基准时间.Format = DateTimePickerFormat.Custom;
            dateTimePicker_基准时间.Location = new Point(15, 33);
            dateTimePicker_基准时间.Name = "dateTimePicker_基准时间";
            dateTimePicker_基准时间.Size = new Size(130, 23);
            dateTimePicker_基准时间.TabIndex = 3;
            dateTimePicker_基准时间.Value = new DateTime(2025, 7, 1, 0, 0, 0, 0);
            dateTimePicker_基准时间.ValueChanged += dateTimePicker_基准时间_ValueChanged;
            // 
            // comboBox_时间切片
            // 
            comboBox_时间切片.BackColor = SystemColors.ButtonHighlight;
            comboBox_时间切片.FormattingEnabled = true;
            comboBox_时间切片.Location = new Point(15, 64);
            comboBox_时间切片.Name = "comboBox_时间切片";
            comboBox_时间切片.Size = new Size(130, 25);
            comboBox_时间切片.TabIndex = 9;
            comboBox_时间切片.SelectedIndexChanged += comboBox_时间切片_SelectedIndexChanged;
            // 
            // checkBox_昨日值
            // 
            checkBox_昨日值.AutoSize = true;
            checkBox_昨日值.BackColor = SystemColors.Control;
            checkBox_昨日值.Location = new Point(15, 253);
            checkBox_昨日值.Name = "checkBox_昨日值";
            checkBox_昨日值.Size = new Size(111, 21);
            checkBox_昨日值.TabIndex = 14;
            checkBox_昨日值.Text = "昨日值（环比）";
            checkBox_昨日值.UseVisualStyleBackColor = false;
            checkBox_昨日值.CheckedChanged += checkBox_昨日值_CheckedChanged;
            // 
            // checkBox_未来计划
            // 
            checkBox_未来计划.AutoSize = true;
            checkBox_未来计划.Location = new Point(15, 360);
            checkBox_未来计划.Name = "checkBox_未来计划";
            checkBox_未来计划.Size = new Size(87, 21);
            checkBox_未来计划.TabIndex = 18;
            checkBox_未来计划.Text = "未来计划值";
            checkBox_未来计划.UseVisualStyleBackColor = true;
            checkBox_未来计划.CheckedChanged += checkBox_未来计划_CheckedChanged;
            // 
            // checkBox_去年同期值
            // 
            checkBox_去年同期值.AutoSize = true;
            checkBox_去年同期值.BackColor = SystemColors.Control;
            checkBox_去年同期值.Location = new Point(15, 282);
            checkBox_去年同期值.Name = "checkBox_去年同期值";
            checkBox_去年同期值.Size = new Size(135, 21);
            checkBox_去年同期值.TabIndex = 15;
            checkBox_去年同期值.Text = "去年同日值（同比）";
            checkBox_去年同期值.UseVisualStyleBackColor = false;
            checkBox_去年同期值.CheckedChanged += checkBox_去年同期值_CheckedChanged;
            // 
            // checkBox_去年同期均线
            // 
            checkBox_去年同期均线.AutoSize = true;
            checkBox_去年同期均线.BackColor = SystemColors.Control;
            checkBox_去年同期均线.Location = new Point(15, 311);
            checkBox_去年同期均线.Name = "checkBox_去年同期均线";
            checkBox_去年同期均线.Size = new Size(99, 21);
            checkBox_去年同期均线.TabIndex = 16;
            checkBox_去年同期均线.Text = "去年同期均值";
            checkBox_去年同期均线.UseVisualStyleBackColor = false;
            checkBox_去年同期均线.CheckedChanged += checkBox_去年同期均线_CheckedChanged;
            // 
            // button_查询
            // 
            button_查询.Location = new Point(15, 460);
            button_查询.Name = "button_查询";
            button_查询.Size = new Size(130, 26);
            button_查询.TabIndex = 26;
            button_查询.Text = "查询";
            button_查询.UseVisualStyleBackColor = true;
            button_查询.Visible = false;
            // 
            // tabPage12
            // 
            tabPage12.Controls.Add(tableLayoutPanel2);
            tabPage12.Location = new Point(4, 26);
            tabPage12.Name = "tabPage12";
            tabPage12.Padding = new Padding(3);
            tabPage12.Size = new Size(1792, 528);
            tabPage12.TabIndex = 1;
            tabPage12.Text = "2";
            tabPage12.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Controls.Add(dataGridView1, 0, 0);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Size = new Size(1786, 522);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // dataGridView1
            // 
            dataGridView1.BackgroundColor = SystemColors.Control;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Time, Column1, 值 });
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new Point(3, 3);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Size = new Size(1780, 516);
            dataGridView1.TabIndex = 1;
            // 
            // Time
            // 
            Time.Frozen = true;
            Time.HeaderText = "Time";
            Time.Name = "Time";
            Time.ReadOnly = true;
            // 
            // Column1
            // 
            Column1.Frozen = true;
            Column1.HeaderText = "设备";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            // 
            // 值
            // 
            值.HeaderText = "值";
            值.Name = "值";
            // 
            // tabPage10
            // 
            tabPage10.Controls.Add(panel8);
            tabPage10.Location = new Point(4, 26);
            tabPage10.Name = "tabPage10";
            tabPage10.Padding = new Padding(3);
            tabPage10.Size = new Size(1792, 528);
            tabPage10.TabIndex = 2;
            tabPage10.Text = "tabPage10";
            tabPage10.UseVisualStyleBackColor = true;
            // 
            // panel8
            // 
            panel8.BackColor = Color.WhiteSmoke;
            panel8.Controls.Add(treeView10min);
            panel8.Controls.Add(propertyGrid10min);
            panel8.Controls.Add(textBox4);
            panel8.Controls.Add(button5);
            panel8.Controls.Add(dateTimePicker10min);
            panel8.Controls.Add(textBox_SliceName);
            panel8.Controls.Add(textBox_Hour);
            panel8.Controls.Add(textBox_Minute);
            panel8.Dock = DockStyle.Fill;
            panel8.Location = new Point(3, 3);
            panel8.Name = "panel8";
            panel8.Size = new Size(1786, 522);
            panel8.TabIndex = 0;
            // 
            // treeView10min
            // 
            treeView10min.BackColor = Color.FromArgb(16, 61, 125);
            treeView10min.ForeColor = SystemColors.Window;
            treeView10min.Location = new Point(23, 24);
            treeView10min.Name = "treeView10min";
            treeView10min.Size = new Size(190, 470);
            treeView10min.TabIndex = 3;
            // 
            // propertyGrid10min
            // 
            propertyGrid10min.Location = new Point(779, 3);
            propertyGrid10min.Name = "propertyGrid10min";
            propertyGrid10min.Size = new Size(814, 516);
            propertyGrid10min.TabIndex = 2;
            // 
            // textBox4
            // 
            textBox4.Location = new Point(315, 76);
            textBox4.Multiline = true;
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(424, 330);
            textBox4.TabIndex = 1;
            // 
            // button5
            // 
            button5.Location = new Point(315, 424);
            button5.Name = "button5";
            button5.Size = new Size(75, 23);
            button5.TabIndex = 0;
            button5.Text = "button5";
            button5.UseVisualStyleBackColor = true;
            button5.Click += button5_Click;
            // 
            // dateTimePicker10min
            // 
            dateTimePicker10min.CustomFormat = "yyyy-MM-dd HH:mm";
            dateTimePicker10min.Format = DateTimePickerFormat.Custom;
            dateTimePicker10min.Location = new Point(315, 453);
            dateTimePicker10min.Name = "dateTimePicker10min";
            dateTimePicker10min.Size = new Size(237, 23);
            dateTimePicker10min.TabIndex = 4;
            dateTimePicker10min.ValueChanged += dateTimePicker10min_ValueChanged;
            // 
            // textBox_SliceName
            // 
            textBox_SliceName.Location = new Point(315, 35);
            textBox_SliceName.Name = "textBox_SliceName";
            textBox_SliceName.Size = new Size(80, 23);
            textBox_SliceName.TabIndex = 5;
            textBox_SliceName.TextAlign = HorizontalAlignment.Center;
            // 
            // textBox_Hour
            // 
            textBox_Hour.Location = new Point(401, 35);
            textBox_Hour.Name = "textBox_Hour";
            textBox_Hour.Size = new Size(50, 23);
            textBox_Hour.TabIndex = 6;
            textBox_Hour.TextAlign = HorizontalAlignment.Center;
            textBox_Hour.Minimum = new decimal(new int[] {
                1000,
                0,
                0,
                int.MinValue});
            textBox_Hour.Maximum = new decimal(new int[] {
                1000,
                0,
                0,
                0});
            textBox_Hour.DecimalPlaces = 0;
            // 
            // textBox_Minute
            // 
            textBox_Minute.Location = new Point(457, 35);
            textBox_Minute.Name = "textBox_Minute";
            textBox_Minute.Size = new Size(50, 23);
            textBox_Minute.TabIndex = 7;
            textBox_Minute.TextAlign = HorizontalAlignment.Center;
            textBox_Minute.Minimum = new decimal(new int[] {
                0,
                0,
                0,
                0});
            textBox_Minute.Maximum = new decimal(new int[] {
                5,
                0,
                0,
                0});
            textBox_Minute.Increment = new decimal(new int[] {
                1,
                0,
                0,
                0});
            textBox_Minute.DecimalPlaces = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(42, 77);
            label1.Name = "label1";
            label1.Size = new Size(164, 17);
            label1.TabIndex = 25;
            label1.Text = "请选择设备、属性和时间切片";
            // 
            // Form116
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(1884, 961);
            Controls.Add(tableLayoutPanel1);
            Name = "Form116";
            StartPosition = FormStartPosition.CenterParent;
            WindowState = FormWindowState.Maximized;
            Load += Form116_Load;
            tableLayoutPanel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            tabControl4.ResumeLayout(false);
            tabPage8.ResumeLayout(false);
            panel2_Content.ResumeLayout(false);
            panel2_Content.PerformLayout();
            tabPage9.ResumeLayout(false);
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            statusStrip_Msg.ResumeLayout(false);
            statusStrip_Msg.PerformLayout();
            panel1.ResumeLayout(false);
            tabControl6.ResumeLayout(false);
            tabPage11.ResumeLayout(false);
            tableLayoutPanel5.ResumeLayout(false);
            tabControl2.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            tabControl3.ResumeLayout(false);
            tabPage6.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            ((ISupportInitialize)chart2).EndInit();
            ((ISupportInitialize)chart1).EndInit();
            tabPage7.ResumeLayout(false);
            tabControl7.ResumeLayout(false);
            tabPage13.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tabPage12.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)dataGridView1).EndInit();
            tabPage10.ResumeLayout(false);
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            ResumeLayout(false);
        }
    }
}

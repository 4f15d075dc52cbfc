/*
 * Builds a twelve-row planning grid of text boxes and combo boxes, then groups four of its columns
 * into arrays that other code reads and writes through public properties. The constructor runs the
 * designer layout first and then the two array builders, which depend on the control fields being
 * set. The pump-count combo boxes are also filled with fixed choices and preset, so every row
 * starts with a valid selection. All state lives in the control fields and the four arrays, which
 * share one row index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelleTra
{
    /// <summary>
    /// Planning form with twelve rows. Each row's start time, interval, deep-well pump count and
    /// deep-well flow are exposed as arrays, and index i in every array is row i + 1.
    /// </summary>
    public class Form2 : Form
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the first text column, with the same row order as the arrays below it. The field
        /// is null until InitializeTextBoxArrays runs in the constructor.
        /// </summary>
        private TextBox[] _开始时间;
        private TextBox[] _间隔时间;
        /// <summary>
        /// The only array of combo boxes. 初始化ComboBox数组 both fills it and gives its controls their
        /// items, so it must not be rebuilt without also refilling the lists.
        /// </summary>
        private ComboBox[] _深井计划运行台数;
        private TextBox[] _深井计划流量;

        public Form2()
        {
            // This must run first. The control fields stay null until the designer code creates
            // them, so building the arrays earlier would store nulls.
            InitializeComponent();
            // The two array builders touch separate fields, so they could run in either order.
            // Both must run after InitializeComponent.
            InitializeTextBoxArrays();
            初始化ComboBox数组();
        }

        private void InitializeTextBoxArrays()
        {
            // Controls are listed top to bottom by row, so the same index in each array refers to
            // the same plan row. Reordering an entry here shifts that row's data for every caller.
            _开始时间 = [
                this.textBox0001, this.textBox0002, this.textBox0003, this.textBox0004, this.textBox0005, this.textBox0006, this.textBox0007, this.textBox0008, this.textBox0009, this.textBox0010, this.textBox0011, this.textBox0012];
            // Built from the textBox01xx group, which is laid out at x 146.
            _间隔时间 = [
                this.textBox0101, this.textBox0102, this.textBox0103, this.textBox0104, this.textBox0105, this.textBox0106, this.textBox0107, this.textBox0108, this.textBox0109, this.textBox0110, this.textBox0111, this.textBox0112];
            // Built from the textBox02xx group at x 455, which lines up with the 深井计划流量 heading.
            _深井计划流量 = [
                this.textBox0201, this.textBox0202, this.textBox0203, this.textBox0204, this.textBox0205, this.textBox0206, this.textBox0207, this.textBox0208, this.textBox0209, this.textBox0210, this.textBox0211, this.textBox0212];
        }

        private void 初始化ComboBox数组()
        {
            // For example, index 0 is comboBox0001 at y 87, the top row. Index 11 is comboBox0012
            // at y 406.
            _深井计划运行台数 = [
                this.comboBox0001, this.comboBox0002, this.comboBox0003, this.comboBox0004, this.comboBox0005, this.comboBox0006, this.comboBox0007, this.comboBox0008, this.comboBox0009, this.comboBox0010, this.comboBox0011, this.comboBox0012];
            // Clearing first means a second call leaves exactly four entries instead of appending
            // duplicates.
            foreach (ComboBox item in _深井计划运行台数)
            {
                item.Items.Clear();
                // The counts are stored as strings, so callers must parse the selected item to get
                // a number.
                item.Items.Add("1");
                item.Items.Add("2");
                item.Items.Add("3");
                item.Items.Add("4");
                // This assignment is only valid after the items are added, because index 0 does
                // not exist in an empty list. Every row therefore starts at a count of "1".
                item.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The designer code attaches this handler to Load, so it runs when the form is first
        /// shown, after the constructor has built every array.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// These properties return the form's own arrays, so a caller replacing an element changes
        /// what this form holds.
        /// </summary>
        public TextBox[] 开始时间
        {
            get { return _开始时间; }
        }
        public TextBox[] 间隔时间
        {
            get { return _间隔时间; }
        }
        /// <summary>
        /// Callers read a count from the selected string, which is one of "1" to "4" unless the
        /// list or selection is changed elsewhere.
        /// </summary>
        public ComboBox[] 深井计划运行台数
        {
            get { return _深井计划运行台数; }
        }
        public TextBox[] 深井计划流量属性
        {
            get { return _深井计划流量; }
        }


        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The field is null unless the designer has added components that need disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs whether or not components exists, so the form and the controls in its
            // Controls collection are still released.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            textBox0001 = new TextBox();
            label1 = new Label();
            textBox0002 = new TextBox();
            textBox0004 = new TextBox();
            textBox0003 = new TextBox();
            textBox0008 = new TextBox();
            textBox0007 = new TextBox();
            textBox0006 = new TextBox();
            textBox0005 = new TextBox();
            textBox0012 = new TextBox();
            textBox0011 = new TextBox();
            textBox0010 = new TextBox();
            textBox0009 = new TextBox();
            textBox0112 = new TextBox();
            textBox0111 = new TextBox();
            textBox0110 = new TextBox();
            textBox0109 = new TextBox();
            textBox0108 = new TextBox();
            textBox0107 = new TextBox();
            textBox0106 = new TextBox();
            textBox0105 = new TextBox();
            textBox0104 = new TextBox();
            textBox0103 = new TextBox();
            textBox0102 = new TextBox();
            textBox0101 = new TextBox();
            label2 = new Label();
            comboBox0001 = new ComboBox();
            label3 = new Label();
            comboBox0002 = new ComboBox();
            comboBox0004 = new ComboBox();
            comboBox0003 = new ComboBox();
            comboBox0008 = new ComboBox();
            comboBox0007 = new ComboBox();
            comboBox0006 = new ComboBox();
            comboBox0005 = new ComboBox();
            comboBox0012 = new ComboBox();
            comboBox0011 = new ComboBox();
            comboBox0010 = new ComboBox();
            comboBox0009 = new ComboBox();
            label4 = new Label();
            textBox0212 = new TextBox();
            textBox0211 = new TextBox();
            textBox0210 = new TextBox();
            textBox0209 = new TextBox();
            textBox0208 = new TextBox();
            textBox0207 = new TextBox();
            textBox0206 = new TextBox();
            textBox0205 = new TextBox();
            textBox0204 = new TextBox();
            textBox0203 = new TextBox();
            textBox0202 = new TextBox();
            textBox0201 = new TextBox();
            comboBox0112 = new ComboBox();
            comboBox0111 = new ComboBox();
            comboBox0110 = new ComboBox();
            comboBox0109 = new ComboBox();
            comboBox0108 = new ComboBox();
            comboBox0107 = new ComboBox();
            comboBox0106 = new ComboBox();
            comboBox0105 = new ComboBox();
            comboBox0104 = new ComboBox();
            comboBox0103 = new ComboBox();
            comboBox0102 = new ComboBox();
            label5 = new Label();
            comboBox0101 = new ComboBox();
            label6 = new Label();
            textBox0312 = new TextBox();
            textBox0311 = new TextBox();
            textBox0310 = new TextBox();
            textBox0309 = new TextBox();
            textBox0308 = new TextBox();
            textBox0307 = new TextBox();
            textBox0306 = new TextBox();
            textBox0305 = new TextBox();
            textBox0304 = new TextBox();
            textBox0303 = new TextBox();
            textBox0302 = new TextBox();
            textBox0301 = new TextBox();
            label7 = new Label();
            textBox0412 = new TextBox();
            textBox0411 = new TextBox();
            textBox0410 = new TextBox();
            textBox0409 = new TextBox();
            textBox0408 = new TextBox();
            textBox0407 = new TextBox();
            textBox0406 = new TextBox();
            textBox0405 = new TextBox();
            textBox04014 = new TextBox();
            textBox0403 = new TextBox();
            textBox0402 = new TextBox();
            textBox0401 = new TextBox();
            SuspendLayout();
            // 
            // textBox0001
            // 
            textBox0001.Location = new Point(47, 87);
            textBox0001.Multiline = true;
            textBox0001.Name = "textBox0001";
            textBox0001.Size = new Size(82, 26);
            textBox0001.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(47, 61);
            label1.Name = "label1";
            label1.Size = new Size(56, 17);
            label1.TabIndex = 1;
            label1.Text = "开始时间";
            // 
            // textBox0002
            // 
            textBox0002.Location = new Point(47, 116);
            textBox0002.Multiline = true;
            textBox0002.Name = "textBox0002";
            textBox0002.Size = new Size(82, 26);
            textBox0002.TabIndex = 2;
            // 
            // textBox0004
            // 
            textBox0004.Location = new Point(47, 174);
            textBox0004.Multiline = true;
            textBox0004.Name = "textBox0004";
            textBox0004.Size = new Size(82, 26);
            textBox0004.TabIndex = 4;
            // 
            // textBox0003
            // 
            textBox0003.Location = new Point(47, 145);
            textBox0003.Multiline = true;
            textBox0003.Name = "textBox0003";
            textBox0003.Size = new Size(82, 26);
            textBox0003.TabIndex = 3;
            // 
            // textBox0008
            // 
            textBox0008.Location = new Point(47, 290);
            textBox0008.Multiline = true;
            textBox0008.Name = "textBox0008";
            textBox0008.Size = new Size(82, 26);
            textBox0008.TabIndex = 8;
            // 
            // textBox0007
            // 
            textBox0007.Location = new Point(47, 261);
            textBox0007.Multiline = true;
            textBox0007.Name = "textBox0007";
            textBox0007.Size = new Size(82, 26);
            textBox0007.TabIndex = 7;
            // 
            // textBox0006
            // 
            textBox0006.Location = new Point(47, 232);
            textBox0006.Multiline = true;
            textBox0006.Name = "textBox0006";
            textBox0006.Size = new Size(82, 26);
            textBox0006.TabIndex = 6;
            // 
            // textBox0005
            // 
            textBox0005.Location = new Point(47, 203);
            textBox0005.Multiline = true;
            textBox0005.Name = "textBox0005";
            textBox0005.Size = new Size(82, 26);
            textBox0005.TabIndex = 5;
            // 
            // textBox0012
            // 
            textBox0012.Location = new Point(47, 406);
            textBox0012.Multiline = true;
            textBox0012.Name = "textBox0012";
            textBox0012.Size = new Size(82, 26);
            textBox0012.TabIndex = 12;
            // 
            // textBox0011
            // 
            textBox0011.Location = new Point(47, 377);
            textBox0011.Multiline = true;
            textBox0011.Name = "textBox0011";
            textBox0011.Size = new Size(82, 26);
            textBox0011.TabIndex = 11;
            // 
            // textBox0010
            // 
            textBox0010.Location = new Point(47, 348);
            textBox0010.Multiline = true;
            textBox0010.Name = "textBox0010";
            textBox0010.Size = new Size(82, 26);
            textBox0010.TabIndex = 10;
            // 
            // textBox0009
            // 
            textBox0009.Location = new Point(47, 319);
            textBox0009.Multiline = true;
            textBox0009.Name = "textBox0009";
            textBox0009.Size = new Size(82, 26);
            textBox0009.TabIndex = 9;
            // 
            // textBox0112
            // 
            textBox0112.Location = new Point(146, 406);
            textBox0112.Multiline = true;
            textBox0112.Name = "textBox0112";
            textBox0112.Size = new Size(82, 26);
            textBox0112.TabIndex = 24;
            // 
            // textBox0111
            // 
            textBox0111.Location = new Point(146, 377);
            textBox0111.Multiline = true;
            textBox0111.Name = "textBox0111";
            textBox0111.Size = new Size(82, 26);
            textBox0111.TabIndex = 23;
            // 
            // textBox0110
            // 
            textBox0110.Location = new Point(146, 348);
            textBox0110.Multiline = true;
            textBox0110.Name = "textBox0110";
            textBox0110.Size = new Size(82, 26);
            textBox0110.TabIndex = 22;
            // 
            // textBox0109
            // 
            textBox0109.Location = new Point(146, 319);
            textBox0109.Multiline = true;
            textBox0109.Name = "textBox0109";
            textBox0109.Size = new Size(82, 26);
            textBox0109.TabIndex = 21;
            // 
            // textBox0108
            // 
            textBox0108.Location = new Point(146, 290);
            textBox0108.Multiline = true;
            textBox0108.Name = "textBox0108";
            textBox0108.Size = new Size(82, 26);
            textBox0108.TabIndex = 20;
            // 
            // textBox0107
            // 
            textBox0107.Location = new Point(146, 261);
            textBox0107.Multiline = true;
            textBox0107.Name = "textBox0107";
            textBox0107.Size = new Size(82, 26);
            textBox0107.TabIndex = 19;
            // 
            // textBox0106
            // 
            textBox0106.Location = new Point(146, 232);
            textBox0106.Multiline = true;
            textBox0106.Name = "textBox0106";
            textBox0106.Size = new Size(82, 26);
            textBox0106.TabIndex = 18;
            // 
            // textBox0105
            // 
            textBox0105.Location = new Point(146, 203);
            textBox0105.Multiline = true;
            textBox0105.Name = "textBox0105";
            textBox0105.Size = new Size(82, 26);
            textBox0105.TabIndex = 17;
            // 
            // textBox0104
            // 
            textBox0104.Location = new Point(146, 174);
            textBox0104.Multiline = true;
            textBox0104.Name = "textBox0104";
            textBox0104.Size = new Size(82, 26);
            textBox0104.TabIndex = 16;
            // 
            // textBox0103
            // 
            textBox0103.Location = new Point(146, 145);
            textBox0103.Multiline = true;
            textBox0103.Name = "textBox0103";
            textBox0103.Size = new Size(82, 26);
            textBox0103.TabIndex = 15;
            // 
            // textBox0102
            // 
            textBox0102.Location = new Point(146, 116);
            textBox0102.Multiline = true;
            textBox0102.Name = "textBox0102";
            textBox0102.Size = new Size(82, 26);
            textBox0102.TabIndex = 14;
            // 
            // textBox0101
            // 
            textBox0101.Location = new Point(146, 87);
            textBox0101.Multiline = true;
            textBox0101.Name = "textBox0101";
            textBox0101.Size = new Size(82, 26);
            textBox0101.TabIndex = 13;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(146, 61);
            label2.Name = "label2";
            label2.Size = new Size(56, 17);
            label2.TabIndex = 25;
            label2.Text = "时间间隔";
            // 
            // comboBox0001
            // 
            comboBox0001.FormattingEnabled = true;
            comboBox0001.Location = new Point(249, 87);
            comboBox0001.Name = "comboBox0001";
            comboBox0001.Size = new Size(82, 25);
            comboBox0001.TabIndex = 26;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(249, 61);
            label3.Name = "label3";
            label3.Size = new Size(104, 17);
            label3.TabIndex = 27;
            label3.Text = "深井计划运行台数";
            // 
            // comboBox0002
            // 
            comboBox0002.FormattingEnabled = true;
            comboBox0002.Location = new Point(249, 116);
            comboBox0002.Name = "comboBox0002";
            comboBox0002.Size = new Size(82, 25);
            comboBox0002.TabIndex = 28;
            // 
            // comboBox0004
            // 
            comboBox0004.FormattingEnabled = true;
            comboBox0004.Location = new Point(249, 174);
            comboBox0004.Name = "comboBox0004";
            comboBox0004.Size = new Size(82, 25);
            comboBox0004.TabIndex = 30;
            // 
            // comboBox0003
            // 
            comboBox0003.FormattingEnabled = true;
            comboBox0003.Location = new Point(249, 145);
            comboBox0003.Name = "comboBox0003";
            comboBox0003.Size = new Size(82, 25);
            comboBox0003.TabIndex = 29;
            // 
            // comboBox0008
            // 
            comboBox0008.FormattingEnabled = true;
            comboBox0008.Location = new Point(249, 290);
            comboBox0008.Name = "comboBox0008";
            comboBox0008.Size = new Size(82, 25);
            comboBox0008.TabIndex = 34;
            // 
            // comboBox0007
            // 
            comboBox0007.FormattingEnabled = true;
            comboBox0007.Location = new Point(249, 261);
            comboBox0007.Name = "comboBox0007";
            comboBox0007.Size = new Size(82, 25);
            comboBox0007.TabIndex = 33;
            // 
            // comboBox0006
            // 
            comboBox0006.FormattingEnabled = true;
            comboBox0006.Location = new Point(249, 232);
            comboBox0006.Name = "comboBox0006";
            comboBox0006.Size = new Size(82, 25);
            comboBox0006.TabIndex = 32;
            // 
            // comboBox0005
            // 
            comboBox0005.FormattingEnabled = true;
            comboBox0005.Location = new Point(249, 203);
            comboBox0005.Name = "comboBox0005";
            comboBox0005.Size = new Size(82, 25);
            comboBox0005.TabIndex = 31;
            // 
            // comboBox0012
            // 
            comboBox0012.FormattingEnabled = true;
            comboBox0012.Location = new Point(249, 406);
            comboBox0012.Name = "comboBox0012";
            comboBox0012.Size = new Size(82, 25);
            comboBox0012.TabIndex = 38;
            // 
            // comboBox0011
            // 
            comboBox0011.FormattingEnabled = true;
            comboBox0011.Location = new Point(249, 377);
            comboBox0011.Name = "comboBox0011";
            comboBox0011.Size = new Size(82, 25);
            comboBox0011.TabIndex = 37;
            // 
            // comboBox0010
            // 
            comboBox0010.FormattingEnabled = true;
            comboBox0010.Location = new Point(249, 348);
            comboBox0010.Name = "comboBox0010";
            comboBox0010.Size = new Size(82, 25);
            comboBox0010.TabIndex = 36;
            // 
            // comboBox0009
            // 
            comboBox0009.FormattingEnabled = true;
            comboBox0009.Location = new Point(249, 319);
            comboBox0009.Name = "comboBox0009";
            comboBox0009.Size = new Size(82, 25);
            comboBox0009.TabIndex = 35;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(455, 60);
            label4.Name = "label4";
            label4.Size = new Size(80, 17);
            label4.TabIndex = 51;
            label4.Text = "深井计划流量";
            // 
            // textBox0212
            // 
            textBox0212.Location = new Point(455, 405);
            textBox0212.Multiline = true;
            textBox0212.Name = "textBox0212";
            textBox0212.Size = new Size(88, 26);
            textBox0212.TabIndex = 50;
            // 
            // textBox0211
            // 
            textBox0211.Location = new Point(455, 376);
            textBox0211.Multiline = true;
            textBox0211.Name = "textBox0211";
            textBox0211.Size = new Size(88, 26);
            textBox0211.TabIndex = 49;
            // 
            // textBox0210
            // 
            textBox0210.Location = new Point(455, 347);
            textBox0210.Multiline = true;
            textBox0210.Name = "textBox0210";
            textBox0210.Size = new Size(88, 26);
            textBox0210.TabIndex = 48;
            // 
            // textBox0209
            // 
            textBox0209.Location = new Point(455, 318);
            textBox0209.Multiline = true;
            textBox0209.Name = "textBox0209";
            textBox0209.Size = new Size(88, 26);
            textBox0209.TabIndex = 47;
            // 
            // textBox0208
            // 
            textBox0208.Location = new Point(455, 289);
            textBox0208.Multiline = true;
            textBox0208.Name = "textBox0208";
            textBox0208.Size = new Size(88, 26);
            textBox0208.TabIndex = 46;
            // 
            // textBox0207
            // 
            textBox0207.Location = new Point(455, 260);
            textBox0207.Multiline = true;
            textBox0207.Name = "textBox0207";
            textBox0207.Size = new Size(88, 26);
            textBox0207.TabIndex = 45;
            // 
            // textBox0206
            // 
            textBox0206.Location = new Point(455, 231);
            textBox0206.Multiline = true;
            textBox0206.Name = "textBox0206";
            textBox0206.Size = new Size(88, 26);
            textBox0206.TabIndex = 44;
            // 
            // textBox0205
            // 
            textBox0205.Location = new Point(455, 202);
            textBox0205.Multiline = true;
            textBox0205.Name = "textBox0205";
            textBox0205.Size = new Size(88, 26);
            textBox0205.TabIndex = 43;
            // 
            // textBox0204
            // 
            textBox0204.Location = new Point(455, 173);
            textBox0204.Multiline = true;
            textBox0204.Name = "textBox0204";
            textBox0204.Size = new Size(88, 26);
            textBox0204.TabIndex = 42;
            // 
            // textBox0203
            // 
            textBox0203.Location = new Point(455, 144);
            textBox0203.Multiline = true;
            textBox0203.Name = "textBox0203";
            textBox0203.Size = new Size(88, 26);
            textBox0203.TabIndex = 41;
            // 
            // textBox0202
            // 
            textBox0202.Location = new Point(455, 115);
            textBox0202.Multiline = true;
            textBox0202.Name = "textBox0202";
            textBox0202.Size = new Size(88, 26);
            textBox0202.TabIndex = 40;
            // 
            // textBox0201
            // 
            textBox0201.Location = new Point(455, 86);
            textBox0201.Multiline = true;
            textBox0201.Name = "textBox0201";
            textBox0201.Size = new Size(88, 26);
            textBox0201.TabIndex = 39;
            // 
            // comboBox0112
            // 
            comboBox0112.FormattingEnabled = true;
            comboBox0112.Location = new Point(555, 405);
            comboBox0112.Name = "comboBox0112";
            comboBox0112.Size = new Size(88, 25);
            comboBox0112.TabIndex = 64;
            // 
            // comboBox0111
            // 
            comboBox0111.FormattingEnabled = true;
            comboBox0111.Location = new Point(555, 376);
            comboBox0111.Name = "comboBox0111";
            comboBox0111.Size = new Size(88, 25);
            comboBox0111.TabIndex = 63;
            // 
            // comboBox0110
            // 
            comboBox0110.FormattingEnabled = true;
            comboBox0110.Location = new Point(555, 347);
            comboBox0110.Name = "comboBox0110";
            comboBox0110.Size = new Size(88, 25);
            comboBox0110.TabIndex = 62;
            // 
            // comboBox0109
            // 
            comboBox0109.FormattingEnabled = true;
            comboBox0109.Location = new Point(555, 318);
            comboBox0109.Name = "comboBox0109";
            comboBox0109.Size = new Size(88, 25);
            comboBox0109.TabIndex = 61;
            // 
            // comboBox0108
            // 
            comboBox0108.FormattingEnabled = true;
            comboBox0108.Location = new Point(555, 289);
            comboBox0108.Name = "comboBox0108";
            comboBox0108.Size = new Size(88, 25);
            comboBox0108.TabIndex = 60;
            // 
            // comboBox0107
            // 
            comboBox0107.FormattingEnabled = true;
            comboBox0107.Location = new Point(555, 260);
            comboBox0107.Name = "comboBox0107";
            comboBox0107.Size = new Size(88, 25);
            comboBox0107.TabIndex = 59;
            // 
            // comboBox0106
            // 
            comboBox0106.FormattingEnabled = true;
            comboBox0106.Location = new Point(555, 231);
            comboBox0106.Name = "comboBox0106";
            comboBox0106.Size = new Size(88, 25);
            comboBox0106.TabIndex = 58;
            // 
            // comboBox0105
            // 
            comboBox0105.FormattingEnabled = true;
            comboBox0105.Location = new Point(555, 202);
            comboBox0105.Name = "comboBox0105";
            comboBox0105.Size = new Size(88, 25);
            comboBox0105.TabIndex = 57;
            // 
            // comboBox0104
            // 
            comboBox0104.FormattingEnabled = true;
            comboBox0104.Location = new Point(555, 173);
            comboBox0104.Name = "comboBox0104";
            comboBox0104.Size = new Size(88, 25);
            comboBox0104.TabIndex = 56;
            // 
            // comboBox0103
            // 
            comboBox0103.FormattingEnabled = true;
            comboBox0103.Location = new Point(555, 144);
            comboBox0103.Name = "comboBox0103";
            comboBox0103.Size = new Size(88, 25);
            comboBox0103.TabIndex = 55;
            // 
            // comboBox0102
            // 
            comboBox0102.FormattingEnabled = true;
            comboBox0102.Location = new Point(555, 115);
            comboBox0102.Name = "comboBox0102";
            comboBox0102.Size = new Size(88, 25);
            comboBox0102.TabIndex = 54;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(555, 60);
            label5.Name = "label5";
            label5.Size = new Size(116, 17);
            label5.TabIndex = 53;
            label5.Text = "高二级计划运行台数";
            // 
            // comboBox0101
            // 
            comboBox0101.FormattingEnabled = true;
            comboBox0101.Location = new Point(555, 86);
            comboBox0101.Name = "comboBox0101";
            comboBox0101.Size = new Size(88, 25);
            comboBox0101.TabIndex = 52;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(677, 60);
            label6.Name = "label6";
            label6.Size = new Size(92, 17);
            label6.TabIndex = 77;
            label6.Text = "高二级计划流量";
            // 
            // textBox0312
            // 
            textBox0312.Location = new Point(677, 404);
            textBox0312.Multiline = true;
            textBox0312.Name = "textBox0312";
            textBox0312.Size = new Size(88, 26);
            textBox0312.TabIndex = 76;
            // 
            // textBox0311
            // 
            textBox0311.Location = new Point(677, 375);
            textBox0311.Multiline = true;
            textBox0311.Name = "textBox0311";
            textBox0311.Size = new Size(88, 26);
            textBox0311.TabIndex = 75;
            // 
            // textBox0310
            // 
            textBox0310.Location = new Point(677, 346);
            textBox0310.Multiline = true;
            textBox0310.Name = "textBox0310";
            textBox0310.Size = new Size(88, 26);
            textBox0310.TabIndex = 74;
            // 
            // textBox0309
            // 
            textBox0309.Location = new Point(677, 317);
            textBox0309.Multiline = true;
            textBox0309.Name = "textBox0309";
            textBox0309.Size = new Size(88, 26);
            textBox0309.TabIndex = 73;
            // 
            // textBox0308
            // 
            textBox0308.Location = new Point(677, 288);
            textBox0308.Multiline = true;
            textBox0308.Name = "textBox0308";
            textBox0308.Size = new Size(88, 26);
            textBox0308.TabIndex = 72;
            // 
            // textBox0307
            // 
            textBox0307.Location = new Point(677, 259);
            textBox0307.Multiline = true;
            textBox0307.Name = "textBox0307";
            textBox0307.Size = new Size(88, 26);
            textBox0307.TabIndex = 71;
            // 
            // textBox0306
            // 
            textBox0306.Location = new Point(677, 230);
            textBox0306.Multiline = true;
            textBox0306.Name = "textBox0306";
            textBox0306.Size = new Size(88, 26);
            textBox0306.TabIndex = 70;
            // 
            // textBox0305
            // 
            textBox0305.Location = new Point(677, 201);
            textBox0305.Multiline = true;
            textBox0305.Name = "textBox0305";
            textBox0305.Size = new Size(88, 26);
            textBox0305.TabIndex = 69;
            // 
            // textBox0304
            // 
            textBox0304.Location = new Point(677, 172);
            textBox0304.Multiline = true;
            textBox0304.Name = "textBox0304";
            textBox0304.Size = new Size(88, 26);
            textBox0304.TabIndex = 68;
            // 
            // textBox0303
            // 
            textBox0303.Location = new Point(677, 143);
            textBox0303.Multiline = true;
            textBox0303.Name = "textBox0303";
            textBox0303.Size = new Size(88, 26);
            textBox0303.TabIndex = 67;
            // 
            // textBox0302
            // 
            textBox0302.Location = new Point(677, 114);
            textBox0302.Multiline = true;
            textBox0302.Name = "textBox0302";
            textBox0302.Size = new Size(88, 26);
            textBox0302.TabIndex = 66;
            // 
            // textBox0301
            // 
            textBox0301.Location = new Point(677, 85);
            textBox0301.Multiline = true;
            textBox0301.Name = "textBox0301";
            textBox0301.Size = new Size(88, 26);
            textBox0301.TabIndex = 65;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(779, 60);
            label7.Name = "label7";
            label7.Size = new Size(44, 17);
            label7.TabIndex = 90;
            label7.Text = "流量差";
            // 
            // textBox0412
            // 
            textBox0412.Location = new Point(779, 405);
            textBox0412.Multiline = true;
            textBox0412.Name = "textBox0412";
            textBox0412.Size = new Size(88, 26);
            textBox0412.TabIndex = 89;
            // 
            // textBox0411
            // 
            textBox0411.Location = new Point(779, 376);
            textBox0411.Multiline = true;
            textBox0411.Name = "textBox0411";
            textBox0411.Size = new Size(88, 26);
            textBox0411.TabIndex = 88;
            // 
            // textBox0410
            // 
            textBox0410.Location = new Point(779, 347);
            textBox0410.Multiline = true;
            textBox0410.Name = "textBox0410";
            textBox0410.Size = new Size(88, 26);
            textBox0410.TabIndex = 87;
            // 
            // textBox0409
            // 
            textBox0409.Location = new Point(779, 318);
            textBox0409.Multiline = true;
            textBox0409.Name = "textBox0409";
            textBox0409.Size = new Size(88, 26);
            textBox0409.TabIndex = 86;
            // 
            // textBox0408
            // 
            textBox0408.Location = new Point(779, 289);
            textBox0408.Multiline = true;
            textBox0408.Name = "textBox0408";
            textBox0408.Size = new Size(88, 26);
            textBox0408.TabIndex = 85;
            // 
            // textBox0407
            // 
            textBox0407.Location = new Point(779, 260);
            textBox0407.Multiline = true;
            textBox0407.Name = "textBox0407";
            textBox0407.Size = new Size(88, 26);
            textBox0407.TabIndex = 84;
            // 
            // textBox0406
            // 
            textBox0406.Location = new Point(779, 231);
            textBox0406.Multiline = true;
            textBox0406.Name = "textBox0406";
            textBox0406.Size = new Size(88, 26);
            textBox0406.TabIndex = 83;
            // 
            // textBox0405
            // 
            textBox0405.Location = new Point(779, 202);
            textBox0405.Multiline = true;
            textBox0405.Name = "textBox0405";
            textBox0405.Size = new Size(88, 26);
            textBox0405.TabIndex = 82;
            // 
            // textBox04014
            // 
            textBox04014.Location = new Point(779, 173);
            textBox04014.Multiline = true;
            textBox04014.Name = "textBox04014";
            textBox04014.Size = new Size(88, 26);
            textBox04014.TabIndex = 81;
            // 
            // textBox0403
            // 
            textBox0403.Location = new Point(779, 144);
            textBox0403.Multiline = true;
            textBox0403.Name = "textBox0403";
            textBox0403.Size = new Size(88, 26);
            textBox0403.TabIndex = 80;
            // 
            // textBox0402
            // 
            textBox0402.Location = new Point(779, 115);
            textBox0402.Multiline = true;
            textBox0402.Name = "textBox0402";
            textBox0402.Size = new Size(88, 26);
            textBox0402.TabIndex = 79;
            // 
            // textBox0401
            // 
            textBox0401.Location = new Point(779, 86);
            textBox0401.Multiline = true;
            textBox0401.Name = "textBox0401";
            textBox0401.Size = new Size(88, 26);
            textBox0401.TabIndex = 78;
            // 
            // Form2
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(979, 523);
            Controls.Add(label7);
            Controls.Add(textBox0412);
            Controls.Add(textBox0411);
            Controls.Add(textBox0410);
            Controls.Add(textBox0409);
            Controls.Add(textBox0408);
            Controls.Add(textBox0407);
            Controls.Add(textBox0406);
            Controls.Add(textBox0405);
            Controls.Add(textBox04014);
            Controls.Add(textBox0403);
            Controls.Add(textBox0402);
            Controls.Add(textBox0401);
            Controls.Add(label6);
            Controls.Add(textBox0312);
            Controls.Add(textBox0311);
            Controls.Add(textBox0310);
            Controls.Add(textBox0309);
            Controls.Add(textBox0308);
            Controls.Add(textBox0307);
            Controls.Add(textBox0306);
            Controls.Add(textBox0305);
            Controls.Add(textBox0304);
            Controls.Add(textBox0303);
            Controls.Add(textBox0302);
            Controls.Add(textBox0301);
            Controls.Add(comboBox0112);
            Controls.Add(comboBox0111);
            Controls.Add(comboBox0110);
            Controls.Add(comboBox0109);
            Controls.Add(comboBox0108);
            Controls.Add(comboBox0107);
            Controls.Add(comboBox0106);
            Controls.Add(comboBox0105);
            Controls.Add(comboBox0104);
            Controls.Add(comboBox0103);
            Controls.Add(comboBox0102);
            Controls.Add(label5);
            Controls.Add(comboBox0101);
            Controls.Add(label4);
            Controls.Add(textBox0212);
            Controls.Add(textBox0211);
            Controls.Add(textBox0210);
            Controls.Add(textBox0209);
            Controls.Add(textBox0208);
            Controls.Add(textBox0207);
            Controls.Add(textBox0206);
            Controls.Add(textBox0205);
            Controls.Add(textBox0204);
            Controls.Add(textBox0203);
            Controls.Add(textBox0202);
            Controls.Add(textBox0201);
            Controls.Add(comboBox0012);
            Controls.Add(comboBox0011);
            Controls.Add(comboBox0010);
            Controls.Add(comboBox0009);
            Controls.Add(comboBox0008);
            Controls.Add(comboBox0007);
            Controls.Add(comboBox0006);
            Controls.Add(comboBox0005);
            Controls.Add(comboBox0004);
            Controls.Add(comboBox0003);
            Controls.Add(comboBox0002);
            Controls.Add(label3);
            Controls.Add(comboBox0001);
            Controls.Add(label2);
            Controls.Add(textBox0112);
            Controls.Add(textBox0111);
            Controls.Add(textBox0110);
            Controls.Add(textBox0109);
            Controls.Add(textBox0108);
            Controls.Add(textBox0107);
            Controls.Add(textBox0106);
            Controls.Add(textBox0105);
            Controls.Add(textBox0104);
            Controls.Add(textBox0103);
            Controls.Add(textBox0102);
            Controls.Add(textBox0101);
            Controls.Add(textBox0012);
            Controls.Add(textBox0011);
            Controls.Add(textBox0010);
            Controls.Add(textBox0009);
            Controls.Add(textBox0008);
            Controls.Add(textBox0007);
            Controls.Add(textBox0006);
            Controls.Add(textBox0005);
            Controls.Add(textBox0004);
            Controls.Add(textBox0003);
            Controls.Add(textBox0002);
            Controls.Add(label1);
            Controls.Add(textBox0001);
            Name = "Form2";
            Text = "Form2";
            Load += Form2_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// In the control names, the last two digits give the row and the leading digits give the
        /// column group. Rows are 29 pixels apart, starting at y 87: row n sits at 87 + (n − 1) ×
        /// 29, so row 12 is at 406.
        /// </summary>
        private TextBox textBox0001;
        private Label label1;
        private TextBox textBox0002;
        private TextBox textBox0004;
        private TextBox textBox0003;
        private TextBox textBox0008;
        private TextBox textBox0007;
        private TextBox textBox0006;
        private TextBox textBox0005;
        private TextBox textBox0012;
        private TextBox textBox0011;
        private TextBox textBox0010;
        private TextBox textBox0009;
        /// <summary>
        /// The interval column takes tab indices 13 to 24, which follow the start-time column's 0
        /// to 12.
        /// </summary>
        private TextBox textBox0112;
        private TextBox textBox0111;
        private TextBox textBox0110;
        private TextBox textBox0109;
        private TextBox textBox0108;
        private TextBox textBox0107;
        private TextBox textBox0106;
        private TextBox textBox0105;
        private TextBox textBox0104;
        private TextBox textBox0103;
        private TextBox textBox0102;
        private TextBox textBox0101;
        private Label label2;
        /// <summary>
        /// The comboBox00xx group sits at x 249, under the 深井计划运行台数 heading.
        /// </summary>
        private ComboBox comboBox0001;
        private Label label3;
        private ComboBox comboBox0002;
        private ComboBox comboBox0004;
        private ComboBox comboBox0003;
        private ComboBox comboBox0008;
        private ComboBox comboBox0007;
        private ComboBox comboBox0006;
        private ComboBox comboBox0005;
        private ComboBox comboBox0012;
        private ComboBox comboBox0011;
        private ComboBox comboBox0010;
        private ComboBox comboBox0009;
        private Label label4;
        /// <summary>
        /// The flow column is 88 pixels wide, while the first three columns are 82.
        /// </summary>
        private TextBox textBox0212;
        private TextBox textBox0211;
        private TextBox textBox0210;
        private TextBox textBox0209;
        private TextBox textBox0208;
        private TextBox textBox0207;
        private TextBox textBox0206;
        private TextBox textBox0205;
        private TextBox textBox0204;
        private TextBox textBox0203;
        private TextBox textBox0202;
        private TextBox textBox0201;
        /// <summary>
        /// The comboBox01xx group sits at x 555, under the label5 heading, and its tab indices run
        /// from 52 to 64.
        /// </summary>
        private ComboBox comboBox0112;
        private ComboBox comboBox0111;
        private ComboBox comboBox0110;
        private ComboBox comboBox0109;
        private ComboBox comboBox0108;
        private ComboBox comboBox0107;
        private ComboBox comboBox0106;
        private ComboBox comboBox0105;
        private ComboBox comboBox0104;
        private ComboBox comboBox0103;
        private ComboBox comboBox0102;
        private Label label5;
        private ComboBox comboBox0101;
        private Label label6;
        /// <summary>
        /// The textBox03xx group sits at x 677, under the label6 heading.
        /// </summary>
        private TextBox textBox0312;
        private TextBox textBox0311;
        private TextBox textBox0310;
        private TextBox textBox0309;
        private TextBox textBox0308;
        private TextBox textBox0307;
        private TextBox textBox0306;
        private TextBox textBox0305;
        private TextBox textBox0304;
        private TextBox textBox0303;
        private TextBox textBox0302;
        private TextBox textBox0301;
        private Label label7;
        /// <summary>
        /// The textBox04xx group sits at x 779, under the label7 heading. Its row-4 box is named
        /// textBox04014 and sits at y 173.
        /// </summary>
        private TextBox textBox0412;
        private TextBox textBox0411;
        private TextBox textBox0410;
        private TextBox textBox0409;
        private TextBox textBox0408;
        private TextBox textBox0407;
        private TextBox textBox0406;
        private TextBox textBox0405;
        private TextBox textBox04014;
        private TextBox textBox0403;
        private TextBox textBox0402;
        private TextBox textBox0401;
    }
}

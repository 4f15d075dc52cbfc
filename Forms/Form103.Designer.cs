using System.Drawing;
using System.Windows.Forms;

namespace MelleTra.Forms
{
    partial class Form103
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode treeNode1 = new TreeNode("沙坪坝供水链");
            TreeNode treeNode5 = new TreeNode("管网监测");
            TreeNode treeNode6 = new TreeNode("深井1#机组");
            TreeNode treeNode7 = new TreeNode("深井2#机组");
            TreeNode treeNode8 = new TreeNode("深井3#机组");
            TreeNode treeNode9 = new TreeNode("深井4#机组");
            TreeNode treeNode2 = new TreeNode("深井泵站", new TreeNode[] { treeNode6, treeNode7, treeNode8, treeNode9 });
            TreeNode treeNode3 = new TreeNode("一级加压站", new TreeNode[] { treeNode2 });
            TreeNode treeNode4 = new TreeNode("高二级1#机组");
            TreeNode treeNode10 = new TreeNode("高二级2#机组");
            TreeNode treeNode11 = new TreeNode("高二级3#机组");
            TreeNode treeNode12 = new TreeNode("高二级4#机组");
            TreeNode treeNode13 = new TreeNode("高二级5#机组");
            TreeNode treeNode14 = new TreeNode("高二级6#机组");
            TreeNode treeNode15 = new TreeNode("高二级泵站", new TreeNode[] { treeNode4, treeNode10, treeNode11, treeNode12, treeNode13, treeNode14 });
            TreeNode treeNode16 = new TreeNode("二级加压站", new TreeNode[] { treeNode15 });
            TreeNode treeNode17 = new TreeNode("黄桷湾1#机组");
            TreeNode treeNode18 = new TreeNode("黄桷湾2#机组");
            TreeNode treeNode19 = new TreeNode("黄桷湾3#机组");
            TreeNode treeNode20 = new TreeNode("黄桷湾泵站", new TreeNode[] { treeNode17, treeNode18, treeNode19 });
            TreeNode treeNode21 = new TreeNode("lanmelio1#机组");
            TreeNode treeNode22 = new TreeNode("lanmelio2#机组");
            TreeNode treeNode23 = new TreeNode("lanmelio3#机组");
            TreeNode treeNode24 = new TreeNode("覃家岗泵站", new TreeNode[] { treeNode21, treeNode22, treeNode23 });
            TreeNode treeNode25 = new TreeNode("梨树湾1#机组");
            TreeNode treeNode26 = new TreeNode("梨树湾2#机组");
            TreeNode treeNode27 = new TreeNode("梨树湾3#机组");
            TreeNode treeNode28 = new TreeNode("梨树湾泵站", new TreeNode[] { treeNode25, treeNode26, treeNode27 });
            TreeNode treeNode29 = new TreeNode("三级加压站", new TreeNode[] { treeNode20, treeNode24, treeNode28 });
            TreeNode treeNode30 = new TreeNode("高二级清水池");
            TreeNode treeNode31 = new TreeNode("高二级1#清水池");
            TreeNode treeNode32 = new TreeNode("覃家岗清水池");
            TreeNode treeNode33 = new TreeNode("清水池集合", new TreeNode[] { treeNode30, treeNode31, treeNode32 });
            button1 = new Button();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            propertyGrid1 = new PropertyGrid();
            tabPage2 = new TabPage();
            propertyGrid2 = new PropertyGrid();
            comboBox1 = new ComboBox();
            dateTimePicker1 = new DateTimePicker();
            comboBox2 = new ComboBox();
            treeView1 = new TreeView();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            SuspendLayout();
            // 
            // button1
            // 
            button1.Location = new Point(258, 107);
            button1.Name = "button1";
            button1.Size = new Size(200, 30);
            button1.TabIndex = 0;
            button1.Text = "加载深井泵站数据";
            button1.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Location = new Point(254, 143);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(849, 497);
            tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(propertyGrid1);
            tabPage1.Location = new Point(4, 26);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(841, 467);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Properties Panel";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // propertyGrid1
            // 
            propertyGrid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            propertyGrid1.Location = new Point(6, 6);
            propertyGrid1.Name = "propertyGrid1";
            propertyGrid1.Size = new Size(829, 458);
            propertyGrid1.TabIndex = 0;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(propertyGrid2);
            tabPage2.Location = new Point(4, 26);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(841, 467);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "1#机组属性";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // propertyGrid2
            // 
            propertyGrid2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            propertyGrid2.Location = new Point(6, 6);
            propertyGrid2.Name = "propertyGrid2";
            propertyGrid2.Size = new Size(756, 347);
            propertyGrid2.TabIndex = 0;
            // 
            // comboBox1
            // 
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new Point(12, 74);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(165, 25);
            comboBox1.TabIndex = 7;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm";
            dateTimePicker1.Format = DateTimePickerFormat.Custom;
            dateTimePicker1.Location = new Point(259, 72);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new Size(200, 23);
            dateTimePicker1.TabIndex = 6;
            dateTimePicker1.ValueChanged += dateTimePicker1_ValueChanged;
            // 
            // comboBox2
            // 
            comboBox2.FormattingEnabled = true;
            comboBox2.Location = new Point(636, 70);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new Size(165, 25);
            comboBox2.TabIndex = 8;
            comboBox2.SelectedIndexChanged += comboBox2_SelectedIndexChanged;
            // 
            // treeView1
            // 
            treeView1.BackColor = SystemColors.Control;
            treeView1.HideSelection = false;
            treeView1.Location = new Point(12, 110);
            treeView1.Name = "treeView1";
            treeNode1.Name = "节点1";
            treeNode1.Text = "沙坪坝供水链";
            treeNode5.Name = "节点5";
            treeNode5.Text = "管网监测";
            treeNode6.Name = "节点6";
            treeNode6.Text = "深井1#机组";
            treeNode7.Name = "节点7";
            treeNode7.Text = "深井2#机组";
            treeNode8.Name = "节点8";
            treeNode8.Text = "深井3#机组";
            treeNode9.Name = "节点9";
            treeNode9.Text = "深井4#机组";
            treeNode2.Name = "节点2";
            treeNode2.Text = "深井泵站";
            treeNode3.Name = "节点0";
            treeNode3.Text = "一级加压站";
            treeNode4.Name = "节点4";
            treeNode4.Text = "高二级1#机组";
            treeNode10.Name = "节点10";
            treeNode10.Text = "高二级2#机组";
            treeNode11.Name = "节点11";
            treeNode11.Text = "高二级3#机组";
            treeNode12.Name = "节点12";
            treeNode12.Text = "高二级4#机组";
            treeNode13.Name = "节点13";
            treeNode13.Text = "高二级5#机组";
            treeNode14.Name = "节点14";
            treeNode14.Text = "高二级6#机组";
            treeNode15.Name = "节点3";
            treeNode15.Text = "高二级泵站";
            treeNode16.Name = "二级加压站";
            treeNode16.Text = "二级加压站";
            treeNode17.Name = "节点17";
            treeNode17.Text = "黄桷湾1#机组";
            treeNode18.Name = "节点18";
            treeNode18.Text = "黄桷湾2#机组";
            treeNode19.Name = "节点19";
            treeNode19.Text = "黄桷湾3#机组";
            treeNode20.Name = "节点16";
            treeNode20.Text = "黄桷湾泵站";
            treeNode21.Name = "节点21";
            treeNode21.Text = "lanmelio1#机组";
            treeNode22.Name = "节点22";
            treeNode22.Text = "lanmelio2#机组";
            treeNode23.Name = "节点23";
            treeNode23.Text = "lanmelio3#机组";
            treeNode24.Name = "节点20";
            treeNode24.Text = "覃家岗泵站";
            treeNode25.Name = "节点25";
            treeNode25.Text = "梨树湾1#机组";
            treeNode26.Name = "节点26";
            treeNode26.Text = "梨树湾2#机组";
            treeNode27.Name = "节点27";
            treeNode27.Text = "梨树湾3#机组";
            treeNode28.Name = "节点24";
            treeNode28.Text = "梨树湾泵站";
            treeNode29.Name = "节点15";
            treeNode29.Text = "三级加压站";
            treeNode30.Name = "节点29";
            treeNode30.Text = "高二级清水池";
            treeNode31.Name = "节点30";
            treeNode31.Text = "高二级1#清水池";
            treeNode32.Name = "节点31";
            treeNode32.Text = "覃家岗清水池";
            treeNode33.Name = "节点28";
            treeNode33.Text = "清水池集合";
            treeView1.Nodes.AddRange(new TreeNode[] { treeNode1, treeNode5, treeNode3, treeNode16, treeNode29, treeNode33 });
            treeView1.Size = new Size(236, 526);
            treeView1.TabIndex = 9;
            treeView1.AfterSelect += treeView1_AfterSelect;
            // 
            // Form103
            // 
            AutoScaleDimensions = new SizeF(7F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1115, 652);
            Controls.Add(treeView1);
            Controls.Add(comboBox2);
            Controls.Add(comboBox1);
            Controls.Add(dateTimePicker1);
            Controls.Add(tabControl1);
            Controls.Add(button1);
            Name = "Form103";
            Text = "Form103 - 通信测试加载";
            Load += Form103_Load;
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Button button1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private PropertyGrid propertyGrid1;
        private PropertyGrid propertyGrid2;
        private ComboBox comboBox1;
        private DateTimePicker dateTimePicker1;
        private ComboBox comboBox2;
        private TreeView treeView1;
    }
}

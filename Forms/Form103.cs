/*
 * Shows the data for one time slice and device in two property grids. On load it rebuilds the data
 * cube for the picker's date and fills both combo boxes from the resolvers. A change to either
 * combo box, or to the date (which rebuilds the cube first), redraws the selected pump station and
 * its first unit. Choosing a tree node instead puts whatever device matches the node's text into
 * the first grid.
 */
using MelleTra;
using MelleTra.DataResolver;
using MelleTra.Models;
using MelleTra.Initialization;
using System;
using System.Windows.Forms;

namespace MelleTra.Forms
{
    public partial class Form103 : Form
    {
        public Form103()
        {
            InitializeComponent();
        }

        private void Form103_Load(object sender, EventArgs e)
        {
            DataCube_Initializer.FullDataInitialize(dateTimePicker1.Value);
            // Setting SelectedIndex to 0 needs at least one slice name, and it raises
            // comboBox1_SelectedIndexChanged before comboBox2 has been filled.
            comboBox1.Items.AddRange([.. TimeResolver.GetAllSliceNames()]);
            comboBox1.SelectedIndex = 0;

            comboBox2.Items.AddRange([.. DeviceResolver.GetAllDeviceNames()]);
            comboBox2.SelectedIndex = 0;

            DataCube_Initializer.FullDataInitialize(dateTimePicker1.Value);
            RefreshDataDisplay();
            foreach (TreeNode item in treeView1.Nodes)
            {
                item.Expand();
            }
        }
        private void RefreshDataDisplay()
        {
            try
            {
                var slice = TimeResolver.GetSlice(comboBox1.Text);
                // The "as" cast yields null both when no device is found and when the device is
                // not a PumpStation; either way the grids are cleared.
                var station = DeviceResolver.GetDevice(comboBox2.Text, slice) as PumpStation;

                if (station == null)
                {
                    ClearDisplay(" ");
                    return;
                }

                propertyGrid1.SelectedObject = station;


                // The null-conditional Count is null when UnitList is null, and null > 0 is false,
                // so an absent or empty list gives null.
                var unit = station.UnitList?.Count > 0 ? station.UnitList[0] : null;
                propertyGrid2.SelectedObject = unit;

                // 更新窗口标题显示时间信息
                this.Text = $" - {station.StationName} | 切片:{comboBox1.Text} | 数据时间:{slice.DataTime:yyyy-MM-dd HH:mm}";
            }
            catch (Exception ex)
            {
                MessageBox.Show(" : " + ex.Message);
                // Passing null leaves the window title as it was and only empties both grids.
                ClearDisplay(null);
            }
        }
        private void ClearDisplay(string message)
        {
            if (!string.IsNullOrEmpty(message))
                this.Text = " - " + message;

            propertyGrid1.SelectedObject = null;
            propertyGrid2.SelectedObject = null;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 当切片改变时自动刷新数据
            RefreshDataDisplay();
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 当设备改变时自动刷新数据
            RefreshDataDisplay();
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            DataCube_Initializer.FullDataInitialize(dateTimePicker1.Value);
            RefreshDataDisplay();
            // 如果有选中的树节点，刷新它
            if (treeView1.SelectedNode != null)
            {
                // This runs after RefreshDataDisplay, so for a selected node the node's device
                // overwrites propertyGrid1.
                treeView1_AfterSelect(null, new TreeViewEventArgs(treeView1.SelectedNode));
            }
        }

        /// <summary>
        /// Accepts any device type, not only pump stations, and always empties the unit grid.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // 获取当前选中的切片
            var slice = TimeResolver.GetSlice(comboBox1.Text);

            // 使用设备解析器获取设备
            var device = DeviceResolver.GetDevice(e.Node.Text, slice);

            // 显示设备属性
            propertyGrid1.SelectedObject = device;
            propertyGrid2.SelectedObject = null;

            // 显示时间信息
            this.Text = $"节点 - {e.Node.Text} | 数据时间:{slice.DataTime:yyyy-MM-dd HH:mm}";
        }
    }
}

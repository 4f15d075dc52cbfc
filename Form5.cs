/*
 * Shows and edits the schedule held in DataCube.Future.Plan_A's base slices. On load, and again on
 * each button2 click, it fills textBox2 with a summary read from slices 1 to 3 and textBox3 with a
 * table of set time and interval for every slice present among slots 1 to 12. Pressing Enter in
 * textBox1 parses a time and asks Plan_A to move slice 2's set time; the form keeps no copy of the
 * data, so button2 is what redraws the text boxes after an edit. button1 opens Form2.
 */
using MelleTra.Models;
using System;
using System.Text;
using System.Windows.Forms;

namespace MelleTra
{
    public partial class Form5 : Form
    {
        public Form5()
        {
            InitializeComponent();
        }

        private void Form5_Load(object sender, EventArgs e)
        {
            // Shows slice 2's set time as HH:mm; when slice 2 is null the value assigned is null
            // and the box shows empty text.
            textBox1.Text = DataCube.Future.Plan_A.GetBaseSlice(2)?.SetTime.ToString("HH:mm");
            // Group name comes from slot 1 and the company, factory and deep-well details from slot 2;
            // the interval and time lines read the slot each names. A null level prints as blank text,
            // but an empty list still throws at [0].
            textBox2.Text = $"{DataCube.Future.Plan_A.GetBaseSlice(1)?.Group?.Name}-{DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.Name}-{DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.WaterFactoryName}-{DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[0]?.IsRunning}-{Environment.NewLine}深井泵站总台数: {DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?.Count}{Environment.NewLine}计划泵站总台数: {DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.RunningUnits}{Environment.NewLine}间隔时间: 第1时段={DataCube.Future.Plan_A.GetBaseSlice(1)?.IntervalMinutes}分钟, " + $"第2时段={DataCube.Future.Plan_A.GetBaseSlice(2)?.IntervalMinutes}分钟, " +$"第3时段={DataCube.Future.Plan_A.GetBaseSlice(3)?.IntervalMinutes}分钟{Environment.NewLine}第二时段开始时间: {DataCube.Future.Plan_A.GetBaseSlice(2)?.SetTime.ToString("HH:mm")}{Environment.NewLine}第一时段结束时间: {DataCube.Future.Plan_A.GetBaseSlice(1)?.EndTime.ToString("HH:mm")}";
            StringBuilder str = new StringBuilder();
            str.AppendLine("                       设定时间         间隔");
            // Slots are probed in order and null slices are skipped, so rows keep their slot
            // index: if slot 3 is missing, the table goes from 第02 straight to 第04.
            for (int i = 1; i <= 12; i++)
            {
                var slice = DataCube.Future.Plan_A.GetBaseSlice(i);
                if (slice != null)
                {
                    // D2 pads the slot to two digits, so slot 7 prints as 第07 and the rows stay
                    // the same width as the header's spacing.
                    str.AppendLine($"第{i:D2}时段           {slice.SetTime:HH:mm}              {slice.IntervalMinutes}");
                }
            }
            textBox3.Text = str.ToString();
        }


        private void button1_Click(object sender, EventArgs e)
        {
            // Each click opens another non-modal twelve-row plan form.
            Form2 form = new Form2();
            form.Show();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Same summary text as on load, rebuilt from Plan_A so it reflects any set-time change
            // made through textBox1 since then.
            textBox2.Text = $"{DataCube.Future.Plan_A.GetBaseSlice(1)?.Group?.Name}-{DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.Name}-{DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.WaterFactoryName}-{DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[0]?.IsRunning}-{Environment.NewLine}深井泵站总台数: {DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?.Count}{Environment.NewLine}计划泵站总台数: {DataCube.Future.Plan_A.GetBaseSlice(2)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.RunningUnits}{Environment.NewLine}间隔时间: 第1时段={DataCube.Future.Plan_A.GetBaseSlice(1)?.IntervalMinutes}分钟, " + $"第2时段={DataCube.Future.Plan_A.GetBaseSlice(2)?.IntervalMinutes}分钟, " + $"第3时段={DataCube.Future.Plan_A.GetBaseSlice(3)?.IntervalMinutes}分钟{Environment.NewLine}第二时段开始时间: {DataCube.Future.Plan_A.GetBaseSlice(2)?.SetTime.ToString("HH:mm")}{Environment.NewLine}第一时段结束时间: {DataCube.Future.Plan_A.GetBaseSlice(1)?.EndTime.ToString("HH:mm")}";
            StringBuilder str = new StringBuilder();
            // Only this header label differs from the load version; the column still shows each
            // slice's SetTime.
            str.AppendLine("                       开始时间         间隔");
            for (int i = 1; i <= 12; i++)
            {
                var slice = DataCube.Future.Plan_A.GetBaseSlice(i);
                if (slice != null)
                {
                    str.AppendLine($"第{i:D2}时段           {slice.SetTime:HH:mm}              {slice.IntervalMinutes}");
                }
            }
            textBox3.Text = str.ToString();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_KeyDown_1(object sender, KeyEventArgs e)
        {
            // Only Enter triggers an update; every other key edits the text normally.
            if (e.KeyCode == Keys.Enter)
            {
                // Stops the Enter key from being passed on to the text box as a keystroke.
                e.SuppressKeyPress = true;
                string input = textBox1.Text.Trim();
                if (DateTime.TryParse(input, out DateTime newTime))
                {
                    // Keeps only the parsed time of day and puts it on today's date, so "09:30"
                    // and a full date with 09:30 both become today at 09:30.
                    newTime = DateTime.Today.Add(newTime.TimeOfDay);
                    // Plan_A decides whether slice 2 may take the new time; on refusal its error
                    // text is shown and the typed value stays in the box.
                    if (!DataCube.Future.Plan_A.TryUpdateSliceSetTime(2, newTime, out string error))
                    {
                        MessageBox.Show("修改失败: " + error, "错误");
                    }
                }
                else
                {
                    // Reached for any text DateTime.TryParse rejects, including an empty box after
                    // Trim.
                    MessageBox.Show("请输入有效的时间格式 (如 09:30)", "格式错误");
                }
            }
        }

        /// <summary>
        /// Handler wired to textBox1.TextChanged; it does nothing, so typing alone never changes
        /// the plan.
        /// </summary>
        private void textBox1_TextChanged_1(object sender, EventArgs e)
        {

        }
    }
}

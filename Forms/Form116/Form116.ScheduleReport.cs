/*
 * Shows 24 hourly slices of the future plan's first pump-station chain in a grid, writes edited
 * cells back into that plan, and reruns the plan calculations. button2_Click rebuilds the columns
 * and adds one row per usable slice, tagging each row with its slice index. button3_Click uses
 * that tag to find the same slice again and copies the mode, second-level combo, pool level,
 * control-point values and demand back into the model objects. button4_Click recalculates the
 * second-level and deep-well stations across all slices, then calls button2_Click so the grid
 * shows the new results. Defining DEBUG here keeps this file's Debug.WriteLine timing calls
 * compiled in every build configuration.
 */
#define DEBUG

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using MelleTra.Models;
using System.Diagnostics;
using System.Text.RegularExpressions;
using static MelleTra.Models.Station_Gaoerji;
using static MelleTra.Models.Station_Shenjing_PLC_2;
using static MelleTra.Models.Station_Shenjing;

namespace MelleTra.Forms.Form116
{
    public partial class Form116 : Form
    {
        /// <summary>
        /// Builds the grid from scratch on every click, so the column set and row order always
        /// match what button3_Click reads back by column name.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();

            // 动态添加列
            dataGridView1.Columns.Add("时间列", "时间");
            dataGridView1.Columns.Add("一级供水出水量", "一级供水出水量");
            dataGridView1.Columns.Add("一级供水台数", "一级供水台数");
            dataGridView1.Columns.Add("一级供水总需台数", "一级供水总需台数");
            dataGridView1.Columns.Add("机组排班消息", "机组排班消息");
            dataGridView1.Columns.Add("计算模式", "计算模式");
            dataGridView1.Columns.Add("一级供水电费", "一级供水电费");
            dataGridView1.Columns.Add("一级供电量", "一级供电量");
            dataGridView1.Columns.Add("二级供水出水量", "二级供水出水量");
            dataGridView1.Columns.Add("二级供水工况", "二级供水工况");
            dataGridView1.Columns.Add("二级供水电费", "二级供水电费");
            dataGridView1.Columns.Add("二级供电量", "二级供电量");
            dataGridView1.Columns.Add("二级供水清水池水位", "二级供水清水池水位");
            dataGridView1.Columns.Add("控制点水位☆", "控制点水位☆");
            dataGridView1.Columns.Add("控制点☆", "控制点☆");
            dataGridView1.Columns.Add("目标水位", "目标水位");
            dataGridView1.Columns.Add("三级供水B需水量", "三级供水B需水量");
            dataGridView1.Columns.Add("电价", "电价");

            // Columns are already in place at this point, so a null plan leaves a grid with
            // headers but no rows, and textBox1 keeps its old text.
            TimeManager scheme = DataCube.Future.Plan_F;
            if (scheme == null) return;

            // At most 24 rows are built. A plan with 96 slices shows slices 0 to 23, and a plan
            // with 10 slices shows all 10.
            for (int i = 0; i < 24 && i < scheme.SliceCount; i++)
            {
                BaseTimeSlice timeSlice = scheme[i];
                if (timeSlice == null) continue;

                // Only the first company, factory and chain are used. A null anywhere on this path
                // skips the slice and adds no row for it.
                PumpStationChain pumpStationChain = timeSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                if (pumpStationChain == null) continue;

                // Each "as" cast gives null when the station is of another type. That row then
                // falls back to the zero defaults below. The third-level station is the entry at
                // index 1, not index 0.
                Station_Shenjing station1 = pumpStationChain.FirstLevel?.Stations?[0] as Station_Shenjing;
                Station_Gaoerji station2 = pumpStationChain.SecondLevel?.Stations?[0] as Station_Gaoerji;
                StationLevel_3_QinJiaGang station3 = pumpStationChain.ThirdLevel?.Stations[1] as StationLevel_3_QinJiaGang;

                WaterPoolBase gaoErjiPool = pumpStationChain.WaterPools?.GaoErji0;

                // The PLC object supplies the target count, schedule message, mode, control-point
                // values and price for the row.
                Station_Shenjing_PLC_2 plc2 = station1?.PLC_02 as Station_Shenjing_PLC_2;
                // Values must follow the column order added above. Missing numbers show as 0 or
                // "0.00", costs and levels are F2 strings, and the price is an F4 string. The mode
                // and control-point flags stay null when there is no PLC object. The row's Tag holds
                // its slice index, as skipped slices leave rows and slices apart.
                int rowIndex = dataGridView1.Rows.Add(
                    timeSlice.DataTime.ToString("HH:mm"),
                    station1?.OutletFlowRate ?? 0,
                    (int)(station1?.RunningUnits ?? 0), plc2?.TargetTotalCount != null ? plc2.TargetTotalCount.ToString("F0") : "0",
                    plc2?.ScheduleMessage ?? "",
                    plc2?.IsAutoMode,
                    station1?.CurrentElectricityCost != null ? station1.CurrentElectricityCost.ToString("F2") : "0.00",
                    station1?.SimulatedPowerUsage ?? 0,
                    station2?.OutletFlowRate ?? 0,
                    station2?.Combo,
                    station2?.CurrentElectricityCost != null ? station2.CurrentElectricityCost.ToString("F2") : "0.00",
                    station2?.SimulatedPowerUsage ?? 0, 
                    gaoErjiPool?.LiquidLevel != null ? gaoErjiPool.LiquidLevel.ToString("F2") : "0.00",
                    plc2?.ControlPointLevel ?? 0,
                    plc2?.IsControlPoint,
                    plc2?.TargetLevel ?? 0,
                    station3?.ZoneWaterUsage != null ? ((double)(station3?.ZoneWaterUsage)).ToString("F0") : "0",
                    plc2?.CurrentElectricityPrice != null
                        ? plc2.CurrentElectricityPrice.ToString("F4")
                        : "0.00"
                );
                dataGridView1.Rows[rowIndex].Tag = i;
            }

            // Widths are fitted only after all rows are added, so they match the longest values as
            // well as the headers.
            dataGridView1.AutoResizeColumns();

            // Control-point cells holding true are shaded light green. Cells left null because a
            // slice had no PLC stay unshaded.
            var colctl = dataGridView1.Columns["控制点☆"];
            if (colctl != null)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    var v = row.Cells[colctl.Index]?.Value;
                    if (v != null && v != DBNull.Value && Convert.ToBoolean(v))
                    {
                        row.Cells[colctl.Index].Style.BackColor = System.Drawing.Color.LightGreen;
                    }
                }
            }
            // The status text always comes from slice 0, even when the loop skipped that slice. If
            // any link on the path is missing, it shows "无数据".
            textBox1.Text = DataCube.Future.Plan_F?[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.Future24HoursStatus ?? "无数据";
        }

        private void textBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes grid edits back into the same plan objects that button2_Click read from. Nothing
        /// is recalculated here; button4_Click does that.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            TimeManager scheme = DataCube.Future.Plan_F;
            if (scheme == null) return;

            // Each row is written to the slice whose index the fill stored in its Tag; a row without
            // one, such as the new-row line, is skipped. The same 24-hour and slice-count limits as
            // the fill apply.
            for (int i = 0; i < dataGridView1.Rows.Count && i < 24 && i < scheme.SliceCount; i++)
            {
                var row = dataGridView1.Rows[i];
                if (row?.Tag is not int sliceIndex) continue;

                BaseTimeSlice timeSlice = scheme[sliceIndex];
                if (timeSlice == null) continue;

                // The chain path is walked again for each station, so a missing link only nulls
                // the stations that depend on it.
                Station_Shenjing station1 = timeSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
                Station_Gaoerji station2 = timeSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                StationLevel_3_QinJiaGang station3 = timeSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1] as StationLevel_3_QinJiaGang;

                // 如果没有获取到站点数据，跳过
                if (station1 == null) continue;

                WaterPoolBase gaoErjiPool = timeSlice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;
                Station_Shenjing_PLC_2 plc2 = station1?.PLC_02 as Station_Shenjing_PLC_2;
                // Without a PLC object the whole row is skipped. That includes the combo, pool
                // level and demand, even though none of them are written to the PLC.
                if (plc2 == null) continue;


                // A null or DBNull cell, or text that does not parse, leaves the plan value
                // unchanged. "True" or "False" strings typed into the cell are accepted.
                object modeVal = row.Cells["计算模式"]?.Value;
                if (modeVal != null && modeVal != DBNull.Value && TryReadCell(modeVal, out bool autoMode))
                    plc2.IsAutoMode = autoMode;



                // 二级供水工况，写回Combo属性
                object level2val = row.Cells["二级供水工况"]?.Value;
                // The combo is written whenever its cell is not empty, even if it was not edited.
                // A combo that was null at fill time leaves an empty cell and is skipped.
                if (station2 != null && level2val != null && level2val != DBNull.Value)
                    station2.Combo = level2val.ToString();

                // 二级供水清水池水位
                object gaoErjiPoolVal = row.Cells["二级供水清水池水位"]?.Value;
                // This cell was filled as an F2 string. Only an edited level is written back,
                // parsed with the current culture, so an unedited cell keeps the precise level.
                if (gaoErjiPool != null && gaoErjiPoolVal != null && gaoErjiPoolVal != DBNull.Value
                    && gaoErjiPoolVal.ToString() != gaoErjiPool.LiquidLevel.ToString("F2") && TryReadCell(gaoErjiPoolVal, out double poolLevel))
                    gaoErjiPool.LiquidLevel = poolLevel;

                // Unlike the pool level and demand, the control-point level is written back
                // whenever it reads, since the grid cell holds the unrounded value.
                object controlLevel = row.Cells["控制点水位☆"]?.Value;
                if (controlLevel != null && controlLevel != DBNull.Value && TryReadCell(controlLevel, out double controlPointLevel))
                    plc2.ControlPointLevel = controlPointLevel;

                object isControlPoint = row.Cells["控制点☆"]?.Value;
                if (isControlPoint != null && isControlPoint != DBNull.Value && TryReadCell(isControlPoint, out bool controlPoint))
                    plc2.IsControlPoint = controlPoint;

                // The demand was shown rounded to F0, so likewise only an edited demand is written.
                object demandVal = row.Cells["三级供水B需水量"]?.Value;
                if (station3 != null && demandVal != null && demandVal != DBNull.Value
                    && demandVal.ToString() != station3.ZoneWaterUsage.ToString("F0") && TryReadCell(demandVal, out double demand))
                    station3.ZoneWaterUsage = demand;
            }
            // The message appears even if every row was skipped and nothing was written.
            MessageBox.Show("已写入设备树");
        }

        /// <summary>A cell as the fill left it, or text typed into it that parses.</summary>
        private static bool TryReadCell(object value, out double number)
        {
            // A value the fill stored as a double is used as is. Text such as "12.5" is parsed
            // with the current culture, and text like "abc" returns false with 0.
            if (value is double filled) { number = filled; return true; }
            return double.TryParse(Convert.ToString(value), out number);
        }

        private static bool TryReadCell(object value, out bool flag)
        {
            // A stored bool is used directly. Typed text must be "true" or "false" in any letter
            // case; "1" or "yes" return false.
            if (value is bool filled) { flag = filled; return true; }
            return bool.TryParse(Convert.ToString(value), out flag);
        }

        // ======================= 颜色常量 =======================
        private static readonly Color RunningColor = Color.FromArgb(32, 144, 255);
        private static readonly Color StoppedColor = Color.FromArgb(45, 45, 45);
        private static readonly Color BackgroundBlue = Color.FromArgb(16, 61, 125);

        /// <summary>
        /// A static resource manager for Form116, shared by all instances of the form.
        /// </summary>
        private static readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(Form116));


        private void textBox4_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The second-level stations are recalculated before the deep-well PLC pass, and the grid
        /// is refreshed last, so it shows the results of both passes.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            Stopwatch timeCalculator = Stopwatch.StartNew();
            Station_Gaoerji.UpdateStationData_Plan_Auto();
            timeCalculator.Stop();
            
            Debug.WriteLine($"高二级耗时: {timeCalculator.ElapsedMilliseconds} ms");
            // Restart sets the elapsed time back to zero before the second pass. The second log
            // line therefore covers only the deep-well run.
            timeCalculator.Restart();
            Station_Shenjing_PLC_2.RunAcrossAllSlices();
            timeCalculator.Stop();
            
            Debug.WriteLine($"深井耗时: {timeCalculator.ElapsedMilliseconds} ms");

            button2_Click(sender, e);
        }

        private enum FocusTarget
        {
            None,
            GroupBox1,
            TreeView1
        }
    }
}

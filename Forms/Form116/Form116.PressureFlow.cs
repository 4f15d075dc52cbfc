/*
 * Fills six pressure/flow text boxes and a usage trend box from the time slices held in DataCube,
 * and runs the plan simulations on a button click. Each slice is read along the same path: first
 * company, first water factory, first PumpStationChain, then the first station of SecondLevel (as
 * Station_Gaoerji) or FirstLevel (as Station_Shenjing). LoadPressureFlowTextBoxes sends History,
 * Plan_A and Plan_B slices to GetPressureFlowText, except Plan_A[1], which goes to
 * GetPlan1PressureFlowText. Both formatters catch their own exceptions and return the error as
 * display text.
 */
using System.Diagnostics;
using MelleTra.Models;
using System.Runtime.Versioning;
using System.Windows.Forms;

namespace MelleTra.Forms.Form116
{
    /// <summary>
    /// 展示字段
    /// </summary>
    public partial class Form116 : Form
    {
        #region 更新压力流量文本框

        /// <summary>
        /// 更新压力流量文本框（6个文本框显示高二级泵站数据）
        /// </summary>
        private void LoadPressureFlowTextBoxes()
        {
            // Indexing History or Plan_A/Plan_B with fewer than two slices throws here, and the
            // catch then overwrites all six boxes, including any already filled.
            try
            {
                // 历史[0-1]：使用 DataCube.History
                textBoxH0.Text = GetPressureFlowText(DataCube.History[0], "History[0]");
                textBoxH1.Text = GetPressureFlowText(DataCube.History[1], "History[1]");

                // Plan_A[0-1]：使用 DataCube.Future.Plan_A
                textBoxP0.Text = GetPressureFlowText(DataCube.Future.Plan_A[0], "Plan_A[0]");
                // Plan_A[1] uses its own formatter, which combines its own flow and pressure with
                // data read from Plan_A[0].
                textBoxP1.Text = GetPlan1PressureFlowText();

                // Plan_B[0-1]：使用 DataCube.Future.Plan_B
                Station_Gaoerji stationB0 = DataCube.Future.Plan_B[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                textBoxB0.Text = GetPressureFlowText(DataCube.Future.Plan_B[0], "Plan_B[0]");
                textBoxB1.Text = GetPressureFlowText(DataCube.Future.Plan_B[1], "Plan_B[1]");
            }
            catch (Exception ex)
            {
                // Debug.WriteLine is compiled only into DEBUG builds, so Release builds show only
                // the box text.
                Debug.WriteLine($"[LoadPressureFlowTextBoxes] 更新失败: {ex.Message}");
                textBoxH0.Text = "数据加载失败";
                textBoxH1.Text = "数据加载失败";
                textBoxP0.Text = "数据加载失败";
                textBoxP1.Text = "数据加载失败";
                textBoxB0.Text = "数据加载失败";
                textBoxB1.Text = "数据加载失败";
            }
        }

        /// <summary>
        /// 获取时间切片的压力流量文本 - 包含供水强度数据
        /// 直接传入 BaseTimeSlice 和 sliceName 参数进行文本拼接
        /// </summary>
        /// <param name="slice">时间切片对象</param>
        /// <param name="sliceName">切片名称（用于显示）</param>
        /// <returns>格式化后的字符串: [sliceName] [时间] [工况] [流量] [压力] [供水强度]</returns>
        private string GetPressureFlowText(BaseTimeSlice slice, string sliceName)
        {
            // A null slice gives a two-line "name / no data" text instead of an exception.
            if (slice == null) return $"{sliceName}\r\n无数据";

            try
            {
                // The ?. and ?[0] steps yield null for a null link or a station of another type,
                // which the check below reports. An empty list at any level still throws, and the
                // catch at the end turns that into an error text.
                Station_Gaoerji station = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                PumpStationChain chain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                WaterPoolBase gaoErjiPool = chain?.WaterPools?.GaoErji0;
                if (station == null) return $"{sliceName}\r\n未找到高二级泵站";

                // Uses 24-hour time, so a slice at 2:05 pm shows as 14:05.
                string timeStr = slice.DataTime.ToString("HH:mm");
                double shenjingFlow;
                string shenjingWorkStatus;
                bool shenjingIsOutletFlowRateAbnormal;

                // The branch is chosen by exact string comparison, so only the names "Plan_A[1]"
                // and "Plan_B[1]" read the Station_Shenjing from Plan_A[0]. Every other name reads
                // it from the slice itself.
                if (sliceName == "Plan_A[1]" || sliceName == "Plan_B[1]")
                {
                    Station_Shenjing station1 = DataCube.Future.Plan_A[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
                    shenjingFlow = station1?.OutletFlowRate ?? 0;
                    shenjingWorkStatus = station1?.Combo ?? "-";
                    shenjingIsOutletFlowRateAbnormal = station1?.IsOutletFlowRateAbnormal ?? false;
                }
                else
                {
                    Station_Shenjing station1 = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
                    shenjingFlow = station1?.OutletFlowRate ?? 0;
                    shenjingWorkStatus = station1?.Combo ?? "-";
                    shenjingIsOutletFlowRateAbnormal = station1?.IsOutletFlowRateAbnormal ?? false;
                }

                double flowRate = station.OutletFlowRate;
                double pressure = station.OutletPressure;
                string workStatus = station.Combo ?? "-";
                bool IsOutletFlowRateAbnormal = station.IsOutletFlowRateAbnormal;
                double s0 = station.S0;
                double r = station.R;
                // A missing chain or pool falls back to 0, which prints as 0.000 MPa instead of an
                // error.
                double endPressure = chain?.SecondLevelEndPressure ?? 0;
                double poolLevel = gaoErjiPool?.LiquidLevel ?? 0;
                double LiquidLevelCha = gaoErjiPool?.LiquidLevelChange ?? 0;

                // Flow is rounded to a whole number and right-aligned in 6 characters, so 1234.6
                // shows as "  1235". Pressure keeps 3 decimals, so 0.4 shows as " 0.400", and R
                // keeps 10. The \r\n breaks are what a multiline TextBox needs.
                return $"{sliceName} ({timeStr})\r\n" +
                          $"──────────────────────\r\n" +
                       $"高二级工况: {workStatus,-6}\r\n" +
                      $"高二级流量: {flowRate,6:F0} m³/h\r\n" +
                    $"是否在换车中: {(IsOutletFlowRateAbnormal ? "是" : "否"),-4}\r\n" +
                           $"高二级压力: {pressure,6:F3} MPa\r\n" +
                                $"末端压力: {endPressure,6:F3} MPa\r\n" +
                                 $"供水强度: {r,6:F10}\r\n";
            }
            catch (Exception ex)
            {
                return $"{sliceName}\r\n数据错误: {ex.Message}";
            }
        }

        /// <summary>
        /// 获取 Plan_A[1] 的预测数据文本
        /// </summary>
        private string GetPlan1PressureFlowText()
        {
            // Both Plan_A[1] and Plan_A[0] must exist, because the combo and the deep-well lines
            // come from Plan_A[0].
            BaseTimeSlice slice = DataCube.Future.Plan_A[1];
            BaseTimeSlice slice_a = DataCube.Future.Plan_A[0];
            if (slice == null || slice_a == null) return "Plan_A[1]\r\n无数据";

            try
            {
                Station_Gaoerji station = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                Station_Shenjing station1 = slice_a?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
                Station_Gaoerji station_a = slice_a?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                PumpStationChain chain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                // Only the Plan_A[1] Station_Gaoerji is required. If a Plan_A[0] station is
                // missing, its fields print as "-" or 0.
                if (station == null) return "Plan_A[1]\r\n未找到高二级泵站";

                string timeStr = slice.DataTime.ToString("HH:mm");

                return $"Plan_A[1] ({timeStr})预测数据\r\n" +
                                       $"──────────────────────\r\n" +
                                       $"高二级工况: {station_a?.Combo ?? "-",-6}\r\n" +
                                       $"高二级流量: {station.OutletFlowRate,6:F0} m³/h\r\n" +
                                       $"\r\n" +
                                       $"高二级压力: {station.OutletPressure,6:F3} MPa\r\n" +
                                             $"──────────────────────\r\n" +

                                       $"深井工况  : {station1?.Combo ?? "-",-6}\r\n" +
                                       $"深井流量  : {station1?.OutletFlowRate ?? 0,6:F0} m³/h\r\n";
            }
            catch (Exception ex)
            {
                // Like the general formatter, this returns the failure as box text so the other
                // boxes still load.
                return $"Plan_A[1]\r\n数据错误: {ex.Message}";
            }
        }

        #endregion



        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        #region 新 3日趋势更新

        private void textBox3_TextChanged(object sender, EventArgs e)
        {
            try
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendLine("时间\t历史\tPlan(昨+3日)\tPlan(纯昨天)\tPlan(去年)");
                // The loop covers indices 0 to 30 inclusive, giving up to 31 rows. ?[i] guards
                // only a null collection, so fewer than 31 slices throws, and the catch replaces
                // the whole table with the message.
                for (int i = 0; i <= 30; i++)
                {
                    var hs = DataCube.History?[i];
                    var pe = DataCube.Future.Plan_E?[i];

                    PumpStationChain hsC = hs?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    PumpStationChain peC = pe?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];

                    var hsStation = hsC?.SecondLevel?.Stations?[0] as Station_Gaoerji;
                    var peStation = peC?.SecondLevel?.Stations?[0] as Station_Gaoerji;

                    // 如果两个都没有，跳过（不写这一行）
                    if (hsStation == null && peStation == null) continue;

                    // When only one side has a station, the other side's columns print 0 instead
                    // of being left blank.
                    var historyUsage = hsStation?.ZoneWaterUsage ?? 0;
                    var planUsage = peStation?.ZoneWaterUsage ?? 0;
                    var planUsageB = peStation?.ZoneWaterUsage_B ?? 0;
                    var planUsageC = peStation?.ZoneWaterUsage_C ?? 0;

                    // The time column comes from the Plan_E slice and is blank when pe is null. It
                    // uses month-day and 24-hour time, and F0 rounds each usage to a whole number.
                    sb.AppendLine($"{pe?.DataTime:MM-dd HH:mm}\t{historyUsage:F0}\t{planUsage:F0}\t{planUsageB:F0}\t{planUsageC:F0}");
                }
                textBox3.Text = sb.ToString();
            }
            catch (Exception ex)
            {
                textBox3.Text = "异常: " + ex.Message;
            }
        }

        #endregion



        /// <summary>
        /// Runs Station_Gaoerji.UpdateStationData_Plan_Auto, then
        /// Station_Shenjing_PLC_1.RunAcrossAllSlices, then 工艺流程图更新, so the redraw happens after
        /// both updates.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //模拟预测
            //激活其他泵站
            Station_Gaoerji.UpdateStationData_Plan_Auto();
            //激活深井
            Station_Shenjing_PLC_1.RunAcrossAllSlices();
            工艺流程图更新();
        }

        private void panel7_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose (disposing true). base.Dispose
            // runs in every case so the Form releases its own handle.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Handles clicks and refreshes on a flow-diagram form. It toggles pump units in the selected time
 * slice, shows data objects in propertyGrid1, and draws pool liquid levels as progress bars,
 * three-value text boxes and trend arrows. Every handler reads the slice name from comboBox_时间切片,
 * resolves it with TimeResolver.GetSlice, and walks
 * Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0] to reach pools or stations. Earlier
 * slices are named by GetOffsetSliceName, which adds an offset to the bracketed index. Slices
 * whose names start with "History" refuse edits. The remaining members set focus backgrounds and
 * control styles, and reload charts, grid and property lists when the slice or base time changes.
 */
using MelleTra.Initialization;
using System.Diagnostics;
using System.Windows.Forms;
using MelleTra.DataResolver;
using MelleTra.Models;
using System.Windows.Forms.DataVisualization.Charting;

namespace MelleTra.Forms.Form116;

public partial class Form116 : Form
{
    // --- 输送泵机组状态数据面板 ---

    /// <summary>
    /// Label_3201点击事件：Toggle 机组1状态（lanmelio1#）
    /// </summary>
    private void label_3201_Click(object sender, EventArgs e)
    {
        // The slice is identified only by the combo box text, so every later lookup in this
        // handler uses this same name.
        string 时空切片名称 = comboBox_时间切片.Text;
        // Any name beginning with "History" is read-only. Returning here, before the toggle,
        // leaves the data and the label colour untouched.
        if (时空切片名称.StartsWith("History"))
        {
            MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Order matters: the unit is toggled first, so the recolouring reads the new IsRunning
        // state. Then the diagram and grid are redrawn from the changed data. Index 0 pairs with
        // label_3201.
        Toggle_Qinjiagang_UnitState(时空切片名称, 0);
        Update_Qinjiagang_UnitStatusColor(label_3201, 0, 时空切片名称);
        工艺流程图更新();
        RefreshPropertyGrid();
    }

    /// <summary>
    /// Label_3202点击事件：Toggle 机组2状态（lanmelio2#）
    /// </summary>
    private void label_3202_Click(object sender, EventArgs e)
    {
        string 时空切片名称 = comboBox_时间切片.Text;
        if (时空切片名称.StartsWith("History"))
        {
            MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Same sequence as label_3201_Click, for unit index 1 and label_3202.
        Toggle_Qinjiagang_UnitState(时空切片名称, 1);
        Update_Qinjiagang_UnitStatusColor(label_3202, 1, 时空切片名称);
        工艺流程图更新();
        RefreshPropertyGrid();
    }

    /// <summary>
    /// Label_3203点击事件：Toggle 机组3状态（lanmelio3#）
    /// </summary>
    private void label_3203_Click(object sender, EventArgs e)
    {
        string 时空切片名称 = comboBox_时间切片.Text;
        if (时空切片名称.StartsWith("History"))
        {
            MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Same sequence for unit index 2 and label_3203.
        Toggle_Qinjiagang_UnitState(时空切片名称, 2);
        Update_Qinjiagang_UnitStatusColor(label_3203, 2, 时空切片名称);
        工艺流程图更新();
        RefreshPropertyGrid();
    }

    /// <summary>
    /// 刷新输送泵机组状态显示
    /// </summary>
    private void Refresh_Qinjiagang_UnitStatus()
    {
        // Read-only refresh of all three labels, so it needs no History check. Indices 0, 1 and 2
        // map to labels 3201, 3202 and 3203.
        string 时空切片名称 = comboBox_时间切片.Text;
        Update_Qinjiagang_UnitStatusColor(label_3201, 0, 时空切片名称);
        Update_Qinjiagang_UnitStatusColor(label_3202, 1, 时空切片名称);
        Update_Qinjiagang_UnitStatusColor(label_3203, 2, 时空切片名称);
    }
    
    /// <summary>
    /// Label_3290点击事件：单击显示覃家岗集中供泵站的PropertyGrid信息
    /// 三级供水泵站Stations索引1对应覃家岗集中供泵站
    /// </summary>
    private void label_3290_Click(object sender, EventArgs e)
    {
        string 时空切片名称 = comboBox_时间切片.Text;
        
        // The `?.` and `?[ ]` operators turn a null link into null. An index past the end of a
        // list is not covered by them.
        var 时空切片 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
        // 从 ThirdLevel 获取覃家岗泵站
        var 覃家岗泵站 = 时空切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1];

        // A null at any link, including the slice itself, clears the grid and shows a message
        // instead of leaving the previous object selected.
        if (覃家岗泵站 != null)
        {
            propertyGrid1.SelectedObject = 覃家岗泵站;
        }
        else
        {
            propertyGrid1.SelectedObject = null;
            MessageBox.Show("未找到覃家岗泵站数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// 更新高二级液位并显示上一级和上二级液位
    /// </summary>
    private void Update_Gaoerji_WaterLevel_h0Display()
    {
        // Fills textBox_2001 with three GaoErji0 levels: the current slice, and the slices at
        // index offsets 1 and 2.
        string 当前切片名 = comboBox_时间切片.Text;
        string 上1切片名 = GetOffsetSliceName(当前切片名, offset: 1);
        string 上2切片名 = GetOffsetSliceName(当前切片名, offset: 2);

        var 当前切片 = MelleTra.DataResolver.TimeResolver.GetSlice(当前切片名);
        var 上1切片 = MelleTra.DataResolver.TimeResolver.GetSlice(上1切片名);
        var 上2切片 = MelleTra.DataResolver.TimeResolver.GetSlice(上2切片名);

        var 高二级当前 = 当前切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;
        var 高二级上1 = 上1切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;
        var 高二级上2 = 上2切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;

        // A missing slice or pool prints 0.00. For example, levels 2.5, 2.48 and a missing third
        // give "2.50  2.48  0.00", separated by two spaces.
        textBox_2001.Text = $"{(高二级当前?.LiquidLevel ?? 0.0):F2}  {(高二级上1?.LiquidLevel ?? 0.0):F2}  {(高二级上2?.LiquidLevel ?? 0.0):F2}";
    }

    /// <summary>
    /// 获取偏移后的切片名称
    /// </summary>
    private string GetOffsetSliceName(string 当前切片名, int offset)
    {
        // Only the History[ and Plan_A[ through Plan_F[ prefixes are recognised. The prefix and
        // every "]" are stripped, the rest is parsed as an int and the offset is added. For
        // example, "Plan_B[3]" with offset 2 becomes "Plan_B[5]". A non-numeric index makes
        // int.Parse throw FormatException. The returned name may point past the last slice, and
        // callers handle whatever GetSlice returns through null-conditional access.
        if (当前切片名.StartsWith("History["))
        {
            int 当前索引 = int.Parse(当前切片名.Replace("History[", "").Replace("]", ""));
            return $"History[{当前索引 + offset}]";
        }
        if (当前切片名.StartsWith("Plan_A["))
        {
            int 当前索引 = int.Parse(当前切片名.Replace("Plan_A[", "").Replace("]", ""));
            return $"Plan_A[{当前索引 + offset}]";
        }
        if (当前切片名.StartsWith("Plan_B["))
        {
            int 当前索引 = int.Parse(当前切片名.Replace("Plan_B[", "").Replace("]", ""));
            return $"Plan_B[{当前索引 + offset}]";
        }
        if (当前切片名.StartsWith("Plan_C["))
        {
            int 当前索引 = int.Parse(当前切片名.Replace("Plan_C[", "").Replace("]", ""));
            return $"Plan_C[{当前索引 + offset}]";
        }
        if (当前切片名.StartsWith("Plan_D["))
        {
            int 当前索引 = int.Parse(当前切片名.Replace("Plan_D[", "").Replace("]", ""));
            return $"Plan_D[{当前索引 + offset}]";
        }
        if (当前切片名.StartsWith("Plan_E["))
        {
            int 当前索引 = int.Parse(当前切片名.Replace("Plan_E[", "").Replace("]", ""));
            return $"Plan_E[{当前索引 + offset}]";
        }
        if (当前切片名.StartsWith("Plan_F["))
        {
            int 当前索引 = int.Parse(当前切片名.Replace("Plan_F[", "").Replace("]", ""));
            return $"Plan_F[{当前索引 + offset}]";
        }
        // Any other name comes back unchanged. The "offset" slice is then the current one, so the
        // three displayed levels match and the arrows show "=".
        return 当前切片名;
    }

    /// <summary>
    /// 更新高二级液位箭头标签
    /// </summary>
    private void Update_Gaoerji_LiquidLevelArrows()
    {
        // label2009 compares offset 1 with the current slice, and label2010 compares offset 2 with
        // offset 1. For example, current 2.40 and offset-1 2.55 give a difference of +0.15, which
        // shows "↑".
        string 当前切片名 = comboBox_时间切片.Text;

        // 当前（时刻0）水位
        double 当前水位 = GetWaterLevel_Gaoerji(当前切片名);
        
        // 上1（时刻-1 = 前切片）水位
        double 上1水位 = GetWaterLevel_Gaoerji(GetOffsetSliceName(当前切片名, offset: 1));
        
        // 上2（时刻-2 = 前前切片）水位
        double 上2水位 = GetWaterLevel_Gaoerji(GetOffsetSliceName(当前切片名, offset: 2));

        // 更新label2009: 上一级高二级液位（当前 → 前1个切片）
        label2009.Text = GetArrow_Gaoerji(上1水位 - 当前水位);
        
        // 更新label2010: 上二级液位（前1个切片 → 前2个切片）
        label2010.Text = GetArrow_Gaoerji(上2水位 - 上1水位);
    }

    /// <summary>
    /// 根据差值获取箭头符号
    /// </summary>
    private string GetArrow_Gaoerji(double change)
    {
        // Exact comparison: equal levels, or two missing levels both read as 0.0, give "=". A NaN
        // difference fails both tests and also gives "=".
        if (change > 0) return "↑";
        if (change < 0) return "↓";
        return "=";
    }

    /// <summary>
    /// 从时空切片中安全获取高二级液位
    /// </summary>
    private double GetWaterLevel_Gaoerji(string 切片名)
    {
        // A missing slice or pool returns 0.0, which cannot be told apart from a real zero level.
        // Arrows against a missing slice therefore compare with 0.
        var 高二级 = MelleTra.DataResolver.TimeResolver.GetSlice(切片名)?
            .Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;
        return 高二级?.LiquidLevel ?? 0.0;
    }
    
    /// <summary>
    /// 更新高二级h0的色条显示
    /// </summary>
    private void Update_Gaoerji_WaterLevel_h0()
    {
        // Shows the current slice's GaoErji0 level on a fixed 0 to 3.8 scale. If the slice or pool
        // is missing, the bar keeps whatever value it last showed.
        string 时空切片名称 = comboBox_时间切片.Text;
        var 时空切片 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
        if (时空切片 == null) return;

        var 水池系统 = 时空切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools;

        if (水池系统?.GaoErji0 != null)
        {
            customProgressBar_H0.MinimumValue = 0;
            customProgressBar_H0.MaximumValue = 3.8;
            customProgressBar_H0.Value = 水池系统.GaoErji0.LiquidLevel;
        }
    }

    /// <summary>
    /// 更新高二级h1的色条显示
    /// </summary>
    private void Update_Gaoerji_WaterLevel_h1()
    {
        // Same as the h0 bar but draws customProgressBar1 from the slice at offset 1, on the same
        // 0 to 3.8 scale.
        string 时空切片名称 = comboBox_时间切片.Text;
        string 上一切片名称 = GetOffsetSliceName(时空切片名称, offset: 1);
        var 水池切片 = MelleTra.DataResolver.TimeResolver.GetSlice(上一切片名称);
        if (水池切片 == null) return;
        var 水池系统 = 水池切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools;
        if (水池系统?.GaoErji0 != null)
        {
            customProgressBar1.MinimumValue = 0;
            customProgressBar1.MaximumValue = 3.8;
            customProgressBar1.Value = 水池系统.GaoErji0.LiquidLevel;
        }
    }

    private void customProgressBar1_Click(object sender, EventArgs e)
    {
        // Selects the GaoErji0 pool of the slice named in the combo box. A null anywhere in the
        // path sets the grid to null, with no message.
        propertyGrid1.SelectedObject = MelleTra.DataResolver.TimeResolver.GetSlice(comboBox_时间切片.Text)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;
    }
    
    // --- 泵站机组状态数据面板 ---

    /// <summary>
    /// 切换机组状态（1#-4#机组）
    /// </summary>
    private void Toggle_Shenjing_UnitState(string 时空切片名称, int 机组索引)
    {
        // The first FirstLevel station is cast with `as`. A null path or a station of another type
        // logs an error and leaves all data unchanged.
        var 泵站 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?
            .WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;

        if (泵站 == null)
        {
            System.Diagnostics.Debug.WriteLine("[ERROR] 无法将泵站转换为 Station_Shenjing 类，请检查数据复制逻辑。");
            return;
        }

        // An index equal to or above UnitList.Count is ignored silently, with no log.
        if (泵站.UnitList != null && 机组索引 < 泵站.UnitList.Count)
        {
            var 机组数据 = 泵站.UnitList[机组索引];
            // After flipping IsRunning, RefreshComboFromUnitList re-derives the station's Combo
            // from the unit list, so the logged Combo reflects the toggle.
            机组数据.IsRunning = !机组数据.IsRunning;
            泵站.RefreshComboFromUnitList();
            System.Diagnostics.Debug.WriteLine($"[SUCCESS] 深井机组 {机组索引} 切换成功，当前工况: {泵站.Combo}");
        }
    }

    /// <summary>
    /// 指定机组数据变化后，刷新 PropertyGrid 显示
    /// </summary>
    private void Refresh_Shenjing_PropertyGridForUnit(int 机组索引, string 时空切片名称)
    {
        // If the unit is not found, the grid keeps its current selection rather than being
        // cleared.
        var 机组数据 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?
            .WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[机组索引];
        
        if (机组数据 != null)
        {
            propertyGrid1.SelectedObject = 机组数据;
        }
    }
    
    /// <summary>
    /// 更新机组状态标签的背景颜色
    /// </summary>
    private void Update_Shenjing_UnitStatusColor(Label label, int 机组索引, string 时空切片名称)
    {
        var 机组数据 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?
            .WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[机组索引];
        
        // `== true` treats a missing unit or slice as stopped, so the label gets StoppedColor
        // instead of throwing.
        label.BackColor = 机组数据?.IsRunning == true ? RunningColor : StoppedColor;
        label.ForeColor = Color.White;
        // The grid is redrawn so that a selected unit or station shows the state just toggled.
        RefreshPropertyGrid();
    }

    /// <summary>
    /// 刷新机组状态显示
    /// </summary>
    private void Refresh_Shenjing_UnitStatus()
    {
        // Labels 1101 to 1104 map to unit indices 0 to 3. Each call also refreshes the grid, so
        // one refresh here redraws it four times.
        string 时空切片名称 = comboBox_时间切片.Text;
        Update_Shenjing_UnitStatusColor(label_1101, 0, 时空切片名称);
        Update_Shenjing_UnitStatusColor(label_1102, 1, 时空切片名称);
        Update_Shenjing_UnitStatusColor(label_1103, 2, 时空切片名称);
        Update_Shenjing_UnitStatusColor(label_1104, 3, 时空切片名称);
    }

    /// <summary>
    /// Label_101点击事件：Toggle 机组1状态（1#机组）
    /// </summary>
    private void label_101_Click(object sender, EventArgs e)
    {
        // The grid refresh runs before the History check, so on tab 0 it happens even when the
        // edit is then refused.
        string 时空切片名称 = comboBox_时间切片.Text;
        
        // 只有当在“水厂工艺流程图”TAB时才刷新PropertyGrid
        if (tabControl1.SelectedIndex == 0)
        {
            RefreshPropertyGrid();
        }
        
        if (时空切片名称.StartsWith("History"))
        {
            MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // The toggle and recolour run for unit index 0. Update_Shenjing_UnitStatusColor also
        // refreshes the grid, this time after the change.
        Toggle_Shenjing_UnitState(时空切片名称, 0);
        Update_Shenjing_UnitStatusColor(label_1101, 0, 时空切片名称);
        // 机组Toggle 完成后，需要刷新 ComboBox 显示（根据新的 UnitList 状态）
        var 泵站 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
        // The station is found again through the same path and cast. Combo is re-derived from the
        // current UnitList only when the cast succeeds, before the diagram is redrawn.
        if (泵站 != null)
        {
            泵站.RefreshComboFromUnitList();
        }
        工艺流程图更新();
    }

    /// <summary>
    /// Label_102点击事件：Toggle 机组2状态（2#机组）
    /// </summary>
    private void label_102_Click(object sender, EventArgs e)
    {
        // Same sequence as label_101_Click, for unit index 1 and label_1102.
        string 时空切片名称 = comboBox_时间切片.Text;
        
        // 只有当在“水厂工艺流程图”TAB时才刷新PropertyGrid
        if (tabControl1.SelectedIndex == 0)
        {
            RefreshPropertyGrid();
        }
        
        if (时空切片名称.StartsWith("History"))
        {
            MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        Toggle_Shenjing_UnitState(时空切片名称, 1);
        Update_Shenjing_UnitStatusColor(label_1102, 1, 时空切片名称);
        // 机组Toggle 完成后，需要刷新 ComboBox 显示（根据新的 UnitList 状态）
        var 泵站 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
        if (泵站 != null)
        {
            泵站.RefreshComboFromUnitList();
        }
        工艺流程图更新();
    }

    /// <summary>
    /// Label_103点击事件：Toggle 机组3状态（3#机组）
    /// </summary>
    private void label_103_Click(object sender, EventArgs e)
    {
        // Same sequence for unit index 2 and label_1103.
        string 时空切片名称 = comboBox_时间切片.Text;
        
        // 只有当在“水厂工艺流程图”TAB时才刷新PropertyGrid
        if (tabControl1.SelectedIndex == 0)
        {
            RefreshPropertyGrid();
        }
        
        if (时空切片名称.StartsWith("History"))
        {
            MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        Toggle_Shenjing_UnitState(时空切片名称, 2);
        Update_Shenjing_UnitStatusColor(label_1103, 2, 时空切片名称);
        // 机组Toggle 完成后，需要刷新 ComboBox 显示（根据新的 UnitList 状态）
        var 泵站 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
        if (泵站 != null)
        {
            泵站.RefreshComboFromUnitList();
        }
        工艺流程图更新();
    }

    /// <summary>
    /// Label_104点击事件：Toggle 机组4状态（4#机组）
    /// </summary>
    private void label_104_Click(object sender, EventArgs e)
    {
        // Same sequence for unit index 3 and label_1104.
        string 时空切片名称 = comboBox_时间切片.Text;
        
        // 只有当在“水厂工艺流程图”TAB时才刷新PropertyGrid
        if (tabControl1.SelectedIndex == 0)
        {
            RefreshPropertyGrid();
        }
        
        if (时空切片名称.StartsWith("History"))
        {
            MessageBox.Show("历史数据只读，不能修改。请先复制到计划切片后再操作。", "提示", 
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        Toggle_Shenjing_UnitState(时空切片名称, 3);
        Update_Shenjing_UnitStatusColor(label_1104, 3, 时空切片名称);
        // 机组Toggle 完成后，需要刷新 ComboBox 显示（根据新的 UnitList 状态）
        var 泵站 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0] as Station_Shenjing;
        if (泵站 != null)
        {
            泵站.RefreshComboFromUnitList();
        }
        工艺流程图更新();
    }
    
    /// <summary>
    /// Label1007点击事件：单击显示泵站信息（PropertyGrid）
    /// </summary>
    private void label1007_Click(object sender, EventArgs e)
    {
        // Unlike the toggle path, no cast is made here. Whatever object is first in
        // FirstLevel.Stations is shown.
        string 时空切片名称 = comboBox_时间切片.Text;
        
        // 通过 TimeResolver 获取泵站对象
        var 泵站 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0];
        
        if (泵站 != null)
        {
            propertyGrid1.SelectedObject = 泵站;
        }
        else
        {
            propertyGrid1.SelectedObject = null;
            MessageBox.Show("未找到深井泵站数据", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// 更新河道水位标签文本显示为"xxx m"格式
    /// </summary>
    private void Update_Shenjing_RiverWaterLevel()
    {
        // RiverWaterLevel is nullable. A value is shown with two decimals and " m", for example
        // 171.456 shows as "171.46 m".
        string 时空切片名称 = comboBox_时间切片.Text;
        var 时空切片 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
        var 水厂 = 时空切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0];
        
        // 从泵站链获取河道水位
        var 河道水位 = 水厂?.PumpStationChain?[0]?.RiverWaterLevel;
        if (河道水位.HasValue)
        {
            label1008.Text = $"{河道水位.Value:F2} m";
        }
        else
        {
            // When the level or any link on the path is null, this fixed text is shown instead.
            label1008.Text = "170.00 m"; // 默认值
        }
    }
    
    /// <summary>
    /// 更新三级泵站高进液位 Progress 条（customProgressBar2）
    /// 从 WaterPoolSystem.ThirdLevel0.LiquidLevel 读取数据
    /// </summary>
    private void Update_ThirdLevel_WaterLevel()
    {
        // Shows ThirdLevel0 of the current slice on a fixed 0 to 4.0 scale. The bar is left
        // unchanged when the pool is missing.
        string 时空切片名称 = comboBox_时间切片.Text;
        
        // 通过 TimeResolver 获取时空切片对象
        var 时空切片 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
        
        // 从 WaterPools 获取三级泵站池（ThirdLevel0）
        var 水池系统 = 时空切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools;
        
        if (水池系统?.ThirdLevel0 != null)
        {
            customProgressBar2.MinimumValue = 0.0;
            customProgressBar2.MaximumValue = 4.0;
            customProgressBar2.Value = 水池系统.ThirdLevel0.LiquidLevel;
        }
    }

    /// <summary>
    /// customProgressBar2点击事件：在PropertyGrid中显示三级泵站池信息
    /// </summary>
    private void customProgressBar2_Click(object sender, EventArgs e)
    {
        // A missing pool selects null, which clears the grid without a message.
        string 时空切片名称 = comboBox_时间切片.Text;

        // 通过 TimeResolver 获取时空切片对象并设置PropertyGrid
        var 时空切片 = MelleTra.DataResolver.TimeResolver.GetSlice(时空切片名称);
        var 水池系统 = 时空切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools;
        propertyGrid1.SelectedObject = 水池系统?.ThirdLevel0;
    }
    
    /// <summary>
    /// 更新三级进液位显示
    /// 第一个显示：当前切片 ThirdLevel0 LiquidLevel/h0
    /// 第二个显示：上一切片 ThirdLevel0 LiquidLevel/h1
    /// 第三个显示：上上切片 ThirdLevel0 LiquidLevel/h2
    /// </summary>
    private void Update_ThirdLevel_WaterLevelDisplay()
    {
        // Same pattern as the GaoErji0 display, for ThirdLevel0 into textBox_3001, with 0.00 for
        // any missing slice.
        string 当前切片名 = comboBox_时间切片.Text;
        string 上1切片名 = GetOffsetSliceName(当前切片名, offset: 1);
        string 上2切片名 = GetOffsetSliceName(当前切片名, offset: 2);

        var 当前切片 = MelleTra.DataResolver.TimeResolver.GetSlice(当前切片名);
        var 上1切片 = MelleTra.DataResolver.TimeResolver.GetSlice(上1切片名);
        var 上2切片 = MelleTra.DataResolver.TimeResolver.GetSlice(上2切片名);

        var 三级当前 = 当前切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.ThirdLevel0;
        var 三级上1 = 上1切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.ThirdLevel0;
        var 三级上2 = 上2切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.ThirdLevel0;

        textBox_3001.Text = $"{(三级当前?.LiquidLevel ?? 0.0):F2}  {(三级上1?.LiquidLevel ?? 0.0):F2}  {(三级上2?.LiquidLevel ?? 0.0):F2}";
    }

    /// <summary>
    /// 更新箭头标签
    /// label3009: 上一级三级液位（当前切片 vs 上1切片）
    /// label3010: 上二级三级液位（上1切片 vs 上2切片）
    /// </summary>
    private void Update_ThirdLevel_LiquidLevelArrows()
    {
        // label3009 compares offset 1 with the current slice, and label3010 compares offset 2 with
        // offset 1, using the same sign rule as the GaoErji arrows.
        string 当前切片名 = comboBox_时间切片.Text;

        // 当前（时刻0）三级水位
        double 当前水位 = GetWaterLevel_ThirdLevel(当前切片名);
        
        // 上1（时刻-1 = 前切片）三级水位
        double 上1水位 = GetWaterLevel_ThirdLevel(GetOffsetSliceName(当前切片名, offset: 1));
        
        // 上2（时刻-2 = 前前切片）三级水位
        double 上2水位 = GetWaterLevel_ThirdLevel(GetOffsetSliceName(当前切片名, offset: 2));

        // 更新label3009: 上一级三级液位（当前 → 前1个切片）
        label3009.Text = GetArrow_ThirdLevel(上1水位 - 当前水位);
        
        // 更新label3010: 上二级三级液位（前1个切片 → 前2个切片）
        label3010.Text = GetArrow_ThirdLevel(上2水位 - 上1水位);
    }

    /// <summary>
    /// 从时空切片中安全获取三级泵站池液位（ThirdLevel0）
    /// </summary>
    private double GetWaterLevel_ThirdLevel(string 切片名)
    {
        // A missing slice or pool gives 0.0, which feeds the arrow comparisons as a real level
        // would.
        var 三级泵站池 = MelleTra.DataResolver.TimeResolver.GetSlice(切片名)?
            .Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.ThirdLevel0;
        return 三级泵站池?.LiquidLevel ?? 0.0;
    }

    /// <summary>
    /// 根据差值获取箭头符号
    /// </summary>
    private string GetArrow_ThirdLevel(double change)
    {
        // Same rule as GetArrow_Gaoerji: exact sign test, with "=" for zero or NaN.
        if (change > 0) return "↑";
        if (change < 0) return "↓";
        return "=";
    }

    // --- Focus Change 视觉反馈方法 ---

    private static Image _focusBlueImage, _focusGrayImage;
    /// <summary>
    /// Both properties read their image once and hand the same one out after that, so the panels
    /// share two images however often the focus moves. A missing resource falls back to a 50x50
    /// solid bitmap. A resource that is not an Image throws InvalidCastException, which
    /// SetFocusBackground catches.
    /// </summary>
    private static Image FocusBlueImage => _focusBlueImage ??= (Image)resources.GetObject("panel5.BackgroundImage") ?? CreateDefaultBlueImage();
    private static Image FocusGrayImage => _focusGrayImage ??= (Image)resources.GetObject("panel6.BackgroundImage") ?? CreateDefaultGrayImage();

    /// <summary>
    /// The Graphics object is disposed, but the bitmap is returned and then kept for good by the
    /// cached FocusBlueImage property.
    /// </summary>
    private static Image CreateDefaultBlueImage()
    {
        var bitmap = new Bitmap(50, 50);
        using (var g = Graphics.FromImage(bitmap))
        {
            g.Clear(BackgroundBlue);
        }
        return bitmap;
    }

    private static Image CreateDefaultGrayImage()
    {
        // Same as the blue fallback, filled with mid-grey 128,128,128.
        var bitmap = new Bitmap(50, 50);
        using (var g = Graphics.FromImage(bitmap))
        {
            g.Clear(Color.FromArgb(128, 128, 128));
        }
        return bitmap;
    }

    /// <summary>
    /// The two panels swap roles. Entering groupBox1 makes panel6 blue and panel5 grey, and
    /// entering treeView1 does the reverse. If loading an image throws, the `??=` assignment never
    /// completes, so the next call tries the resource again. Meanwhile the panels keep their
    /// earlier images.
    /// </summary>
    private void SetFocusBackground(FocusTarget target)
    {
        try
        {
            switch (target)
            {
                case FocusTarget.GroupBox1:
                    panel6.BackgroundImage = FocusBlueImage;
                    panel5.BackgroundImage = FocusGrayImage;
                    break;
                    
                case FocusTarget.TreeView1:
                    panel5.BackgroundImage = FocusBlueImage;
                    panel6.BackgroundImage = FocusGrayImage;
                    break;
                    
                case FocusTarget.None:
                    // 保持当前背景状态
                    break;
            }
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine("[SetFocusBackground] 切换失败: " + ex.Message);
        }
    }

    private void groupBox1_MouseEnter(object sender, EventArgs e)
    {
        SetFocusBackground(FocusTarget.GroupBox1);
    }

    /// <summary>
    /// Nothing is reset on leave, so the highlight from the last control entered stays until the
    /// other control is entered.
    /// </summary>
    private void groupBox1_MouseLeave(object sender, EventArgs e)
    {
        // 保持当前背景状态
    }

    private void treeView1_MouseEnter(object sender, EventArgs e)
    {
        SetFocusBackground(FocusTarget.TreeView1);
    }

    private void treeView1_MouseLeave(object sender, EventArgs e)
    {
        // Only logs, leaving both panels as they are.
        Debug.WriteLine("[treeView1_MouseLeave] 保持当前背景状态");
    }

    // --- UI 样式变化方法 ---

    private void SetButtonHoverStyle(Button button, bool isHover)
    {
        // A false isHover restores the system control colours rather than remembering the button's
        // earlier colours.
        if (isHover)
        {
            button.BackColor = Color.LightBlue;
            button.ForeColor = Color.DarkBlue;
        }
        else
        {
            button.BackColor = SystemColors.Control;
            button.ForeColor = SystemColors.ControlText;
        }
    }

    private void SetPanelGlowEffect(Panel panel, bool enable)
    {
        if (enable)
        {
            // A single fixed border serves as the glow, and disabling removes the border entirely.
            panel.BorderStyle = BorderStyle.FixedSingle;
        }
        else
        {
            panel.BorderStyle = BorderStyle.None;
        }
    }

    private void InitializeUIStyles()
    {
        try
        {
            // Each call adds these handlers again, and `+=` does not check for duplicates, so this
            // should run once per form.
            groupBox1.MouseEnter += groupBox1_MouseEnter;
            groupBox1.MouseLeave += groupBox1_MouseLeave;
            treeView1.MouseEnter += treeView1_MouseEnter;
            treeView1.MouseLeave += treeView1_MouseLeave;
            
            // FocusTarget.None changes neither panel, so both keep their designer images until the
            // mouse first enters one of the two controls.
            SetFocusBackground(FocusTarget.None);
            
            Debug.WriteLine("[InitializeUIStyles] UI样式初始化完成");
        }
        catch (Exception ex)
        {
            Debug.WriteLine("[InitializeUIStyles] 初始化失败: " + ex.Message);
        }
    }

    private void comboBox_时间切片_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A slice change reloads both charts and the grid. The pressure/flow text boxes reload
        // only while tab 1 is shown, and the diagram is redrawn last.
        LoadChart1CurrentCharts();
        LoadChart2CurrentCharts();
        LoadPropertyGrid1();
        if (tabControl1.SelectedIndex == 1)
        {
            LoadPressureFlowTextBoxes();
        }
        工艺流程图更新();
    }

    private void dateTimePicker_基准时间_ValueChanged(object sender, EventArgs e)
    {
        // The whole data set is rebuilt for the new base time first, so every loader after it
        // reads the new slices.
        Initialization.DataCube_Initializer.FullDataInitialize(dateTimePicker_基准时间.Value);
        LoadChart1CurrentCharts();
        LoadChart2CurrentCharts();
        // Yesterday's pressure series is loaded only while the checkbox is ticked.
        if (checkBox_昨日值.Checked)
            LoadChart2YesterdayPressureData();
        LoadPropertyGrid1();
        if (tabControl1.SelectedIndex == 1)
        {
            LoadPressureFlowTextBoxes();
        }
        工艺流程图更新();
    }

    private void LoadDevices()
    {
        // Only names on this allow-list are offered, kept in the order GetAllDeviceNames returns
        // them.
        comboBox_设备.Items.Clear();

        string[] 允许的设备 = new[] { "二级供水泵站", "一级供水泵站", "三级供水A泵站", "三级供水B泵站", "三级供水C泵站", "二级供水B泵站" };

        var devices = MelleTra.DataResolver.DeviceResolver.GetAllDeviceNames();
        foreach (string d in devices)
        {
            if (允许的设备.Contains(d)) comboBox_设备.Items.Add(d);
        }

        // "二级供水泵站" is preferred when present, otherwise the first item is used. With no allowed
        // devices, nothing is selected.
        if (comboBox_设备.Items.Count > 0)
        {
            comboBox_设备.SelectedItem = comboBox_设备.Items.Contains("二级供水泵站") ? "二级供水泵站" : comboBox_设备.Items[0];
        }
    }

    private void RefreshPropertyOptions()
    {
        comboBox_属性1.Items.Clear();

        // SliceTime.ApplyFromSlice runs before the device is resolved, so GetDevice and the
        // property lookup follow it.
        var timeSlice = MelleTra.DataResolver.TimeResolver.GetSlice(comboBox_时间切片.Text);
        Models.SliceTime.ApplyFromSlice(timeSlice);
        object device = MelleTra.DataResolver.DeviceResolver.GetDevice(comboBox_设备.Text, timeSlice);

        var props = MelleTra.DataResolver.PropertyResolver.GetAvailableProperties(device).ToList();

        foreach (string p in props) comboBox_属性1.Items.Add(p);
        // 属性1 defaults to the third property, but only when there are at least three. Otherwise it
        // is left unselected after the Clear.
        if (comboBox_属性1.Items.Count > 2) comboBox_属性1.SelectedIndex = 2;

        comboBox_属性2.Items.Clear();
        foreach (string p in props) comboBox_属性2.Items.Add(p);
        if (comboBox_属性2.Items.Count > 0) comboBox_属性2.SelectedIndex = 0;

        // 属于 Plan_C 及之后的计划切片时，重新预置左右轴属性
        string 切片名称 = comboBox_时间切片.Text;
        // The length check keeps the index in range before reading the sixth character. For
        // example, "Plan_C[0]" has 'C' there and switches to properties 0 and 1. "Plan_A[0]" and
        // History names keep the defaults of 2 and 0.
        if (切片名称.Length >= 6 && 切片名称.StartsWith("Plan_")
            && 切片名称[5] >= 'C' && 切片名称[5] <= 'Z')
        {
            if (comboBox_属性1.Items.Count > 0) comboBox_属性1.SelectedIndex = 0;
            if (comboBox_属性2.Items.Count > 1) comboBox_属性2.SelectedIndex = 1;
        }
    }
}

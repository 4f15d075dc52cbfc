/*
 * Models the first-level deep-well station. Its combo is just the running-unit count ("0" or
 * "N台"), and its outlet flow is a fixed 3500 per running unit. Assigning a combo switches the
 * first N units on through the base switching logic, which then recalculates and propagates to
 * later plan rows. Power is modeled as 900 per running unit, and load rate is outlet flow divided
 * by running rated flow. A helper looks up flow from the characteristic-curve view by nearest
 * water level.
 */
using MelleTra.DataLoader;
using MelleTra.Models;
using MelleTra.Models.View;
using MelleTra.Tools;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace MelleTra.Models
{
    /// <summary>
    /// 深井泵站 (一级供水泵站)
    /// </summary>
    public class Station_Shenjing : PumpStation
    {
        [DisplayName("当前河床水位")]
        public double 当前河床水位  { get => Chain?.RiverWaterLevel ?? 170; }
        [DisplayName("设备地址")]
        public override string DeviceAddress
        {
            get { return "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0]"; }
        }

        #region 机组负荷率
        [DisplayName("φ 机组负荷率")]
        [Description("φ 流量负荷率 = 实际流量 / 额定流量。φ=1最佳，φ>1水位偏高，φ<1水位偏低")]
        public override double FlowLoadRate
        
        {
            get
            {
                // Gives 1 rather than the base's 0 when nothing rated is running; outlet 7000 over
                // rated 8000 gives 0.875.
                if (RunningRatedFlow <= 0) return 1;
                return OutletFlowRate / RunningRatedFlow;
            }
        }
        #endregion
        #region 用电量统计
        [DisplayName("累计用电量")]
        public override double TotalPowerUsage { get; set; }

        [DisplayName("模拟用电量")]
        public override double SimulatedPowerUsage
        {
            get
            {
                // Three running units give 2700.
                int units = (int)RunningUnits;//开机台数

                return units * 900;
            }
        }
        #endregion
        #region 供水数据
        [DisplayName("一级供水PLC 01")]
        public override PLCBase_1 PLC_01 { get; set; }
        [DisplayName("一级供水PLC 02")]
        public override PLCBase_2 PLC_02 { get; set; }
        #endregion

        /// <summary>
        /// Reads derive from the running count. An assignment goes through SetComboSwitchingUnits:
        /// unless it equals the combo already shown, it switches that many units on (in list order)
        /// and the rest off, stores _combo and calls HandleComboChanged, without the base setter.
        /// </summary>
        public override string Combo
        {
            get
            {
                // 深井泵不显示工况，只显示开泵台数
                int runningCount = UnitList.Count(u => u.IsRunning);
                return runningCount == 0 ? "0" : $"{runningCount}台";
            }
            set
            {
                // Every unit counts as big, so "2台" runs the first two units and stops the rest,
                // "0" stops all, and a small count such as in "1大2小" is ignored.
                SetComboSwitchingUnits(value, u => true, u => false);
            }
        }

        // 刷新 Combo，保持与机组启停状态一致
        public void RefreshComboFromUnitList()
        {
            // 深井泵的 Combo 始终由开机台数动态生成，无需保存/还原
            // 这样可以确保勾选/取消勾选机组后，工况数据正确更新
            int runningCount = UnitList.Count(u => u.IsRunning);
            // The base setter stores the count text and runs HandleComboChanged only if it differs
            // from the stored _combo.
            base.Combo = runningCount == 0 ? "0" : $"{runningCount}台";
        }

        //流量计算
        public override void UpdateStationData()
        {
            // 深井泵站计算逻辑
            int 运行台数 = (int)RunningUnits;

            // No running units give flow 0; two units give 7000.
            if (运行台数 <= 0)
            {
                OutletFlowRate = 0;
                return;
            }
            OutletFlowRate = 3500 * 运行台数;
        }

        // 按水位和运行台数从特征曲线视图查询流量
        private double 从视图查询流量(double riverLevel, int 运行台数)
        {
            // An empty or missing view gives 0.
            var records = DataCube.Views.v_深井泵特征曲线统计表;
            if (records == null || records.Count == 0)
            {
                // 如果视图数据为空，返回默认值
                return 0;
            }

            // 找到距离 riverLevel 最近的记录
            var closestRecord = records
                 .Where(x => x.运行台数 == 运行台数)
                 .OrderBy(x => Math.Abs(x.水位区间 - riverLevel))
                 .FirstOrDefault();

            if (closestRecord == null)
            {
                // 如果没有找到记录，返回默认值
                return 0;
            }

            // Returns that record's average flow; no matching count gives 0 above.
            return closestRecord.平均流量;
        }
    }
}

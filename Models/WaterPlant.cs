/*
 * Sums the flow and running-unit figures of all three levels across every pump station chain in a
 * plant; a null or empty chain array gives 0.
 */
using System;
using System.Linq;

namespace MelleTra.Models
{
    public class WaterPlant
    {
        public string WaterFactoryName { get; set; } = "第一水厂";
        
        // 水厂可能有多条泵站链
        public PumpStationChain[] PumpStationChain { get; set; } = Array.Empty<PumpStationChain>();

        // 计算属性 - 聚合显示信息
        public double 总流量 => PumpStationChain?.Sum(链 => 链.FirstLevelTotalFlow + 链.SecondLevelTotalFlow + 链.ThirdLevelTotalFlow) ?? 0;
        /// <summary>
        /// Running units are summed the same way as flow, across all three levels of every chain.
        /// </summary>
        public double 总运行台数 => PumpStationChain?.Sum(链 => 链.FirstLevelRunningUnits + 链.SecondLevelRunningUnits + 链.ThirdLevelRunningUnits) ?? 0;
        
        // 各级水量统计
        public double 一级总流量 => PumpStationChain?.Sum(链 => 链.FirstLevelTotalFlow) ?? 0;
        public double 二级总流量 => PumpStationChain?.Sum(链 => 链.SecondLevelTotalFlow) ?? 0;
        public double 三级总流量 => PumpStationChain?.Sum(链 => 链.ThirdLevelTotalFlow) ?? 0;
        
        // 各级机组数统计
        public double 一级运行机组数 => PumpStationChain?.Sum(链 => 链.FirstLevelRunningUnits) ?? 0;
        public double 二级运行机组数 => PumpStationChain?.Sum(链 => 链.SecondLevelRunningUnits) ?? 0;
        public double 三级运行机组数 => PumpStationChain?.Sum(链 => 链.ThirdLevelRunningUnits) ?? 0;
    }
}

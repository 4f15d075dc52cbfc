/*
 * Maps a water level and a running-unit count to a flow by table lookup, where each whole-metre
 * key holds five flows indexed by 0 to 4 units. GetFlowRate first clamps the count and returns the
 * row entry of an exactly matching key. Levels outside 163 to 182 are clamped to the edge rows,
 * and any other level is interpolated linearly between its two neighbouring keys. The shown code
 * never changes the table after it is initialized.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelleTra.Models
{
    public static class WaterLevelFlowTable
    {
        // Key: 水位, Value: 各运行台数（0~4台）对应的流量
        private static readonly Dictionary<double, double[]> _levelFlowMap = new Dictionary<double, double[]>
    {
        {163.00, new double[] {0,3200 ,5700 ,8100 ,9500 }},
        {164.00, new double[] {0,3300 ,5090 ,8100 ,9550 }},
        {165.00, new double[] {0,3400 ,5800 ,8200 ,10400}},
        {166.00, new double[] {0,3450 ,5850 ,8600 ,10800}},
        {167.00, new double[] {0,3550 ,6100 ,8650 ,10800}},
        {168.00, new double[] {0,3560 ,5900 ,9100 ,10800}},
        {169.00, new double[] {0,3560 ,6250 ,9300 ,10800}},
        {170.00, new double[] {0,3560 ,6450 ,9550 ,10800}},
        {171.00, new double[] {0,3560 ,6900 ,9650 ,10800}},
        {172.00, new double[] {0,3560 ,6650 ,9900 ,10800}},
        {173.00, new double[] {0,3560 ,6800 ,9900 ,10800}},
        {174.00, new double[] {0,3560 ,7000 ,9900 ,10800}},
        {175.00, new double[] {0,3660 ,7000 ,9900 ,10800}},
        {176.00, new double[] {0,3760 ,7100 ,9900 ,10800}},
        {177.00, new double[] {0,3700 ,7200 ,9999 ,10800}},
        {178.00, new double[] {0,3800 ,7300 ,10300,10800}},
        {179.00, new double[] {0,3800 ,7300 ,10700,10800}},
        {180.00, new double[] {0,3830 ,7400 ,10700,10800}},
        {181.00, new double[] {0,3830 ,7737 ,10800,10800}},
        {182.00, new double[] {0,3900 ,7736 ,10800,10800}}
    };
        /// <summary>
        /// 通过水位和运行台数计算流量（支持线性插值）
        /// </summary>
        /// <param name="waterLevel">水位（米）</param>
        /// <param name="runningUnits">运行台数</param>
        /// <returns>流量（立方米/小时）</returns>
        public static double GetFlowRate(double waterLevel, int runningUnits)
        {
            // 限制台数范围
            if (runningUnits < 0) runningUnits = 0;
            // Clamping keeps the index inside the five-element rows, so 6 units reads the 4-unit
            // column instead of throwing.
            if (runningUnits > 4) runningUnits = 4;

            // 如果完全匹配，直接返回
            if (_levelFlowMap.ContainsKey(waterLevel))
                return _levelFlowMap[waterLevel][runningUnits];

            // The keys are sorted on every call because Dictionary enumeration order is not
            // guaranteed. First and Last then give 163 and 182.
            var levels = _levelFlowMap.Keys.OrderBy(k => k).ToList();

            // 超出范围时，返回边界值
            if (waterLevel < levels.First())
                return _levelFlowMap[levels.First()][runningUnits];
            // Out-of-range levels are not extrapolated. For example, 150.0 with 2 units returns
            // 5700 from the 163.00 row.
            if (waterLevel > levels.Last())
                return _levelFlowMap[levels.Last()][runningUnits];

            // 找到相邻两个水位点进行线性插值
            var lowerLevel = levels.LastOrDefault(k => k <= waterLevel);
            var upperLevel = levels.FirstOrDefault(k => k >= waterLevel);
            if (lowerLevel == upperLevel)
                return _levelFlowMap[lowerLevel][runningUnits];

            double lowerFlow = _levelFlowMap[lowerLevel][runningUnits];
            double upperFlow = _levelFlowMap[upperLevel][runningUnits];
            // Example with 165.5 and 2 units: the lower key 165 gives 5800 and the upper key 166
            // gives 5850, so the ratio is 0.5 and the result is 5825.
            double ratio = (waterLevel - lowerLevel)/(upperLevel - lowerLevel);
            return lowerFlow + ratio * (upperFlow - lowerFlow);
        }
    }
}

/*
 * Computes Bollinger bands from the selected values of a slice and its earlier hourly slices.
 */
using System;
using System.Linq;
using MelleTra.Models;

namespace MelleTra.Indicators
{
    /// <summary>
    /// 布林带：中轨为截至该切片的 48 个小时切片的均值，上下轨为中轨 ± 2 倍标准差。
    /// </summary>
    public static class BollingerBands
    {
        public static BollingerBandsResult Day2(BaseTimeSlice slice, Func<BaseTimeSlice, double> selector)
        {
            // Hour 0 is the slice itself; null history slices are skipped, so fewer than 48 values
            // may count.
            var values = Enumerable.Range(0, 48)
                .Select(hours => hours == 0 ? slice : MovingAverage.HistoryHoursBefore(slice, hours))
                .Where(past => past != null)
                .Select(selector)
                .ToList();
            if (values.Count == 0) return new BollingerBandsResult();
            double middle = values.Average();
            // Divides by the count: values 1 and 3 give middle 2, sigma 1, bands 0 and 4.
            double sigma = Math.Sqrt(values.Average(v => (v - middle) * (v - middle)));
            return new BollingerBandsResult { Middle = middle, Upper = middle + 2 * sigma, Lower = middle - 2 * sigma };
        }
    }
}

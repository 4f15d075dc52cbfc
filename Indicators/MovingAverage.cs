using System;
using System.Linq;
using MelleTra.Models;

namespace MelleTra.Indicators
{
    /// <summary>
    /// 同钟点的历史对比值。计划切片也可传入：按切片时间到 History 中找前几天的同一小时。
    /// </summary>
    public static class MovingAverage
    {
        /// <summary>昨日同一小时的值；History 中没有该小时则为 0。</summary>
        public static double GetYesterdayValue(BaseTimeSlice slice, Func<BaseTimeSlice, double> selector)
        {
            var yesterday = HistoryHoursBefore(slice, 24);
            return yesterday == null ? 0 : selector(yesterday);
        }

        /// <summary>前 1、2、3 天同一小时的均值，跳过缺失与 ≤ 0 的读数；全无则为 0。</summary>
        public static double Get3DayAverage(BaseTimeSlice slice, Func<BaseTimeSlice, double> selector)
        {
            var values = Enumerable.Range(1, 3)
                .Select(day => HistoryHoursBefore(slice, day * 24))
                .Where(past => past != null)
                .Select(selector)
                .Where(value => value > 0)
                .ToList();
            return values.Count > 0 ? values.Average() : 0;
        }

        /// <summary>History 中比 slice 早 hours 小时的切片（按切片起始时间查找）。</summary>
        internal static BaseTimeSlice HistoryHoursBefore(BaseTimeSlice slice, int hours) =>
            slice == null ? null : DataCube.History?.GetSliceAt(slice.SetTime.AddHours(-hours));
    }
}

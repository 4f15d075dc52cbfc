/*
 * Builds half-open start/end ranges around the same date one year earlier, for querying last-year
 * history by day, neighbouring days or month.
 */
using System;
namespace MelleTra.DataLoader
{
    /// <summary>
    /// 日期范围工具类：用于计算去年同月、去年同日、去年邻近日等查询范围
    /// </summary>
    public static class DateRangeHelper
    {
        /// <summary>
        /// 获取去年同月某一天的前后偏移日期范围（例如前后14天）
        /// </summary>
        public static (DateTime start, DateTime end) GetLastYearDateRange(DateTime targetTime, int daysBefore = 14, int daysAfter = 14)
        {
            // The time of day is kept, so a target at 08:00 with the defaults gives 08:00 starting
            // 14 days before and ending 15 days after last year's date.
            var lastYear = targetTime.AddYears(-1);
            var start = lastYear.AddDays(-daysBefore);
            var end = lastYear.AddDays(daysAfter + 1); // 加1确保包含当天
            return (start, end);
        }

        /// <summary>
        /// 获取去年同日的时间范围（整天00:00:00至次日00:00:00）
        /// </summary>
        public static (DateTime start, DateTime end) GetLastYearSameDayRange(DateTime targetTime)
        {
            // AddYears turns a 29 February target into 28 February of the previous year.
            var lastYearDay = targetTime.AddYears(-1).Date;
            var start = lastYearDay;
            var end = lastYearDay.AddDays(1);
            return (start, end);
        }
        /// <summary>
        /// 获取上年同月的时间范围（用于月平均统计）
        /// </summary>
        public static (DateTime start, DateTime end) GetLastYearMonthRange(DateTime targetTime)
        {
            // 去年同月的第一天
            var lastYear = new DateTime(targetTime.Year - 1, targetTime.Month, 1);
            // 下个月的第一天作为结束（不含）
            var end = lastYear.AddMonths(1);
            // The start is the first of last year's same month at midnight, whatever the target's
            // day and time. A December target therefore ends on the first of January of the
            // target's own year.
            return (lastYear, end);
        }
    }
}

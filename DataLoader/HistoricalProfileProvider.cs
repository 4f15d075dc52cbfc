/*
 * Builds hourly average profiles of flow and pressure readings from the V_1_DataWarehouse view,
 * over periods taken from the year before a target time. Each public wrapper fixes one bracketed
 * column name and passes it to one of three private query routines. The routines differ only in
 * the date range they get from DateRangeHelper (a month, the same day, or a window of days around
 * the date) and in whether readings of zero or below are filtered out. Every call opens its own
 * connection and runs a query grouped by hour, with the start and end times as parameters. It
 * returns a dictionary keyed by hour of day (0 to 23) that holds only the hours that had matching
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace MelleTra.DataLoader
{
    public static class HistoricalProfileProvider
    {
        /// <summary>
        /// Shared by every query; each fetch opens and disposes its own connection, so no
        /// connection state carries over between calls.
        /// </summary>
        private const string CONNECTION_STRING = "Server=.;Database=MelleTra;Integrated Security=True;";

        public static Dictionary<int, double> FetchGaoErjiLastYearMonthAverage(DateTime targetTime)
        {
            // The column name is inserted as text into the SQL, so it is passed already wrapped in
            // square brackets, exactly as the view names it.
            return FetchLastYearMonthAverage(targetTime, "[!高二级总出水瞬时流量合计]");
        }

        public static Dictionary<int, double> FetchQinJiaGangLastYearMonthAverage(DateTime targetTime)
        {
            return FetchLastYearMonthAverage(targetTime, "[覃家岗出水瞬时流量]");
        }

        public static Dictionary<int, double> FetchLiShuwanLastYearMonthAverage(DateTime targetTime)
        {
            return FetchLastYearMonthAverage(targetTime, "[梨树湾送水流量]");
        }

        public static Dictionary<int, double> FetchHuangJuewanLastYearMonthAverage(DateTime targetTime)
        {
            return FetchLastYearMonthAverage(targetTime, "[黄桷湾出水瞬时流量]");
        }

        /// <summary>
        /// Unlike the other two routines, this one averages every row in the range, zero readings
        /// included, so hours with stoppages pull the average down.
        /// </summary>
        private static Dictionary<int, double> FetchLastYearMonthAverage(DateTime targetTime, string 字段名)
        {
            var 结果 = new Dictionary<int, double>();

            // The range is used half-open (start inclusive, end exclusive), so a reading stamped
            // exactly at the end time belongs to the next period.
            var (开始时间, 结束时间) = DateRangeHelper.GetLastYearMonthRange(targetTime);

            // Only the times are SQL parameters; the column name is part of the query text.
            // Grouping by DATEPART(HOUR) folds every day in the range together, so readings at
            // 08:05 and 08:55 on each day all average into key 8, giving at most 24 keys.
            string sql = $@"
                SELECT 
                    DATEPART(HOUR, [时间]) as [Hour], 
                    AVG({字段名}) as [AvgValue]
                FROM V_1_DataWarehouse 
                WHERE [时间] >= @StartTime AND [时间] < @EndTime 
                GROUP BY DATEPART(HOUR, [时间])
                ORDER BY [Hour]";

            using (var conn = new SqlConnection(CONNECTION_STRING))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@StartTime", 开始时间);
                    cmd.Parameters.AddWithValue("@EndTime", 结束时间);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int hour = Convert.ToInt32(reader["Hour"]);
                            // AVG over a group whose values are all NULL yields NULL, which
                            // becomes 0 here, so a 0 in the result can mean no non-null data for
                            // that hour.
                            double avgValue = reader["AvgValue"] == DBNull.Value ? 0 : Convert.ToDouble(reader["AvgValue"]);
                            // GROUP BY returns each hour once, so this indexer write never
                            // overwrites an earlier value; hours with no rows are simply absent
                            // rather than 0.
                            结果[hour] = avgValue;
                        }
                    }
                }
            }

            return 结果;
        }

        public static Dictionary<int, double> FetchGaoErjiLastYearSameDayValues(DateTime targetTime)
        {
            return FetchLastYearSameDayValues(targetTime, "[!高二级总出水瞬时流量合计]");
        }

        public static Dictionary<int, double> FetchQinJiaGangLastYearSameDayValues(DateTime targetTime)
        {
            return FetchLastYearSameDayValues(targetTime, "[覃家岗出水瞬时流量]");
        }

        public static Dictionary<int, double> FetchLiShuwanLastYearSameDayValues(DateTime targetTime)
        {
            return FetchLastYearSameDayValues(targetTime, "[梨树湾送水流量]");
        }

        public static Dictionary<int, double> FetchHuangJuewanLastYearSameDayValues(DateTime targetTime)
        {
            return FetchLastYearSameDayValues(targetTime, "[黄桷湾出水瞬时流量]");
        }

        /// <summary>
        /// Same read loop as the month average, but over the same day last year, and rows whose
        /// value is not above zero are dropped before averaging. An hour that had only zero,
        /// negative or NULL readings is therefore missing from the result.
        /// </summary>
        private static Dictionary<int, double> FetchLastYearSameDayValues(DateTime targetTime, string 字段名)
        {
            var 结果 = new Dictionary<int, double>();

            // Bounds come from DateRangeHelper.GetLastYearSameDayRange and are applied half-open,
            // as in the other routines.
            var (开始时间, 结束时间) = DateRangeHelper.GetLastYearSameDayRange(targetTime);

            string sql = $@"
                SELECT 
                    DATEPART(HOUR, [时间]) as [Hour], 
                    AVG({字段名}) as [AvgValue]
                FROM V_1_DataWarehouse 
                WHERE [时间] >= @StartTime AND [时间] < @EndTime 
                  AND {字段名} > 0
                GROUP BY DATEPART(HOUR, [时间])
                ORDER BY [Hour]";

            using (var conn = new SqlConnection(CONNECTION_STRING))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@StartTime", 开始时间);
                    cmd.Parameters.AddWithValue("@EndTime", 结束时间);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int hour = Convert.ToInt32(reader["Hour"]);
                            double avgValue = reader["AvgValue"] == DBNull.Value ? 0 : Convert.ToDouble(reader["AvgValue"]);
                            结果[hour] = avgValue;
                        }
                    }
                }
            }

            return 结果;
        }

        // ============ 动态时间范围 + 压力数据 ============

        public static Dictionary<int, double> FetchGaoErjiLastYearNearDateAverage(DateTime targetTime, int daysBefore = 14, int daysAfter = 14)
        {
            // The defaults ask DateRangeHelper for 14 days before and 14 after the matching date
            // last year; callers can narrow or widen the window.
            return FetchLastYearNearDateAverage(targetTime, "[!高二级总出水瞬时流量合计]", daysBefore, daysAfter);
        }

        public static Dictionary<int, double> FetchGaoErjiLastYearNearDateAveragePressure(DateTime targetTime, int daysBefore = 14, int daysAfter = 14)
        {
            // Pressure column for the same site, averaged through the pressure routine with the
            // same window defaults.
            return FetchLastYearNearDateAveragePressure(targetTime, "[高二级出口压力]", daysBefore, daysAfter);
        }

        public static Dictionary<int, double> FetchQinJiaGangLastYearNearDateAverage(DateTime targetTime, int daysBefore = 14, int daysAfter = 14)
        {
            return FetchLastYearNearDateAverage(targetTime, "[覃家岗出水瞬时流量]", daysBefore, daysAfter);
        }

        public static Dictionary<int, double> FetchLiShuwanLastYearNearDateAverage(DateTime targetTime, int daysBefore = 14, int daysAfter = 14)
        {
            return FetchLastYearNearDateAverage(targetTime, "[梨树湾送水流量]", daysBefore, daysAfter);
        }

        public static Dictionary<int, double> FetchHuangJuewanLastYearNearDateAverage(DateTime targetTime, int daysBefore = 14, int daysAfter = 14)
        {
            return FetchLastYearNearDateAverage(targetTime, "[黄桷湾出水瞬时流量]", daysBefore, daysAfter);
        }

        /// <summary>
        /// The window width is set by daysBefore and daysAfter, for example 7 and 7 for a narrower
        /// seasonal sample. Positive-only filtering matches the same-day routine.
        /// </summary>
        private static Dictionary<int, double> FetchLastYearNearDateAverage(DateTime targetTime, string 字段名, int daysBefore, int daysAfter)
        {
            var 结果 = new Dictionary<int, double>();

            // The exact bounds, including how the window is anchored a year back, are decided by
            // GetLastYearDateRange.
            var (开始时间, 结束时间) = DateRangeHelper.GetLastYearDateRange(targetTime, daysBefore, daysAfter);

            string sql = $@"
                SELECT 
                    DATEPART(HOUR, [时间]) as [Hour], 
                    AVG({字段名}) as [AvgValue]
                FROM V_1_DataWarehouse 
                WHERE [时间] >= @StartTime AND [时间] < @EndTime 
                  AND {字段名} > 0
                GROUP BY DATEPART(HOUR, [时间])
                ORDER BY [Hour]";

            using (var conn = new SqlConnection(CONNECTION_STRING))
            {
                conn.Open();
                using (var cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@StartTime", 开始时间);
                    cmd.Parameters.AddWithValue("@EndTime", 结束时间);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int hour = Convert.ToInt32(reader["Hour"]);
                            double avgValue = reader["AvgValue"] == DBNull.Value ? 0 : Convert.ToDouble(reader["AvgValue"]);
                            结果[hour] = avgValue;
                        }
                    }
                }
            }

            return 结果;
        }

        /// <summary>
        /// Same query, positive-value filter and hour mapping as FetchLastYearNearDateAverage,
        /// reached only through the pressure wrapper.
        /// </summary>
        private static Dictionary<int, double> FetchLastYearNearDateAveragePressure(DateTime targetTime, string 字段名, int daysBefore, int daysAfter)
{
    var 结果 = new Dictionary<int, double>();
    var (开始时间, 结束时间) = DateRangeHelper.GetLastYearDateRange(targetTime, daysBefore, daysAfter);

    string sql = $@"
        SELECT 
            DATEPART(HOUR, [时间]) as [Hour], 
            AVG({字段名}) as [AvgValue]
        FROM V_1_DataWarehouse 
        WHERE [时间] >= @StartTime AND [时间] < @EndTime 
          AND {字段名} > 0
        GROUP BY DATEPART(HOUR, [时间])
        ORDER BY [Hour]";

    using (var conn = new SqlConnection(CONNECTION_STRING))
    {
        conn.Open();
        using (var cmd = new SqlCommand(sql, conn))
        {
            cmd.Parameters.AddWithValue("@StartTime", 开始时间);
            cmd.Parameters.AddWithValue("@EndTime", 结束时间);
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    int hour = Convert.ToInt32(reader["Hour"]);
                    double avgValue = reader["AvgValue"] == DBNull.Value ? 0 : Convert.ToDouble(reader["AvgValue"]);
                    结果[hour] = avgValue;
                }
            }
        }
    }
    return 结果;
}
    }
}

/*
 * Reads a window of history rows from a SQL Server view and returns them as a list of timestamped
 * rows, each row a dictionary keyed by column name. FetchAllHistoryData turns a base time and a
 * slice count into a start and end time in whole hours. It runs one parameterised SELECT over that
 * range and converts every column to a fixed .NET type, with a default for database nulls. Rows
 * come back newest first, following the query's descending sort. The class holds no state apart
 * from the constant connection string, so each call opens and closes its own connection.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace MelleTra.DataLoader
{
    /// <summary>
    /// 从 SQL Server 获取对应动力设施水厂数据
    /// </summary>
    public static class DataFetcher
    {
        // 连接字符串
        private const string CONNECTION_STRING = "Server=.;Database=MelleTra;Integrated Security=True;";

        #region 数据获取

        /// <summary>
        /// 获取所有历史数据
        /// </summary>
        /// <param name="baseTime">基准时间</param>
        /// <param name="sliceCount">时间切片数量</param>
        /// <returns>所有历史数据的列表</returns>
        public static List<(DateTime Timestamp, Dictionary<string, object> Data)> FetchAllHistoryData(DateTime baseTime, int sliceCount)
        {
            // Rows are added in the order the reader returns them, and the list is returned as is,
            // so a window with no matching rows yields an empty list rather than null.
            var historyData = new List<(DateTime, Dictionary<string, object>)>();
            // Integer division drops any remainder, so odd counts lose an hour: sliceCount 24
            // gives 12, 25 also gives 12, and 0 or 1 give 0, which collapses the window to the
            // single instant baseTime.
            int halfSliceCount = sliceCount / 2;
            // The window is centred on baseTime: with halfSliceCount 12 and baseTime 08:00,
            // startTime is 20:00 the day before and endTime is 20:00 the same day. A negative
            // sliceCount makes startTime later than endTime, and BETWEEN then matches no rows.
            var startTime = baseTime.AddHours(-halfSliceCount);
            var endTime = baseTime.AddHours(halfSliceCount);

            // Column names are bracketed because they contain characters such as # and ! that
            // plain identifiers cannot hold. BETWEEN includes both endpoints, so rows stamped
            // exactly at startTime or endTime are returned. Every name read from the reader below
            // must appear in this SELECT list, because the name lookup throws
            // IndexOutOfRangeException for a column absent from the result.
            string query = @"
                SELECT 
                     [时间],
                -- 管网监测点
                [杨双路瞬时流量],
                [白马凼瞬时流量],
                [上桥DN700流量],
                [上桥DN600流量],
                [李子坝压力],
                [风鸣山压力],
                [三角碑压力],
                [渝碚路压力],
                [天星桥压力],
                [杨双路压力],
                [白马凼压力],
                [上桥DN600压力],
                -- 深井泵站
                [深井1#河床液位],
                [!深井1#机组状态],
                [!深井2#机组状态],
                [!深井3#机组状态],
                [!深井4#机组状态],
                [深井取水总瞬时流量],
                [!深井运行台数],
                [!深井出水流量数据异常],
                -- 高二级泵站
                [高二级1#清水池液位],
                [高二级1#清水池运行状态],
                [高二级2#清水池液位],
                [!高二级2#现存水量变化],
                [高二级2#清水池运行状态],
                [高二级1#总出水瞬时流量],
                [高二级2#总出水瞬时流量],
                [!高二级总出水瞬时流量合计],
                [!高二级目标水量],
                [高二级1#机组状态],
                [高二级2#机组状态],
                [高二级3#机组状态],
                [高二级4#机组状态],
                [高二级5#机组状态],
                [高二级6#机组状态],
                [!高二级运行台数],
                [!高二级运行工况],
                [高二级出水总压力],
                [!高二级阻力系数],
                [!高二级出水流量数据异常],
                
                -- 汉渝路泵站
                
                [汉渝路出水压力_新],
                [汉渝路车间出水瞬时流量],
                [汉渝路车间1#运行状态],
                [汉渝路车间2#运行状态],
                [汉渝路车间3#运行状态],
                [!汉渝路车间运行台数],
                -- 黄桷湾泵站
                [黄桷湾进水压力],
                [黄桷湾出水压力],
                [黄桷湾出水瞬时流量],
                [黄桷湾机组1状态],
                [黄桷湾机组2状态],
                [黄桷湾机组3状态],
                -- 覃家岗泵站
                [覃家岗进水压力],
                [覃家岗出水压力],
                [覃家岗出水瞬时流量],
                [!覃家岗用户用水量],
                [覃家岗清水池水位],
                [覃家岗机组1状态],
                [覃家岗机组2状态],
                [覃家岗机组3状态],
                [歌乐山歌一级进水压力],
                [歌乐山歌一级出水流量],
                -- 梨树湾泵站
                [梨树湾1#水位],
                [梨树湾1#清水池运行状态],
                [梨树湾2#水位],
                [梨树湾2#清水池运行状态],
                [梨树湾出水压力],
                [梨树湾送水流量],
                [梨树湾1#运行状态],
                [梨树湾2#运行状态],
                [梨树湾3#运行状态],
                -- 清水池
                [高二级1#清水池液位],
                [高二级1#清水池运行状态],
                [高二级2#清水池液位],
                [高二级2#清水池运行状态],
                
                [!二级区域用户用水量]                

                FROM V_1_DataWarehouse 
                WHERE [时间] BETWEEN @StartTime AND @EndTime 
                ORDER BY [时间] DESC";

            // Connection, command and reader sit in nested using blocks, so they are disposed
            // innermost first even when opening, reading or a conversion throws. Such an exception
            // reaches the caller, and the partly filled list is lost with it.
            using (SqlConnection conn = new SqlConnection(CONNECTION_STRING))
            {
                // The connection must be open before ExecuteReader is called, and an unreachable
                // server or failed Windows login raises its exception here.
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    // AddWithValue infers a datetime parameter from the DateTime values, so the
                    // bounds reach the server as typed parameters rather than as text pasted into
                    // the query.
                    cmd.Parameters.AddWithValue("@StartTime", startTime);
                    cmd.Parameters.AddWithValue("@EndTime", endTime);

                    // The reader is forward-only and yields one row per Read call, so each row is
                    // fully converted before the next is fetched.
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Counts the rows added, so it always equals historyData.Count; it feeds
                        // only the log line after the loop.
                        int count = 0;
                        while (reader.Read())
                        {
                            // A fresh dictionary is built per row, keyed by the exact column
                            // names, including any leading !. Values are boxed, so callers must
                            // unbox to the type chosen here: double for flows, pressures and
                            // levels; int for states and counts; bool for the two 数据异常 flags;
                            // string for 运行工况. A database null becomes 0.0, 0, false, an empty
                            // string, or DateTime.MinValue for 时间, so a missing reading cannot be
                            // told apart from a real zero. A flag is true only when its value is
                            // exactly 1, so a stored 2 reads as false. If an int-typed entry's
                            // column holds a fractional number, Convert.ToInt32 rounds to the
                            // nearest integer with ties to even, for example 2.5 becomes 2 and 3.5
                            // becomes 4. The initializer uses indexer assignment, so a key written
                            // twice keeps its last value instead of throwing as Add would.
                            var data = new Dictionary<string, object>
                            {
                                ["时间"] = reader["时间"] != DBNull.Value ? Convert.ToDateTime(reader["时间"]) : DateTime.MinValue,
                                ["杨双路瞬时流量"] = reader["杨双路瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["杨双路瞬时流量"]) : 0.0,
                                ["白马凼瞬时流量"] = reader["白马凼瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["白马凼瞬时流量"]) : 0.0,
                                ["上桥DN700流量"] = reader["上桥DN700流量"] != DBNull.Value ? Convert.ToDouble(reader["上桥DN700流量"]) : 0.0,
                                ["上桥DN600流量"] = reader["上桥DN600流量"] != DBNull.Value ? Convert.ToDouble(reader["上桥DN600流量"]) : 0.0,
                                ["李子坝压力"] = reader["李子坝压力"] != DBNull.Value ? Convert.ToDouble(reader["李子坝压力"]) : 0.0,
                                ["风鸣山压力"] = reader["风鸣山压力"] != DBNull.Value ? Convert.ToDouble(reader["风鸣山压力"]) : 0.0,
                                ["三角碑压力"] = reader["三角碑压力"] != DBNull.Value ? Convert.ToDouble(reader["三角碑压力"]) : 0.0,
                                ["渝碚路压力"] = reader["渝碚路压力"] != DBNull.Value ? Convert.ToDouble(reader["渝碚路压力"]) : 0.0,
                                ["天星桥压力"] = reader["天星桥压力"] != DBNull.Value ? Convert.ToDouble(reader["天星桥压力"]) : 0.0,
                                ["杨双路压力"] = reader["杨双路压力"] != DBNull.Value ? Convert.ToDouble(reader["杨双路压力"]) : 0.0,
                                ["白马凼压力"] = reader["白马凼压力"] != DBNull.Value ? Convert.ToDouble(reader["白马凼压力"]) : 0.0,
                                ["上桥DN600压力"] = reader["上桥DN600压力"] != DBNull.Value ? Convert.ToDouble(reader["上桥DN600压力"]) : 0.0,
                                ["深井1#河床液位"] = reader["深井1#河床液位"] != DBNull.Value ? Convert.ToDouble(reader["深井1#河床液位"]) : 0.0,
                                ["!深井1#机组状态"] = reader["!深井1#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["!深井1#机组状态"]) : 0,
                                ["!深井2#机组状态"] = reader["!深井2#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["!深井2#机组状态"]) : 0,
                                ["!深井3#机组状态"] = reader["!深井3#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["!深井3#机组状态"]) : 0,
                                ["!深井4#机组状态"] = reader["!深井4#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["!深井4#机组状态"]) : 0,
                                ["深井取水总瞬时流量"] = reader["深井取水总瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["深井取水总瞬时流量"]) : 0.0,
                                ["!深井运行台数"] = reader["!深井运行台数"] != DBNull.Value ? Convert.ToInt32(reader["!深井运行台数"]) : 0,
                                ["!深井出水流量数据异常"] = reader["!深井出水流量数据异常"] != DBNull.Value ? Convert.ToInt32(reader["!深井出水流量数据异常"]) == 1 : false,
                                ["高二级1#机组状态"] = reader["高二级1#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级1#机组状态"]) : 0,
                                ["高二级2#机组状态"] = reader["高二级2#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级2#机组状态"]) : 0,
                                ["高二级3#机组状态"] = reader["高二级3#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级3#机组状态"]) : 0,
                                ["高二级4#机组状态"] = reader["高二级4#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级4#机组状态"]) : 0,
                                ["高二级5#机组状态"] = reader["高二级5#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级5#机组状态"]) : 0,
                                ["高二级6#机组状态"] = reader["高二级6#机组状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级6#机组状态"]) : 0,
                                ["!高二级阻力系数"] = reader["!高二级阻力系数"] != DBNull.Value ? Convert.ToDouble(reader["!高二级阻力系数"]) : 0.0,
                                ["高二级出水总压力"] = reader["高二级出水总压力"] != DBNull.Value ? Convert.ToDouble(reader["高二级出水总压力"]) : 0.0,
                                ["高二级1#总出水瞬时流量"] = reader["高二级1#总出水瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["高二级1#总出水瞬时流量"]) : 0.0,
                                ["高二级2#总出水瞬时流量"] = reader["高二级2#总出水瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["高二级2#总出水瞬时流量"]) : 0.0,
                                ["!高二级总出水瞬时流量合计"] = reader["!高二级总出水瞬时流量合计"] != DBNull.Value ? Convert.ToDouble(reader["!高二级总出水瞬时流量合计"]) : 0.0,
                                ["!高二级出水流量数据异常"] = reader["!高二级出水流量数据异常"] != DBNull.Value ? Convert.ToInt32(reader["!高二级出水流量数据异常"]) == 1 : false,
                                ["!高二级目标水量"] = reader["!高二级目标水量"] != DBNull.Value ? Convert.ToDouble(reader["!高二级目标水量"]) : 0.0,
                                ["!高二级运行台数"] = reader["!高二级运行台数"] != DBNull.Value ? Convert.ToInt32(reader["!高二级运行台数"]) : 0,
                                ["!高二级运行工况"] = reader["!高二级运行工况"] != DBNull.Value ? reader["!高二级运行工况"].ToString() : string.Empty,
                                ["高二级1#清水池液位"] = reader["高二级1#清水池液位"] != DBNull.Value ? Convert.ToDouble(reader["高二级1#清水池液位"]) : 0.0,
                                ["高二级1#清水池运行状态"] = reader["高二级1#清水池运行状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级1#清水池运行状态"]) : 0,
                                ["高二级2#清水池液位"] = reader["高二级2#清水池液位"] != DBNull.Value ? Convert.ToDouble(reader["高二级2#清水池液位"]) : 0.0,
                                ["高二级2#清水池运行状态"] = reader["高二级2#清水池运行状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级2#清水池运行状态"]) : 0,
                                ["汉渝路出水压力_新"] = reader["汉渝路出水压力_新"] != DBNull.Value ? Convert.ToDouble(reader["汉渝路出水压力_新"]) : 0.0,
                                ["汉渝路车间出水瞬时流量"] = reader["汉渝路车间出水瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["汉渝路车间出水瞬时流量"]) : 0.0,
                                ["汉渝路车间1#运行状态"] = reader["汉渝路车间1#运行状态"] != DBNull.Value ? Convert.ToInt32(reader["汉渝路车间1#运行状态"]) : 0,
                                ["汉渝路车间2#运行状态"] = reader["汉渝路车间2#运行状态"] != DBNull.Value ? Convert.ToInt32(reader["汉渝路车间2#运行状态"]) : 0,
                                ["汉渝路车间3#运行状态"] = reader["汉渝路车间3#运行状态"] != DBNull.Value ? Convert.ToInt32(reader["汉渝路车间3#运行状态"]) : 0,
                                ["!汉渝路车间运行台数"] = reader["!汉渝路车间运行台数"] != DBNull.Value ? Convert.ToInt32(reader["!汉渝路车间运行台数"]) : 0,
                                ["黄桷湾进水压力"] = reader["黄桷湾进水压力"] != DBNull.Value ? Convert.ToDouble(reader["黄桷湾进水压力"]) : 0.0,
                                ["黄桷湾出水压力"] = reader["黄桷湾出水压力"] != DBNull.Value ? Convert.ToDouble(reader["黄桷湾出水压力"]) : 0.0,
                                ["黄桷湾出水瞬时流量"] = reader["黄桷湾出水瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["黄桷湾出水瞬时流量"]) : 0.0,
                                ["黄桷湾机组1状态"] = reader["黄桷湾机组1状态"] != DBNull.Value ? Convert.ToInt32(reader["黄桷湾机组1状态"]) : 0,
                                ["黄桷湾机组2状态"] = reader["黄桷湾机组2状态"] != DBNull.Value ? Convert.ToInt32(reader["黄桷湾机组2状态"]) : 0,
                                ["黄桷湾机组3状态"] = reader["黄桷湾机组3状态"] != DBNull.Value ? Convert.ToInt32(reader["黄桷湾机组3状态"]) : 0,
                                ["覃家岗进水压力"] = reader["覃家岗进水压力"] != DBNull.Value ? Convert.ToDouble(reader["覃家岗进水压力"]) : 0.0,
                                ["覃家岗出水压力"] = reader["覃家岗出水压力"] != DBNull.Value ? Convert.ToDouble(reader["覃家岗出水压力"]) : 0.0,
                                ["覃家岗出水瞬时流量"] = reader["覃家岗出水瞬时流量"] != DBNull.Value ? Convert.ToDouble(reader["覃家岗出水瞬时流量"]) : 0.0,
                                ["歌乐山歌一级进水压力"] = reader["歌乐山歌一级进水压力"] != DBNull.Value ? Convert.ToDouble(reader["歌乐山歌一级进水压力"]) : 0.0,
                                ["歌乐山歌一级出水流量"] = reader["歌乐山歌一级出水流量"] != DBNull.Value ? Convert.ToDouble(reader["歌乐山歌一级出水流量"]) : 0.0,
                                ["!覃家岗用户用水量"] = reader["!覃家岗用户用水量"] != DBNull.Value ? Convert.ToInt32(reader["!覃家岗用户用水量"]) : 0,
                                ["覃家岗清水池水位"] = reader["覃家岗清水池水位"] != DBNull.Value ? Convert.ToDouble(reader["覃家岗清水池水位"]) : 0.0,
                                ["覃家岗机组1状态"] = reader["覃家岗机组1状态"] != DBNull.Value ? Convert.ToInt32(reader["覃家岗机组1状态"]) : 0,
                                ["覃家岗机组2状态"] = reader["覃家岗机组2状态"] != DBNull.Value ? Convert.ToInt32(reader["覃家岗机组2状态"]) : 0,
                                ["覃家岗机组3状态"] = reader["覃家岗机组3状态"] != DBNull.Value ? Convert.ToInt32(reader["覃家岗机组3状态"]) : 0,
                                ["梨树湾1#水位"] = reader["梨树湾1#水位"] != DBNull.Value ? Convert.ToDouble(reader["梨树湾1#水位"]) : 0.0,
                                ["梨树湾1#清水池运行状态"] = reader["梨树湾1#清水池运行状态"] != DBNull.Value ? Convert.ToInt32(reader["梨树湾1#清水池运行状态"]) : 0,
                                ["梨树湾2#水位"] = reader["梨树湾2#水位"] != DBNull.Value ? Convert.ToDouble(reader["梨树湾2#水位"]) : 0.0,
                                ["梨树湾2#清水池运行状态"] = reader["梨树湾2#清水池运行状态"] != DBNull.Value ? Convert.ToInt32(reader["梨树湾2#清水池运行状态"]) : 0,
                                ["梨树湾出水压力"] = reader["梨树湾出水压力"] != DBNull.Value ? Convert.ToDouble(reader["梨树湾出水压力"]) : 0.0,
                                ["梨树湾送水流量"] = reader["梨树湾送水流量"] != DBNull.Value ? Convert.ToDouble(reader["梨树湾送水流量"]) : 0.0,
                                ["梨树湾1#运行状态"] = reader["梨树湾1#运行状态"] != DBNull.Value ? Convert.ToInt32(reader["梨树湾1#运行状态"]) : 0,
                                ["梨树湾2#运行状态"] = reader["梨树湾2#运行状态"] != DBNull.Value ? Convert.ToInt32(reader["梨树湾2#运行状态"]) : 0,
                                ["梨树湾3#运行状态"] = reader["梨树湾3#运行状态"] != DBNull.Value ? Convert.ToInt32(reader["梨树湾3#运行状态"]) : 0,
                                ["高二级1#清水池液位"] = reader["高二级1#清水池液位"] != DBNull.Value ? Convert.ToDouble(reader["高二级1#清水池液位"]) : 0.0,
                                ["高二级1#清水池运行状态"] = reader["高二级1#清水池运行状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级1#清水池运行状态"]) : 0,
                                ["高二级2#清水池液位"] = reader["高二级2#清水池液位"] != DBNull.Value ? Convert.ToDouble(reader["高二级2#清水池液位"]) : 0.0,
                                ["高二级2#清水池运行状态"] = reader["高二级2#清水池运行状态"] != DBNull.Value ? Convert.ToInt32(reader["高二级2#清水池运行状态"]) : 0,
                                ["!二级区域用户用水量"] = reader["!二级区域用户用水量"] != DBNull.Value ? Convert.ToInt32(reader["!二级区域用户用水量"]) : 0
                            };
                            // This direct cast has no DBNull fallback, so a null 时间 throws
                            // InvalidCastException here even though the dictionary entry above
                            // defaults to DateTime.MinValue. The cast also requires the column to
                            // come back as a DateTime value.
                            DateTime timestamp = (DateTime)reader["时间"];
                            // Keeping the timestamp in the tuple beside the dictionary lets
                            // callers sort or filter by time without unboxing the 时间 entry.
                            historyData.Add((timestamp, data));
                            // Incremented only after the row has been added, so a row whose
                            // conversion throws is never counted.
                            count++;
                        }
                        // Printed only after the reader is exhausted without error; an exception
                        // inside the loop skips this line.
                        Console.WriteLine($"历史数据加载完成，共 {count} 条");
                    }
                }
            }
            // The list is newest first because of the descending ORDER BY, so index 0 holds the
            // row closest to endTime.
            return historyData;
        }

        #endregion
    }
}

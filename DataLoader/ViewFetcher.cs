/*
 * Fills static in-memory caches under Models.DataCube.Views from SQL Server views and one table,
 * with one private loader per cache, all called in a fixed order by LoadAllViews. Each loader
 * clears its cache, opens its own connection from the shared connection string, reads every row,
 * maps the columns by name onto a model object and appends it. A row whose conversion throws is
 * reported and skipped. Failures to connect or query propagate out of LoadAllViews, except in the
 * 全局工况点 loader, which writes to a log file in the temp folder and records the failure in a flag.
 * The static _viewsLoaded flag makes later calls return at once after one complete run, and once
 * it is true nothing in this class sets it back to false.
 */
namespace MelleTra.DataLoader
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using MelleTra.Models.View;

    /// <summary>
    /// 视图数据加载器，从数据库视图加载真实数据到内存缓存
    /// </summary>
        public static class ViewFetcher
        {
        /// <summary>加载所有视图到静态缓存</summary>
        public static void LoadAllViews()
        {
            // 如果视图已经加载，则跳过重复加载
            if (_viewsLoaded)
            {
                // Once a full run has set the flag, every later call ends here, so the caches are
                // not reread from the database even if the data behind them has changed.
                return;
            }
            
            // 加载高二级特性数据
            Load高二级泵特性();
            Load高二级管网阻力();
            // Unlike the other loaders, this one catches its own exceptions and only logs them to
            // a file. A failure here does not stop the loaders after it, but it leaves the flag
            // below false, so the next call loads again.
            Load高二级全局工况点();
            
            // 加载泵特征曲线数据
            Load深井泵特征曲线统计表();
            
            // 加载高二级分析数据（R偏差、压差特性等）
            Load高二级R偏差分析();
            Load高二级压差特性曲线统计表();
            
            // 加载覃家岗分析数据（泵特性、等效阻力、R偏差）
            Load覃家岗泵特性();
            Load覃家岗等效阻力();
            Load覃家岗R偏差分析();
            Load覃家岗泵特性末端压力();
            Load覃家岗换车末端压力修正();
            
            // Reached only if no loader threw. If conn.Open or ExecuteReader fails in any loader,
            // the caches loaded before it stay filled, the ones after it are left untouched, and
            // this flag stays false. It also stays false when 全局工况点 failed to load.
            _viewsLoaded = !_全局工况点加载失败;
        }
        
        // 数据库连接字符串
        private static string 数据库连接字符串 { get; set; } = "Server=.;Database=MelleTra;Integrated Security=True;";
        
        // 标记视图是否已经加载
        private static bool _viewsLoaded = false;

        // 标记全局工况点上次加载是否失败
        private static bool _全局工况点加载失败 = false;
        
        /// <summary>从数据库加载v_高二级_泵特性视图数据</summary>
        private static void Load高二级泵特性()
        {
            // SELECT * is mapped by column name below, so the view must expose at least the seven
            // columns that are read. Extra columns are ignored. A missing column makes the reader
            // indexer throw IndexOutOfRangeException inside the per-row try, so every row is
            // skipped and the cache stays empty.
            string sql = "SELECT * FROM v_高二级_泵特性";
            
            // 清空现有数据
            Models.DataCube.Views.v_高二级_泵特性.Clear();
            
            // The cache is cleared before the connection opens. If conn.Open or ExecuteReader
            // throws, this cache is left empty rather than holding the previous data, and the
            // exception goes on up to LoadAllViews.
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                // Read returns false after the last row. An empty view leaves the cache empty, and
                // the message below then reports 0.
                while (reader.Read())
                {
                    try
                    {
                        // DBNull.ToString() returns an empty string, so a row with a NULL 运行工况 is
                        // grouped under the empty key rather than skipped.
                        string 运行工况 = reader["运行工况"].ToString();
                        
                        // 确保字典中有这个运行工况的键
                        if (!Models.DataCube.Views.v_高二级_泵特性.ContainsKey(运行工况))
                        {
                            // The list for a key is created on that key's first row, and later
                            // rows with the same 运行工况 are appended to it in the order the reader
                            // returns them. For example, rows keyed A, B, A give two keys, with A
                            // holding two entries.
                            Models.DataCube.Views.v_高二级_泵特性[运行工况] = new List<Models.View.v_高二级_泵特性>();
                        }
                        
                        // 添加到字典对应的列表中
                        Models.DataCube.Views.v_高二级_泵特性[运行工况].Add(new Models.View.v_高二级_泵特性
                        {
                            运行工况 = 运行工况,
                            压力区间 = Convert.ToDouble(reader["压力区间"]),
                            平均流量 = Convert.ToDouble(reader["平均流量"]),
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            标准差 = reader["标准差"] != DBNull.Value ? Convert.ToDouble(reader["标准差"]) : 0,
                            最小流量 = reader["最小流量"] != DBNull.Value ? Convert.ToDouble(reader["最小流量"]) : 0,
                            最大流量 = reader["最大流量"] != DBNull.Value ? Convert.ToDouble(reader["最大流量"]) : 0
                        });
                    }
                    catch (Exception ex)
                    {
                        // Messages from this loader go only to the console. The 全局工况点 loader
                        // writes to its temp log file instead.
                        Console.WriteLine($"加载v_高二级_泵特性行数据失败: {ex.Message}");
                    }
                }
            }
            
            // This cache is keyed by 运行工况, so Count here is the number of distinct 运行工况 values.
            // Three rows spread over two such values report 2.
            Console.WriteLine($"加载v_高二级_泵特性完成: {Models.DataCube.Views.v_高二级_泵特性.Count} 条记录");
        }
        
        /// <summary>加载v_高二级_管网阻力视图数据</summary>
        private static void Load高二级管网阻力()
        {
            string sql = "SELECT * FROM v_高二级_管网阻力";
            
            // 清空现有数据
            Models.DataCube.Views.v_高二级_管网阻力.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // 流量区间起始, 流量区间结束 and 平均S have no DBNull check, so a NULL in any of them
                        // drops the row. A NULL in 样本数, 标准差, 最小S or 最大S becomes 0, and afterwards
                        // it cannot be told apart from a stored 0.
                        Models.DataCube.Views.v_高二级_管网阻力.Add(new Models.View.v_高二级_管网阻力
                        {
                            流量区间起始 = Convert.ToDouble(reader["流量区间起始"]),
                            流量区间结束 = Convert.ToDouble(reader["流量区间结束"]),
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            平均S = Convert.ToDouble(reader["平均S"]),
                            标准差 = reader["标准差"] != DBNull.Value ? Convert.ToDouble(reader["标准差"]) : 0,
                            最小S = reader["最小S"] != DBNull.Value ? Convert.ToDouble(reader["最小S"]) : 0,
                            最大S = reader["最大S"] != DBNull.Value ? Convert.ToDouble(reader["最大S"]) : 0
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_高二级_管网阻性行数据失败: {ex.Message}");
                    }
                }
            }
            
            // The list was cleared first and gains one entry per row that mapped without error, so
            // Count is the number of successful rows.
            Console.WriteLine($"加载v_高二级_管网阻力完成: {Models.DataCube.Views.v_高二级_管网阻力.Count} 条记录");
        }
        
        /// <summary>加载v_高二级_全局工况点视图数据（无记录限制）</summary>
        private static void Load高二级全局工况点()
        {
            // AppendAllText creates the file but not the folder, so the log goes to the user's
            // temporary folder, which always exists.
            string logFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LoadViewLog.txt");
            // The flag is reset at the start of each call. A successful retry after an earlier
            // failure therefore clears it and lets LoadAllViews set _viewsLoaded.
            _全局工况点加载失败 = false;
            try
            {
                // Only this first entry carries the date; later entries carry the time alone, so
                // each run's lines are placed by the dated line above them. The file is only ever
                // appended to, so it grows across runs.
                System.IO.File.AppendAllText(logFile, $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}] 开始加载 v_高二级_全局工况点" + Environment.NewLine);
                
                // 直接查询表
                string sql = "SELECT 工况, 压力, 流量, 阻力系数, 平衡压力, 偏差, 泵样本, 阻力样本, 典型R, 历史平均末端压力 FROM t_高二级_全局工况点";
                
                // 清空现有数据
                Models.DataCube.Views.v_高二级_全局工况点.Clear();
                
                // The explicit column list means a column missing from the table fails at
                // ExecuteReader. That failure lands in the outer catch as a failure of the whole
                // load, not of each row.
                using (SqlConnection conn = new SqlConnection(数据库连接字符串))
                {
                    // Each step is logged before it runs. After a failure, the last timestamped
                    // line shows whether opening, querying or reading was under way.
                    System.IO.File.AppendAllText(logFile, $"[{DateTime.Now:HH:mm:ss.fff}] 打开数据库连接" + Environment.NewLine);
                    conn.Open();
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    System.IO.File.AppendAllText(logFile, $"[{DateTime.Now:HH:mm:ss.fff}] 开始执行查询" + Environment.NewLine);
                    
                    // This reader is in a using block, so it is closed before the connection is
                    // disposed.
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        System.IO.File.AppendAllText(logFile, $"[{DateTime.Now:HH:mm:ss.fff}] 开始读取数据" + Environment.NewLine);
                        
                        // count tallies only rows that were added. Rows that threw are excluded,
                        // so it can be lower than the number of rows the query returned.
                        int count = 0;
                        while (reader.Read())
                        {
                            try
                            {
                                // 典型R and 历史平均末端压力 keep a NULL as null rather than 0, so a missing
                                // value stays distinct from zero. 泵样本 and 阻力样本 still map NULL to
                                // 0. A NULL in 压力, 流量, 阻力系数, 平衡压力 or 偏差 drops the row.
                                Models.DataCube.Views.v_高二级_全局工况点.Add(new Models.View.v_高二级_全局工况点
                                {
                                    工况 = reader["工况"].ToString() ?? string.Empty,
                                    压力 = Convert.ToDouble(reader["压力"]),
                                    流量 = Convert.ToDouble(reader["流量"]),
                                    阻力系数 = Convert.ToDouble(reader["阻力系数"]),
                                    平衡压力 = Convert.ToDouble(reader["平衡压力"]),
                                    偏差 = Convert.ToDouble(reader["偏差"]),
                                    泵样本 = reader["泵样本"] != DBNull.Value ? Convert.ToInt32(reader["泵样本"]) : 0,
                                    阻力样本 = reader["阻力样本"] != DBNull.Value ? Convert.ToInt32(reader["阻力样本"]) : 0,
                                    典型R = reader["典型R"] != DBNull.Value ? Convert.ToDouble(reader["典型R"]) : null,
                                    历史平均末端压力 = reader["历史平均末端压力"] != DBNull.Value ? Convert.ToDouble(reader["历史平均末端压力"]) : null
                                });
                                count++;
                            }
                            catch (Exception ex)
                            {
                                // Row errors are logged without a timestamp and do not set the
                                // failure flag. A run in which every row fails still counts as a
                                // success and leaves the cache empty.
                                System.IO.File.AppendAllText(logFile, $"加载行数据失败: {ex.Message}" + Environment.NewLine);
                            }
                        }
                        
                        System.IO.File.AppendAllText(logFile, $"[{DateTime.Now:HH:mm:ss.fff}] 数据读取完成，共 {count} 条记录" + Environment.NewLine);
                    }
                }
                
                // This total equals the count above, because the list was cleared before reading
                // and gains exactly one entry for each counted row.
                System.IO.File.AppendAllText(logFile, $"[{DateTime.Now:HH:mm:ss.fff}] 加载v_高二级_全局工况点完成: {Models.DataCube.Views.v_高二级_全局工况点.Count} 条记录" + Environment.NewLine);
                System.IO.File.AppendAllText(logFile, "----------------------------------------" + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // Catches failures of the whole load, including conn.Open and the query. They are
                // logged and not rethrown, so the cache may be empty or partly filled when this
                // method returns; the failure flag makes LoadAllViews load again next time.
                _全局工况点加载失败 = true;
                // If writing to the log file throws here, that exception leaves this method and
                // escapes LoadAllViews, even though the load failure itself was caught.
                System.IO.File.AppendAllText(logFile, $"[错误] {ex.Message}" + Environment.NewLine);
                System.IO.File.AppendAllText(logFile, $"[堆栈] {ex.StackTrace}" + Environment.NewLine);
            }
        }

        /// <summary>加载深井泵特征曲线统计表</summary>
        private static void Load深井泵特征曲线统计表()
        {
            string sql = "SELECT 水位区间, 运行台数, 样本数, 平均流量, 标准差, 最小流量, 最大流量 FROM v_深井泵特征曲线统计表";
            
            // The list is cleared before the connection opens, so a failure to connect leaves it
            // empty.
            Models.DataCube.Views.v_深井泵特征曲线统计表.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // 水位区间, 运行台数 and 平均流量 are read without a DBNull check, so a NULL in any of
                        // them drops the row. 运行台数 goes through Convert.ToInt32, so a fractional
                        // value is rounded with halves going to even: 2.5 becomes 2 and 3.5
                        // becomes 4.
                        Models.DataCube.Views.v_深井泵特征曲线统计表.Add(new Models.View.v_深井泵特征曲线统计表
                        {
                            水位区间 = Convert.ToDouble(reader["水位区间"]),
                            运行台数 = Convert.ToInt32(reader["运行台数"]),
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            平均流量 = Convert.ToDouble(reader["平均流量"]),
                            标准差 = reader["标准差"] != DBNull.Value ? Convert.ToDouble(reader["标准差"]) : 0,
                            最小流量 = reader["最小流量"] != DBNull.Value ? Convert.ToDouble(reader["最小流量"]) : 0,
                            最大流量 = reader["最大流量"] != DBNull.Value ? Convert.ToDouble(reader["最大流量"]) : 0
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_深井泵特征曲线统计表行数据失败: {ex.Message}");
                    }
                }
            }
            
            // The reported count is the number of rows that mapped without error.
            Console.WriteLine($"加载v_深井泵特征曲线统计表完成: {Models.DataCube.Views.v_深井泵特征曲线统计表.Count} 条记录");
        }

        #region 高二级分析数据加载（R偏差、压差特性）

        /// <summary>加载高二级R偏差分析数据</summary>
        private static void Load高二级R偏差分析()
        {
            // With an explicit column list, a column missing from the view throws at
            // ExecuteReader. Nothing here catches it, so it propagates out of LoadAllViews and the
            // loaders after this one do not run.
            string sql = "SELECT 工况, 样本数, 典型R, 最小R, 最大R, R标准差, 平均出水流量, 平均出水压力, 平均末端压力, 平均用户用水量, R变异系数 FROM v_高二级R_偏差分析";
            
            Models.DataCube.Views.v_高二级R_偏差分析.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // The R values are read as decimal here, while the lanmelio R analysis reads
                        // the same kind of columns as double. 平均出水流量 and 平均用户用水量 go through
                        // Convert.ToInt32, which rounds to the nearest integer with halves going
                        // to even: 12.5 becomes 12 and 13.5 becomes 14. A value outside the int
                        // range throws and drops the row.
                        Models.DataCube.Views.v_高二级R_偏差分析.Add(new Models.View.v_高二级R_偏差分析
                        {
                            工况 = reader["工况"].ToString() ?? string.Empty,
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            典型R = reader["典型R"] != DBNull.Value ? Convert.ToDecimal(reader["典型R"]) : 0,
                            最小R = reader["最小R"] != DBNull.Value ? Convert.ToDecimal(reader["最小R"]) : 0,
                            最大R = reader["最大R"] != DBNull.Value ? Convert.ToDecimal(reader["最大R"]) : 0,
                            R标准差 = reader["R标准差"] != DBNull.Value ? Convert.ToDecimal(reader["R标准差"]) : 0,
                            平均出水流量 = reader["平均出水流量"] != DBNull.Value ? Convert.ToInt32(reader["平均出水流量"]) : 0,
                            平均出水压力 = reader["平均出水压力"] != DBNull.Value ? Convert.ToDecimal(reader["平均出水压力"]) : 0,
                            平均末端压力 = reader["平均末端压力"] != DBNull.Value ? Convert.ToDecimal(reader["平均末端压力"]) : 0,
                            平均用户用水量 = reader["平均用户用水量"] != DBNull.Value ? Convert.ToInt32(reader["平均用户用水量"]) : 0,
                            R变异系数 = reader["R变异系数"] != DBNull.Value ? Convert.ToDecimal(reader["R变异系数"]) : 0
                        });
                    }
                    catch (Exception ex)
                    {
                        // Convert.ToDecimal throws OverflowException for a double beyond the
                        // decimal range, so such a row is skipped here along with rows that fail
                        // on a NULL or a bad format.
                        Console.WriteLine($"加载v_高二级R_偏差分析行数据失败: {ex.Message}");
                    }
                }
            }
            
            Console.WriteLine($"加载v_高二级R_偏差分析完成: {Models.DataCube.Views.v_高二级R_偏差分析.Count} 条记录");
        }

        /// <summary>加载高二级压差特性曲线统计表</summary>
        private static void Load高二级压差特性曲线统计表()
        {
            string sql = "SELECT 工况, 压差区间, 平均流量, 平均压力, 样本数, 最小流量, 最大流量 FROM v_高二级_压差特性曲线统计表";
            
            Models.DataCube.Views.v_高二级_压差特性曲线统计表.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // 压差区间, 平均流量 and 平均压力 must be non-NULL or the row is dropped. A NULL in
                        // 样本数, 最小流量 or 最大流量 becomes 0.
                        Models.DataCube.Views.v_高二级_压差特性曲线统计表.Add(new Models.View.v_高二级_压差特性曲线统计表
                        {
                            工况 = reader["工况"].ToString() ?? string.Empty,
                            压差区间 = Convert.ToDouble(reader["压差区间"]),
                            平均流量 = Convert.ToDouble(reader["平均流量"]),
                            平均压力 = Convert.ToDouble(reader["平均压力"]),
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            最小流量 = reader["最小流量"] != DBNull.Value ? Convert.ToDouble(reader["最小流量"]) : 0,
                            最大流量 = reader["最大流量"] != DBNull.Value ? Convert.ToDouble(reader["最大流量"]) : 0
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_高二级_压差特性曲线统计表行数据失败: {ex.Message}");
                    }
                }
            }
            
            Console.WriteLine($"加载v_高二级_压差特性曲线统计表完成: {Models.DataCube.Views.v_高二级_压差特性曲线统计表.Count} 条记录");
        }

        #endregion

        #region 覃家岗分析数据加载（泵特性、阻力、R偏差）

        /// <summary>加载覃家岗泵特性数据</summary>
        private static void Load覃家岗泵特性()
        {
            string sql = "SELECT 压力区间, 运行工况, 样本数, 平均流量, 平均出水压力, 平均用户用水量, 标准差, 最小流量, 最大流量, 典型R, R区间 FROM v_lanmelio_泵特性";
            
            Models.DataCube.Views.v_lanmelio_泵特性.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // Only 样本数, 最小流量 and 最大流量 are guarded here. A NULL in 平均流量, 平均出水压力, 标准差,
                        // 平均用户用水量 or 典型R drops the row, whereas the 高二级 pump loader maps a NULL
                        // 标准差 to 0. A NULL 运行工况 or R区间 becomes an empty string.
                        Models.DataCube.Views.v_lanmelio_泵特性.Add(new Models.View.v_lanmelio_泵特性
                        {
                            压力区间 = Convert.ToDouble(reader["压力区间"]),
                            运行工况 = reader["运行工况"].ToString() ?? string.Empty,
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            平均流量 = Convert.ToDouble(reader["平均流量"]),
                            平均出水压力 = Convert.ToDouble(reader["平均出水压力"]),
                            标准差 = Convert.ToDouble(reader["标准差"]),
                            最小流量 = reader["最小流量"] != DBNull.Value ? Convert.ToDouble(reader["最小流量"]) : 0,
                            平均用户用水量 = Convert.ToDouble(reader["平均用户用水量"]),
                            典型R = Convert.ToDouble(reader["典型R"]),
                            R区间 = reader["R区间"].ToString() ?? string.Empty,
                            最大流量 = reader["最大流量"] != DBNull.Value ? Convert.ToDouble(reader["最大流量"]) : 0
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_lanmelio_泵特性行数据失败: {ex.Message}");
                    }
                }
            }
            
            Console.WriteLine($"加载v_lanmelio_泵特性完成: {Models.DataCube.Views.v_lanmelio_泵特性.Count} 条记录");
        }

        /// <summary>加载覃家岗等效阻力数据</summary>
        private static void Load覃家岗等效阻力()
        {
            // The table carries a 工况 column that the 高二级 resistance view above does not, so these
            // rows can be told apart by 工况.
            string sql = "SELECT 工况, 流量区间起始, 流量区间结束, 样本数, 平均S, 标准差, 最小S, 最大S FROM v_lanmelio_等效阻力";
            
            Models.DataCube.Views.v_lanmelio_等效阻力.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // 标准差 has no DBNull check here, unlike the 高二级 resistance loader, so a
                        // NULL standard deviation drops the row instead of becoming 0.
                        Models.DataCube.Views.v_lanmelio_等效阻力.Add(new Models.View.v_lanmelio_等效阻力
                        {
                            工况 = reader["工况"].ToString() ?? string.Empty,
                            流量区间起始 = Convert.ToDouble(reader["流量区间起始"]),
                            流量区间结束 = Convert.ToDouble(reader["流量区间结束"]),
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            平均S = Convert.ToDouble(reader["平均S"]),
                            标准差 = Convert.ToDouble(reader["标准差"]),
                            最小S = reader["最小S"] != DBNull.Value ? Convert.ToDouble(reader["最小S"]) : 0,
                            最大S = reader["最大S"] != DBNull.Value ? Convert.ToDouble(reader["最大S"]) : 0
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_lanmelio_等效阻力行数据失败: {ex.Message}");
                    }
                }
            }
            
            Console.WriteLine($"加载v_lanmelio_等效阻力完成: {Models.DataCube.Views.v_lanmelio_等效阻力.Count} 条记录");
        }

        /// <summary>加载覃家岗R偏差分析数据</summary>
        private static void Load覃家岗R偏差分析()
        {
            string sql = "SELECT 工况, R区间, 样本数, 典型R, 最小R, 最大R, R标准差, 平均出水流量, 平均出水压力, 平均末端压力, 平均用户用水量, R变异系数 FROM v_覃家岗R_偏差分析";
            
            Models.DataCube.Views.v_覃家岗R_偏差分析.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // Only 样本数, 最小R and 最大R are guarded. A NULL in 典型R, R标准差, any of the
                        // averages or R变异系数 drops the row. 平均出水流量 and 平均用户用水量 stay double here, so
                        // nothing is rounded as it is in the 高二级 R loader.
                        Models.DataCube.Views.v_覃家岗R_偏差分析.Add(new Models.View.v_覃家岗R_偏差分析
                        {
                            工况 = reader["工况"].ToString() ?? string.Empty,
                            R区间 = reader["R区间"].ToString() ?? string.Empty,
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            典型R = Convert.ToDouble(reader["典型R"]),
                            最小R = reader["最小R"] != DBNull.Value ? Convert.ToDouble(reader["最小R"]) : 0,
                            最大R = reader["最大R"] != DBNull.Value ? Convert.ToDouble(reader["最大R"]) : 0,
                            R标准差 = Convert.ToDouble(reader["R标准差"]),
                            平均出水流量 = Convert.ToDouble(reader["平均出水流量"]),
                            平均出水压力 = Convert.ToDouble(reader["平均出水压力"]),
                            平均末端压力 = Convert.ToDouble(reader["平均末端压力"]),
                            平均用户用水量 = Convert.ToDouble(reader["平均用户用水量"]),
                            R变异系数 = Convert.ToDouble(reader["R变异系数"])
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_覃家岗R_偏差分析行数据失败: {ex.Message}");
                    }
                }
            }
            
            Console.WriteLine($"加载v_覃家岗R_偏差分析完成: {Models.DataCube.Views.v_覃家岗R_偏差分析.Count} 条记录");
        }

        /// <summary>加载覃家岗泵特性_末端压力视图数据</summary>
        private static void Load覃家岗泵特性末端压力()
        {
            string sql = "SELECT 末端压力区间, 运行工况, 样本数, 平均流量, 平均出水压力, 平均用户用水量, 标准差, 最小流量, 最大流量, 典型R, R区间 FROM v_lanmelio_泵特性_末端压力";
            
            Models.DataCube.Views.v_lanmelio_泵特性_末端压力.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // Only 样本数 is guarded. 最小流量 and 最大流量 have no DBNull check here, unlike the
                        // 泵特性 loader, so a NULL in either drops the row.
                        Models.DataCube.Views.v_lanmelio_泵特性_末端压力.Add(new Models.View.v_lanmelio_泵特性_末端压力
                        {
                            末端压力区间 = Convert.ToDouble(reader["末端压力区间"]),
                            运行工况 = reader["运行工况"].ToString() ?? string.Empty,
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            平均流量 = Convert.ToDouble(reader["平均流量"]),
                            平均出水压力 = Convert.ToDouble(reader["平均出水压力"]),
                            平均用户用水量 = Convert.ToDouble(reader["平均用户用水量"]),
                            标准差 = Convert.ToDouble(reader["标准差"]),
                            最小流量 = Convert.ToDouble(reader["最小流量"]),
                            最大流量 = Convert.ToDouble(reader["最大流量"]),
                            典型R = Convert.ToDouble(reader["典型R"]),
                            R区间 = reader["R区间"].ToString() ?? string.Empty
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_lanmelio_泵特性_末端压力行数据失败: {ex.Message}");
                    }
                }
            }
            
            Console.WriteLine($"加载v_lanmelio_泵特性_末端压力完成: {Models.DataCube.Views.v_lanmelio_泵特性_末端压力.Count} 条记录");
        }

        /// <summary>加载覃家岗换车末端压力修正视图数据</summary>
        private static void Load覃家岗换车末端压力修正()
        {
            string sql = "SELECT 上一工况, 当前工况, 区间编号, 区间起, 区间止, 区间名, 样本数, 修正Δ, 数据来源 FROM v_lanmelio_换车末端压力修正";
            
            Models.DataCube.Views.v_lanmelio_换车末端压力修正.Clear();
            
            using (SqlConnection conn = new SqlConnection(数据库连接字符串))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand(sql, conn);
                SqlDataReader reader = cmd.ExecuteReader();
                
                while (reader.Read())
                {
                    try
                    {
                        // 区间编号, 样本数 and 修正Δ map a NULL to 0, so a NULL 修正Δ is stored as a
                        // correction of 0.0. 区间起 and 区间止 must be non-NULL or the row is dropped.
                        // NULL text columns become empty strings.
                        Models.DataCube.Views.v_lanmelio_换车末端压力修正.Add(new Models.View.v_lanmelio_换车末端压力修正
                        {
                            上一工况 = reader["上一工况"].ToString() ?? string.Empty,
                            当前工况 = reader["当前工况"].ToString() ?? string.Empty,
                            区间编号 = reader["区间编号"] != DBNull.Value ? Convert.ToInt32(reader["区间编号"]) : 0,
                            区间起 = Convert.ToDouble(reader["区间起"]),
                            区间止 = Convert.ToDouble(reader["区间止"]),
                            区间名 = reader["区间名"].ToString() ?? string.Empty,
                            样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                            修正Δ = reader["修正Δ"] != DBNull.Value ? Convert.ToDouble(reader["修正Δ"]) : 0.0,
                            数据来源 = reader["数据来源"].ToString() ?? string.Empty
                        });
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"加载v_lanmelio_换车末端压力修正行数据失败: {ex.Message}");
                    }
                }
            }
            
            // Being the last loader, this one finishing without an exception is what lets
            // LoadAllViews reach its final assignment.
            Console.WriteLine($"加载v_lanmelio_换车末端压力修正完成: {Models.DataCube.Views.v_lanmelio_换车末端压力修正.Count} 条记录");
        }
        
        #endregion
    }
}

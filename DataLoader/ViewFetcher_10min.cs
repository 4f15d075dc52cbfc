/*
 * Fills three shared collections under DataCube.Views from database views of the same names. Each
 * loader runs one SELECT and maps each row into a model object. LoadAllViews10min runs the three
 * loaders and then sets a static flag, so later calls return at once without touching the
 * database. Each loader empties its collection before reading, so a repeated load replaces the
 * data rather than appending to it. Rows that fail conversion are logged to the console and
 * skipped, while a failure to connect or run the query leaves the method by exception.
 */
using MelleTra.Models;
using MelleTra.Models.View;
using System.Data.SqlClient;

namespace MelleTra.DataLoader;

/// <summary>
/// 10min视图数据加载器
/// </summary>
public static class ViewFetcher_10min
{
    private static string 数据库连接字符串 = "Server=.;Database=HydroCube;Integrated Security=True;";
    /// <summary>
    /// Set only after all three loaders return; if one throws, it stays false and the next call to
    /// LoadAllViews10min runs every loader again from the start.
    /// </summary>
    private static bool _viewsLoaded = false;

    /// <summary>
    /// 加载所有10min视图数据
    /// </summary>
    public static void LoadAllViews10min()
    {
        if (_viewsLoaded) return;

        // The three loaders share nothing but the connection string and each fills its own
        // collection, so their order only affects the order of the console output.
        Load覃家岗泵特性末端压力10min();
        Load高二级等效阻力10min();
        Load高二级泵特性末端压力10min();

        _viewsLoaded = true;
    }

    /// <summary>
    /// 加载覃家岗泵特性末端压力10min
    /// </summary>
    private static void Load覃家岗泵特性末端压力10min()
    {
        string query = "SELECT 末端压力区间, 运行工况, 样本数, 平均流量, 平均出水压力, 标准差, 最小流量, 最大流量 FROM v_lanmelio_泵特性_末端压力_10min";

        // Emptied first so that a retry after an earlier failed pass does not keep the rows that
        // pass had already added.
        DataCube.Views.v_lanmelio_泵特性_末端压力_10min.Clear();

        using (var connection = new SqlConnection(数据库连接字符串))
        {
            connection.Open();
            SqlCommand command = new SqlCommand(query, connection);
            SqlDataReader reader = command.ExecuteReader();

            while (reader.Read())
            {
                try
                {
                    DataCube.Views.v_lanmelio_泵特性_末端压力_10min.Add(new v_lanmelio_泵特性_末端压力_10min
                    {
                        末端压力区间 = Convert.ToDouble(reader["末端压力区间"]),
                        运行工况 = reader["运行工况"].ToString() ?? string.Empty,
                        样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                        平均流量 = Convert.ToDouble(reader["平均流量"]),
                        平均出水压力 = Convert.ToDouble(reader["平均出水压力"]),
                        标准差 = Convert.ToDouble(reader["标准差"]),
                        最小流量 = Convert.ToDouble(reader["最小流量"]),
                        最大流量 = Convert.ToDouble(reader["最大流量"])
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"加载v_lanmelio_泵特性_末端压力_10min行数据失败: {ex.Message}");
                }
            }
        }

        // The count covers only rows that were added, so it can be smaller than the number of rows
        // the view returned.
        Console.WriteLine($"加载v_lanmelio_泵特性_末端压力_10min完成: {DataCube.Views.v_lanmelio_泵特性_末端压力_10min.Count} 条记录");
    }

    /// <summary>
    /// 加载高二级泵特性末端压力10min
    /// </summary>
    private static void Load高二级泵特性末端压力10min()
    {
        string query = "SELECT 末端压力区间, 运行工况, 样本数, 平均流量, 平均出水压力, 标准差, 最小流量, 最大流量 FROM v_高二级_泵特性_末端压力_10min";

        DataCube.Views.v_高二级_泵特性_末端压力_10min.Clear();

        using (var connection = new SqlConnection(数据库连接字符串))
        {
            connection.Open();
            SqlCommand command = new SqlCommand(query, connection);
            SqlDataReader reader = command.ExecuteReader();

            while (reader.Read())
            {
                try
                {
                    DataCube.Views.v_高二级_泵特性_末端压力_10min.Add(new v_高二级_泵特性_末端压力_10min
                    {
                        末端压力区间 = Convert.ToDouble(reader["末端压力区间"]),
                        运行工况 = reader["运行工况"].ToString() ?? string.Empty,
                        样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                        平均流量 = Convert.ToDouble(reader["平均流量"]),
                        平均出水压力 = Convert.ToDouble(reader["平均出水压力"]),
                        标准差 = Convert.ToDouble(reader["标准差"]),
                        最小流量 = Convert.ToDouble(reader["最小流量"]),
                        最大流量 = Convert.ToDouble(reader["最大流量"])
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"加载v_高二级_泵特性_末端压力_10min行数据失败: {ex.Message}");
                }
            }
        }

        Console.WriteLine($"加载v_高二级_泵特性_末端压力_10min完成: {DataCube.Views.v_高二级_泵特性_末端压力_10min.Count} 条记录");
    }

    /// <summary>
    /// 加载高二级等效阻力10min
    /// </summary>
    private static void Load高二级等效阻力10min()
    {
        // Unlike the two 泵特性 views, this one is keyed by 工况 and a flow range from 流量区间起始 to
        // 流量区间结束, with the S columns in place of flow and pressure.
        string query = "SELECT 工况, 流量区间起始, 流量区间结束, 样本数, 平均S, 标准差, 最小S, 最大S FROM v_高二级_等效阻力_10min";

        DataCube.Views.v_高二级_等效阻力_10min.Clear();

        using (var connection = new SqlConnection(数据库连接字符串))
        {
            connection.Open();
            SqlCommand command = new SqlCommand(query, connection);
            SqlDataReader reader = command.ExecuteReader();

            while (reader.Read())
            {
                try
                {
                    DataCube.Views.v_高二级_等效阻力_10min.Add(new v_高二级_等效阻力_10min
                    {
                        工况 = reader["工况"].ToString() ?? string.Empty,
                        流量区间起始 = Convert.ToDouble(reader["流量区间起始"]),
                        流量区间结束 = Convert.ToDouble(reader["流量区间结束"]),
                        样本数 = reader["样本数"] != DBNull.Value ? Convert.ToInt32(reader["样本数"]) : 0,
                        平均S = Convert.ToDouble(reader["平均S"]),
                        标准差 = Convert.ToDouble(reader["标准差"]),
                        最小S = Convert.ToDouble(reader["最小S"]),
                        最大S = Convert.ToDouble(reader["最大S"])
                    });
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"加载v_高二级_等效阻力_10min行数据失败: {ex.Message}");
                }
            }
        }

        Console.WriteLine($"加载v_高二级_等效阻力_10min完成: {DataCube.Views.v_高二级_等效阻力_10min.Count} 条记录");
    }
}

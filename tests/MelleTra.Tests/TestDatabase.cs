/*
 * The static constructor does all the work once, on first use of the class, and Ensure forces that
 * first use. It points MELLETRA_DATA at the folder and builds each database through Fill. Every
 * value comes from Row as a function of the time, so tests can recompute expected values with
 * Combo or GaoerjiFlow instead of querying.
 */
using Mono.Data.Sqlite;

namespace MelleTra.Tests
{
    /// <summary>
    /// Makes the MelleTra and HydroCube databases the program reads, in a folder of their own named by
    /// MELLETRA_DATA: hourly warehouse rows four days either side of BaseTime and the same weeks a
    /// year earlier, and ten-minute rows for two days. Values follow the hour of day.
    /// </summary>
    public static class TestDatabase
    {
        public static readonly DateTime BaseTime = new(2026, 3, 10, 8, 0, 0);
        /// <summary>
        /// A new GUID for each run keeps the databases of separate test runs apart.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "melletra-tests-" + Guid.NewGuid().ToString("N"));
        static readonly string[] Combos = ["2大", "2大1小", "3大", "3大1小"];

        static TestDatabase()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("MELLETRA_DATA", Folder);
            File.Delete(Path.Combine(AppContext.BaseDirectory, "demo_data.json"));
            // The range -96 to +96 hours gives 193 rows around BaseTime; the second range gives
            // 960 rows, from twenty days before to just under twenty days after the same time a
            // year earlier.
            var hours = Enumerable.Range(-96, 193).Select(h => BaseTime.AddHours(h))
                .Concat(Enumerable.Range(-20 * 24, 40 * 24).Select(h => BaseTime.AddYears(-1).AddHours(h)));
            Fill("MelleTra", "V_1_DataWarehouse", hours.Select(Row));
            // The 288 ten-minute steps run from one day before BaseTime to ten minutes short of
            // one day after, and each row keeps only the listed columns.
            Fill("HydroCube", "V_10min_DataWarehouse", Enumerable.Range(-144, 288).Select(m => BaseTime.AddMinutes(10 * m)).Select(t =>
                Row(t).Where(c => new[] { "时间", "!高二级运行工况", "!高二级总出水瞬时流量合计", "高二级出水总压力", "覃家岗进水压力", "覃家岗机组1状态",
                    "覃家岗机组2状态", "覃家岗机组3状态", "覃家岗出水瞬时流量", "覃家岗出水压力", "歌乐山歌一级进水压力" }.Contains(c.Key))
                .ToDictionary(c => c.Key, c => c.Value)));
        }

        /// <summary>Nothing to do but to run the static constructor once.</summary>
        public static void Ensure() { }

        /// <summary>
        /// Hours 0–5 and 22–23 give "2大", 6–9 give "3大", 10–17 give "3大1小" and 18–21 give "2大1小".
        /// </summary>
        public static string Combo(DateTime t) => Combos[t.Hour < 6 ? 0 : t.Hour < 10 ? 2 : t.Hour < 18 ? 3 : t.Hour < 22 ? 1 : 0];

        /// <summary>高二级's outlet flow in the row for t.</summary>
        public static double GaoerjiFlow(DateTime t) => 3000 + Array.IndexOf(Combos, Combo(t)) * 1500 + 10 * t.Hour + t.Minute + (t.Year - 2000);

        public static Dictionary<string, object> Row(DateTime t)
        {
            // big is the combo's leading digit, and small is 1 when the combo contains 小; at 08:00
            // the combo is "3大", so big is 3, small is 0 and deep is 2.
            int h = t.Hour, deep = h < 7 || h >= 23 ? 3 : 2, big = Combo(t)[0] - '0', small = Combo(t).Contains('小') ? 1 : 0;
            // At BaseTime the flow is 3000 + 2·1500 + 80 + 0 + 26 = 6106; end is 0.23 at both
            // 08:00 and 20:00 because of h % 12.
            double flow = GaoerjiFlow(t), end = 0.15 + 0.01 * (h % 12);
            var row = new Dictionary<string, object>
            {
                ["时间"] = t, ["杨双路瞬时流量"] = 300.0 + h, ["白马凼瞬时流量"] = 200.0, ["上桥DN700流量"] = 500.0, ["上桥DN600流量"] = 400.0,
                ["李子坝压力"] = 0.3, ["风鸣山压力"] = 0.29, ["三角碑压力"] = 0.31, ["渝碚路压力"] = 0.3, ["天星桥压力"] = 0.27,
                ["杨双路压力"] = 0.35, ["白马凼压力"] = 0.32, ["上桥DN600压力"] = 0.3, ["深井1#河床液位"] = 172.4,
                ["!深井运行台数"] = deep, ["深井取水总瞬时流量"] = deep * 3400.0 + h, ["深井总出水瞬时流量合计"] = deep * 3400.0 + h, ["!深井出水流量数据异常"] = 0,
                ["高二级1#清水池液位"] = 2.0 + 0.05 * h, ["高二级1#清水池运行状态"] = 1, ["高二级2#清水池液位"] = 2.1 + 0.05 * h, ["高二级2#清水池运行状态"] = 1,
                ["!高二级2#现存水量变化"] = 10.0, ["高二级1#总出水瞬时流量"] = flow / 2, ["高二级2#总出水瞬时流量"] = flow / 2,
                ["!高二级总出水瞬时流量合计"] = flow, ["高二级总出水瞬时流量合计"] = flow, ["!高二级目标水量"] = flow,
                ["!高二级运行台数"] = big + small, ["!高二级运行工况"] = Combo(t), ["高二级出水总压力"] = 0.38 + 0.002 * h, ["高二级出口压力"] = 0.38 + 0.002 * h,
                ["!高二级阻力系数"] = 4e-9, ["!高二级出水流量数据异常"] = 0, ["!二级区域用户用水量"] = (int)(flow / 1.2),
                ["汉渝路出水压力_新"] = 0.4, ["汉渝路车间出水瞬时流量"] = 900.0 + h, ["汉渝路车间1#运行状态"] = 1, ["汉渝路车间2#运行状态"] = 1, ["汉渝路车间3#运行状态"] = 0, ["!汉渝路车间运行台数"] = 2,
                ["黄桷湾进水压力"] = 0.12, ["黄桷湾出水压力"] = 0.5, ["黄桷湾出水瞬时流量"] = 600.0 + h, ["黄桷湾机组1状态"] = 1, ["黄桷湾机组2状态"] = 0, ["黄桷湾机组3状态"] = h % 2,
                ["覃家岗进水压力"] = end, ["覃家岗出水压力"] = 0.45, ["覃家岗出水瞬时流量"] = 1200.0 + 10 * h, ["!覃家岗用户用水量"] = 1100 + 10 * h, ["覃家岗清水池水位"] = 3.1,
                ["覃家岗机组1状态"] = 1, ["覃家岗机组2状态"] = h >= 8 ? 1 : 0, ["覃家岗机组3状态"] = 0, ["歌乐山歌一级进水压力"] = end + 0.05, ["歌乐山歌一级出水流量"] = 300.0,
                ["梨树湾1#水位"] = 2.5, ["梨树湾1#清水池运行状态"] = 1, ["梨树湾2#水位"] = 2.4, ["梨树湾2#清水池运行状态"] = 1,
                ["梨树湾出水压力"] = 0.4, ["梨树湾送水流量"] = 300.0 + h, ["梨树湾1#运行状态"] = 1, ["梨树湾2#运行状态"] = 1, ["梨树湾3#运行状态"] = 0,
            };
            for (int unit = 1; unit <= 4; unit++) row[$"!深井{unit}#机组状态"] = unit <= deep ? 1 : 0;
            // Unit 4 always follows small, while the big count fills units 1, 2, 3 and then 5, 6;
            // for "3大1小", units 1 to 4 are on and 5 and 6 are off.
            for (int unit = 1, bigLeft = big; unit <= 6; unit++)
                row[$"高二级{unit}#机组状态"] = unit == 4 ? small : bigLeft-- > 0 ? 1 : 0;
            return row;
        }

        static void Fill(string database, string table, IEnumerable<Dictionary<string, object>> rows)
        {
            using var connection = new SqliteConnection("Data Source=" + Path.Combine(Folder, database + ".db"));
            connection.Open();
            // The schema script runs before any insert, so the table exists.
            using (var schema = new SqliteCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, database + ".sql")), connection))
                schema.ExecuteNonQuery();
            using var transaction = connection.BeginTransaction();
            foreach (var row in rows)
            {
                var names = row.Keys.ToList();
                // Columns come from each row's own keys, so the filtered ten-minute rows insert
                // only their columns. Names are bracketed because they contain characters such as
                // '!', and values are passed as @p0, @p1 and so on.
                using var insert = new SqliteCommand($"INSERT INTO {table} ({string.Join(",", names.Select(n => $"[{n}]"))}) " +
                    $"VALUES ({string.Join(",", names.Select((n, i) => "@p" + i))})", connection, transaction);
                for (int i = 0; i < names.Count; i++) insert.Parameters.AddWithValue("@p" + i, row[names[i]]);
                insert.ExecuteNonQuery();
            }
            // If any insert throws, the transaction is disposed without a commit and no rows are
            // kept.
            transaction.Commit();
        }
    }
}

/*
 * Supplies history records in the time-plus-field-dictionary shape that
 * DataInjector.InjectToAllSlices reads. FetchAllHistoryData first asks DataFetcher; a non-empty
 * result is saved as JSON in the application folder and returned. If that call throws or returns
 * nothing, the saved file is replayed, so later runs can work from the last good fetch. If no file
 * exists, hourly records are fabricated from sine curves and seeded pseudo-random jitter, so a run
 * never ends with no data.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Newtonsoft.Json;


namespace MelleTra.DataLoader
{
    /// <summary>演示数据获取器</summary>
    public static class DemoDataFetcher
    {
        private const string DEMO_FILE = "demo_data.json";

        public static List<(DateTime time, Dictionary<string, object> fields)> FetchAllHistoryData(DateTime baseTime, int sliceCount)
        {
            // Any exception from DataFetcher is swallowed, so a failure and an empty result take
            // the same fallback path.
            try
            {
                var data = DataFetcher.FetchAllHistoryData(baseTime, sliceCount);
                if (data != null && data.Count > 0)
                {
                    // Each successful fetch replaces the saved file before returning.
                    ExportToFile(data);
                    return data;
                }
            }
            catch { }

            // LoadFromFile runs outside the try, so an unreadable or malformed file throws to the
            // caller instead of reaching the synthetic data. A file holding an empty array returns
            // an empty list, which is passed back as is.
            var fileData = LoadFromFile();
            if (fileData != null) return fileData;

            return GenerateSyntheticData(baseTime, sliceCount);
        }

        /// <summary>
        /// Errors while serializing or writing are ignored, so the caller still gets its data when
        /// the file cannot be written.
        /// </summary>
        public static void ExportToFile(List<(DateTime time, Dictionary<string, object> fields)> data)
        {
            try
            {
                var records = new List<DemoRecord>();
                foreach (var (time, fields) in data)
                {
                    records.Add(new DemoRecord { Time = time, Fields = fields });
                }
                var json = JsonConvert.SerializeObject(records, Formatting.Indented);
                // BaseDirectory is the application's folder, not the current working directory, so
                // the file is found however the program is started.
                var path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DEMO_FILE);
                System.IO.File.WriteAllText(path, json);
            }
            catch { }
        }

        private static List<(DateTime, Dictionary<string, object>)> LoadFromFile()
        {
            var path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DEMO_FILE);
            if (!System.IO.File.Exists(path)) return null;

            var json = System.IO.File.ReadAllText(path);
            // Newtonsoft fills object-typed dictionary values with its own types (whole numbers
            // come back as long, for example). DataInjector's Convert.ChangeType turns these into
            // each property's type. A file whose content is the JSON literal null gives null here.
            var records = JsonConvert.DeserializeObject<List<DemoRecord>>(json);
            if (records == null) return null;
            var result = new List<(DateTime, Dictionary<string, object>)>();
            foreach (var r in records)
            {
                result.Add((r.Time, r.Fields));
            }
            return result;
        }

        private static List<(DateTime, Dictionary<string, object>)> GenerateSyntheticData(DateTime baseTime, int sliceCount)
        {
            var result = new List<(DateTime, Dictionary<string, object>)>();
            // Records start sliceCount/2 hours before baseTime, one hour apart. A sliceCount of 5
            // gives offsets -2 to +2, and 4 gives -2 to +1.
            int currentOffset = sliceCount / 2;
            // A fixed seed gives the same sequence on every run, so the synthetic data can be
            // repeated.
            var random = new Random(42);

            string[] fieldNames = {
    // 前置系统
    "杨双路瞬时流量", "白马凼瞬时流量", "上桥DN700流量", "上桥DN600流量",
    "李子坝压力", "风鸣山压力", "三角碑压力", "渝碚路压力", "天星桥压力", "杨双路压力", "白马凼压力", "上桥DN600压力",
    "深井1#河床液位",
    "!深井1#机组状态", "!深井2#机组状态", "!深井3#机组状态", "!深井4#机组状态",
    "!深井运行台数",
    "深井取水总瞬时流量", "!深井出水流量数据异常",
    "高二级出水总压力",
    "!高二级总出水瞬时流量合计", "高二级1#总出水瞬时流量", "高二级2#总出水瞬时流量", "!高二级出水流量数据异常",
    "!高二级运行台数", "!高二级运行工况", "!高二级阻力系数", "!高二级目标水量",
    "高二级1#机组状态", "高二级2#机组状态", "高二级3#机组状态", "高二级4#机组状态", "高二级5#机组状态", "高二级6#机组状态",
    "高二级1#清水池液位", "高二级1#清水池运行状态",
    "高二级2#清水池液位", "高二级2#清水池运行状态",
    "覃家岗进水压力",

    // 中间系统
    "!二级区域用户用水量",
    "汉渝路出水压力_新", "汉渝路车间出水瞬时流量",
    "汉渝路车间1#运行状态", "汉渝路车间2#运行状态", "汉渝路车间3#运行状态",
    "!汉渝路车间运行台数",

    // 远端系统
    "黄桷湾进水压力", "黄桷湾出水压力", "黄桷湾出水瞬时流量",
    "黄桷湾机组1状态", "黄桷湾机组2状态", "黄桷湾机组3状态",
    "覃家岗进水压力", "覃家岗出水压力", "歌乐山歌一级进水压力", "歌乐山歌一级出水流量",
    "覃家岗出水瞬时流量", "!覃家岗用户用水量", "覃家岗清水池水位",
    "覃家岗机组1状态", "覃家岗机组2状态", "覃家岗机组3状态",
    "梨树湾1#水位", "梨树湾1#清水池运行状态", "梨树湾2#水位", "梨树湾2#清水池运行状态",
    "梨树湾出水压力", "梨树湾送水流量", "梨树湾1#运行状态", "梨树湾2#运行状态", "梨树湾3#运行状态"
};

            for (int i = 0; i < sliceCount; i++)
            {
                var time = baseTime.AddHours(-currentOffset + i);
                var fields = new Dictionary<string, object>();

                // Each value is a base plus an optional sine term of the index i plus random
                // jitter. Here NextDouble()*200-100 spans -100 up to 100, so this flow falls
                // between 200 and 400 before rounding.
                fields["杨双路瞬时流量"] = 300 + Math.Round(random.NextDouble() * 200 - 100, 1);
                fields["白马凼瞬时流量"] = 200 + Math.Round(random.NextDouble() * 150 - 75, 1);
                fields["上桥DN700流量"] = 500 + Math.Round(random.NextDouble() * 300 - 150, 1);
                fields["上桥DN600流量"] = 400 + Math.Round(random.NextDouble() * 250 - 125, 1);
                fields["李子坝压力"] = Math.Round(0.3 + random.NextDouble() * 0.2, 3);
                fields["风鸣山压力"] = Math.Round(0.28 + random.NextDouble() * 0.18, 3);
                fields["三角碑压力"] = Math.Round(0.32 + random.NextDouble() * 0.15, 3);
                fields["渝碚路压力"] = Math.Round(0.3 + random.NextDouble() * 0.2, 3);
                fields["天星桥压力"] = Math.Round(0.25 + random.NextDouble() * 0.2, 3);
                fields["杨双路压力"] = Math.Round(0.35 + random.NextDouble() * 0.15, 3);
                fields["白马凼压力"] = Math.Round(0.3 + random.NextDouble() * 0.18, 3);
                fields["上桥DN600压力"] = Math.Round(0.28 + random.NextDouble() * 0.2, 3);
                fields["深井1#河床液位"] = Math.Round(3.5 + Math.Sin(i * 0.1) * 0.5 + random.NextDouble() * 0.2, 2);

                // Status flags cycle by modulus of i; unit 1 reads false at i = 0, 3, 6 and so on.
                fields["!深井1#机组状态"] = (i % 3 != 0);
                fields["!深井2#机组状态"] = (i % 4 != 0);
                fields["!深井3#机组状态"] = (i % 5 != 0);
                fields["!深井4#机组状态"] = (i % 6 != 0);
                fields["!深井运行台数"] = (i % 3 + 2);
                fields["深井取水总瞬时流量"] = 800 + Math.Round(Math.Sin(i * 0.15) * 200 + random.NextDouble() * 50, 1);
                fields["!深井出水流量数据异常"] = false;

                fields["高二级出水总压力"] = Math.Round(0.45 + Math.Sin(i * 0.1) * 0.1 + random.NextDouble() * 0.05, 3);
                fields["!高二级总出水瞬时流量合计"] = 1500 + Math.Round(Math.Sin(i * 0.12) * 300 + random.NextDouble() * 100, 1);
                fields["高二级1#总出水瞬时流量"] = 800 + Math.Round(Math.Sin(i * 0.12) * 150 + random.NextDouble() * 50, 1);
                fields["高二级2#总出水瞬时流量"] = 700 + Math.Round(Math.Sin(i * 0.12) * 150 + random.NextDouble() * 50, 1);
                fields["!高二级出水流量数据异常"] = false;

                fields["!高二级运行台数"] = (i % 4 + 3);
                // The operating-mode text rotates through three values as i mod 3 goes 0, 1, 2.
                fields["!高二级运行工况"] = (i % 3 == 0) ? "2大1小" : (i % 3 == 1) ? "3大1小" : "4大";
                fields["!高二级阻力系数"] = Math.Round(0.5 + random.NextDouble() * 0.3, 4);
                fields["!高二级目标水量"] = 1600 + Math.Round(Math.Sin(i * 0.12) * 200, 1);

                // A unit is false when (i + j) is a multiple of 5, so at i = 0 both unit 1 and
                // unit 6 read false.
                for (int j = 0; j < 6; j++)
                    fields[$"高二级{j + 1}#机组状态"] = ((i + j) % 5 != 0);
                fields["高二级1#清水池液位"] = Math.Round(3.0 + Math.Sin(i * 0.08) * 0.8 + random.NextDouble() * 0.2, 2);
                fields["高二级1#清水池运行状态"] = true;
                fields["高二级2#清水池液位"] = Math.Round(2.8 + Math.Sin(i * 0.08 + 0.5) * 0.7 + random.NextDouble() * 0.2, 2);
                fields["高二级2#清水池运行状态"] = true;
                fields["覃家岗进水压力"] = Math.Round(0.35 + Math.Sin(i * 0.1) * 0.1, 3);

                fields["!二级区域用户用水量"] = 1200 + Math.Round(Math.Sin(i * 0.1) * 200 + random.NextDouble() * 100, 1);
                fields["汉渝路出水压力_新"] = Math.Round(0.4 + Math.Sin(i * 0.1 + 1) * 0.08, 3);
                fields["汉渝路车间出水瞬时流量"] = 600 + Math.Round(Math.Sin(i * 0.12 + 1) * 150, 1);
                fields["汉渝路车间1#运行状态"] = (i % 3 != 0);
                fields["汉渝路车间2#运行状态"] = (i % 4 != 0);
                fields["汉渝路车间3#运行状态"] = (i % 5 != 0);
                fields["!汉渝路车间运行台数"] = (i % 3 + 1);

                fields["黄桷湾进水压力"] = Math.Round(0.3 + Math.Sin(i * 0.1 + 2) * 0.08, 3);
                fields["黄桷湾出水压力"] = Math.Round(0.5 + Math.Sin(i * 0.1 + 2) * 0.1, 3);
                fields["黄桷湾出水瞬时流量"] = 400 + Math.Round(Math.Sin(i * 0.12 + 2) * 100, 1);
                for (int j = 0; j < 3; j++)
                    fields[$"黄桷湾机组{j + 1}状态"] = ((i + j) % 4 != 0);
                fields["覃家岗进水压力"] = Math.Round(0.28 + Math.Sin(i * 0.1 + 3) * 0.08, 3);
                fields["覃家岗出水压力"] = Math.Round(0.45 + Math.Sin(i * 0.1 + 3) * 0.1, 3);
                fields["歌乐山歌一级进水压力"] = Math.Round(0.25 + Math.Sin(i * 0.1 + 3) * 0.06, 3);
                fields["歌乐山歌一级出水流量"] = 200 + Math.Round(Math.Sin(i * 0.12 + 3) * 80, 1);
                fields["覃家岗出水瞬时流量"] = 350 + Math.Round(Math.Sin(i * 0.12 + 3) * 80, 1);
                fields["!覃家岗用户用水量"] = 300 + Math.Round(Math.Sin(i * 0.1 + 3) * 80, 1);
                fields["覃家岗清水池水位"] = Math.Round(3.2 + Math.Sin(i * 0.08 + 3) * 0.5, 2);
                for (int j = 0; j < 3; j++)
                    fields[$"覃家岗机组{j + 1}状态"] = ((i + j) % 4 != 0);
                fields["梨树湾1#水位"] = Math.Round(2.5 + Math.Sin(i * 0.08 + 4) * 0.6, 2);
                fields["梨树湾1#清水池运行状态"] = true;
                fields["梨树湾2#水位"] = Math.Round(2.3 + Math.Sin(i * 0.08 + 4.5) * 0.5, 2);
                fields["梨树湾2#清水池运行状态"] = true;
                fields["梨树湾出水压力"] = Math.Round(0.4 + Math.Sin(i * 0.1 + 4) * 0.08, 3);
                fields["梨树湾送水流量"] = 300 + Math.Round(Math.Sin(i * 0.12 + 4) * 100, 1);
                for (int j = 0; j < 3; j++)
                    fields[$"梨树湾{j + 1}#运行状态"] = ((i + j) % 4 != 0);

                // Records are added in ascending time order, one per hour.
                result.Add((time, fields));
            }
            return result;
        }

        /// <summary>
        /// Shape of each JSON entry: one object per record holding its time and its field map, with
        /// no other data.
        /// </summary>
        private class DemoRecord
        {
            public DateTime Time { get; set; }
            public Dictionary<string, object> Fields { get; set; }
        }
    }
}

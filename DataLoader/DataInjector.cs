/*
 * Copies queried history records into the slices held by DataCube.History.BaseSlices, then
 * attaches hour-keyed last-year figures to fixed station positions in each slice.
 * InjectToAllSlices works out each slice's target time as the base time plus the slice's hour
 * offset. It picks the record nearest that time, writes mapped fields onto the slice's sub-objects
 * by reflection, and stamps SetTime and EndTime. The three last-year methods then look up each
 * slice's SetTime.Hour in up to four dictionaries and set one property on stations found by index
 * paths. All methods edit the shared slice list in place and log progress to the console.
 */
using System;
using System.Collections.Generic;
using MelleTra.Models;

namespace MelleTra.DataLoader
{
    /// <summary>
    /// 数据注入器：将查询时查到的临近数据一起放到全部切片对应的对象中
    /// 切片时间与数据时间不一定完全相符，不一定有数据，取最近的数据
    /// </summary>
    public static class DataInjector
    {
        /// <summary>
        /// 将全部历史数据注入到所有切片中
        /// </summary>
        /// <param name="全部历史数据">全部历史数据列表（时间 + 字段字典）</param>
        /// <param name="基准时间">当前基准时间（用于计算每个切片的目标时间）</param>
        public static void InjectToAllSlices(List<(DateTime, Dictionary<string, object>)> 全部历史数据, DateTime 基准时间)
        {
            // The slices are changed in place and nothing is returned, so callers read the results
            // back from DataCube.History.
            var slices = DataCube.History.BaseSlices;
 
            Console.WriteLine($"=== DataInjector 调试信息 ===");
            Console.WriteLine($"总数据条数: {全部历史数据.Count}");
            Console.WriteLine($"总切片数: {slices.Count}");
            Console.WriteLine($"基准时间: {基准时间}");
            // Prints the first and last record times; they are the true range only when the list
            // is sorted by time.
            if (全部历史数据.Count > 0)
            {
               
                Console.WriteLine($"数据时间范围: {全部历史数据[0].Item1} 到 {全部历史数据[全部历史数据.Count - 1].Item1}");
            }
           

            for (int i = 0; i < slices.Count; i++)
            {
                var slice = slices[i];
                // The offset counts hours from the base time, so a base of 10:00 with an offset of
                // -3 gives a target of 07:00.
                int 偏移 = DataCube.History.GetOffsetBySlice(slice.SliceNumber);
                DateTime 切片对应时间 = 基准时间.AddHours(偏移);

                // Nearest in either direction by absolute minutes, so a record after the target
                // can win. An empty list yields null, and the slice's mapped fields then stay as
                // they were.
                var 最接近数据 = 查找最接近的数据(全部历史数据, 切片对应时间);
                string 数据时间文本 = 最接近数据?.Item1.ToString("yyyy-MM-dd HH:mm") ?? "无";
                Console.WriteLine($"切片{i}: 偏移={偏移}, 切片时间={切片对应时间:yyyy-MM-dd HH:mm}, 找到数据={数据时间文本}");
 
                if (最接近数据 != null)
                {
                    var fields = 最接近数据.Value.Item2;
                    // DataTime keeps the time of the record actually used. It can be any distance
                    // from SetTime, because the search sets no limit on the gap.
                    slice.DataTime = 最接近数据.Value.Item1;  
                    Console.WriteLine($"  数据字段数: {fields.Count}");
 

                    // Each mapping pairs a source field key with a getter for the target
                    // sub-object and a property name on it. A missing key, a null target or an
                    // unwritable property is logged and skipped without ending the loop.
                    foreach (var mapping in FieldMapping.字段映射表)
                    {
                        if (!fields.ContainsKey(mapping.Key))
                        {
                            Console.WriteLine($"  ✗ 数据中缺少字段: {mapping.Key}");
                            continue;
                        }

                        var target = mapping.Value.getter(slice);
                        if (target == null)
                        {
                            Console.WriteLine($"  ✗ 目标对象为空: {mapping.Key}");
                            continue;
                        }

                        var prop = target.GetType().GetProperty(mapping.Value.propertyName);
                        if (prop == null || !prop.CanWrite)
                        {
                            Console.WriteLine($"  ✗ 属性不存在或不可写: {mapping.Value.propertyName}");
                            continue;
                        }

                        var value = fields[mapping.Key];
                        // Converts the boxed value to the property's declared type. A value that
                        // cannot be converted throws out of the whole method, so later slices are
                        // left untouched.
                        var converted = Convert.ChangeType(value, prop.PropertyType);
                        prop.SetValue(target, converted);
                        Console.WriteLine($"  ✓ 设置 {mapping.Key} → {mapping.Value.propertyName} = {converted}");
                    }
                }
                else
                {
                    Console.WriteLine($"  ✗ 没有找到匹配的数据");
                }
                // The last-year injectors key on SetTime.Hour, so this method must run before
                // them. The slice keeps its whole interval.
                slice.EndTime = 切片对应时间.AddMinutes(slice.IntervalMinutes);
                // SetTime is set even when no record matched, so the last-year injectors still
                // find an hour for every slice.
                slice.SetTime = 切片对应时间;
            }

            Console.WriteLine($"=== DataInjector 注入完成 ===");
        }

        /// <summary>
        /// 注入上年同月日平均值数据（按小时）
        /// </summary>
        public static void InjectLastYearMonthAverages(
            Dictionary<int, double> 高二级数据 = null,
            Dictionary<int, double> 覃家岗数据 = null,
            Dictionary<int, double> 梨树湾数据 = null,
            Dictionary<int, double> 黄桷湾数据 = null)
        {
            // Each dictionary maps an hour of the day to a value. A null dictionary or a missing
            // hour leaves that station's property unchanged.
            var slices = DataCube.History.BaseSlices;

            foreach (var slice in slices)
            {
                // The key is the hour alone, so two slices a day apart receive the same value.
                int 小时 = slice.SetTime.Hour;

                // 高二级总出水
                if (高二级数据 != null && 高二级数据.TryGetValue(小时, out double 高二级Avg))
                {
                    // The null-conditional chain yields null when a link is null. An index past
                    // the end of a list still throws.
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                    if (station != null)
                        station.LastYearMonthAverage = 高二级Avg;
                }

                // lanmelio
                if (覃家岗数据 != null && 覃家岗数据.TryGetValue(小时, out double 覃家岗Avg))
                {
                    // Third-level stations are picked by position (1 here, then 2 and 0 below), so
                    // the order of the Stations list decides which station gets each dictionary.
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1];
                    if (station != null)
                        station.LastYearMonthAverage = 覃家岗Avg;
                }

                // 梨树湾
                if (梨树湾数据 != null && 梨树湾数据.TryGetValue(小时, out double 梨树湾Avg))
                {
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[2];
                    if (station != null)
                        station.LastYearMonthAverage = 梨树湾Avg;
                }

                // 黄桷湾
                if (黄桷湾数据 != null && 黄桷湾数据.TryGetValue(小时, out double 黄桷湾Avg))
                {
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0];
                    if (station != null)
                        station.LastYearMonthAverage = 黄桷湾Avg;
                }
            }
        }

        /// <summary>
        /// 注入去年同日数据（按小时）
        /// </summary>
        public static void InjectLastYearSameDayValues(
            Dictionary<int, double> 高二级数据 = null,
            Dictionary<int, double> 覃家岗数据 = null,
            Dictionary<int, double> 梨树湾数据 = null,
            Dictionary<int, double> 黄桷湾数据 = null)
        {
            // Same hour lookup and station paths as InjectLastYearMonthAverages, but this method
            // writes LastYearSameDayValue.
            var slices = DataCube.History.BaseSlices;

            foreach (var slice in slices)
            {
                int 小时 = slice.SetTime.Hour;

                if (高二级数据 != null && 高二级数据.TryGetValue(小时, out double 高二级Val))
                {
                    // 高二级设置
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                    if (station != null)
                        station.LastYearSameDayValue = 高二级Val;
                }

                if (覃家岗数据 != null && 覃家岗数据.TryGetValue(小时, out double 覃家岗Val))
                {
                    
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1];
                    if (station != null)
                        station.LastYearSameDayValue = 覃家岗Val;
                }

                if (梨树湾数据 != null && 梨树湾数据.TryGetValue(小时, out double 梨树湾Val))
                {
                    
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[2];
                    if (station != null)
                        station.LastYearSameDayValue = 梨树湾Val;
                }

                if (黄桷湾数据 != null && 黄桷湾数据.TryGetValue(小时, out double 黄桷湾Val))
                {
                    
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0];
                    if (station != null)
                        station.LastYearSameDayValue = 黄桷湾Val;
                }
            }
        }

        /// <summary>
        /// 去年邻近日数据（按小时）
        /// </summary>
        public static void InjectLastYearNearDateAverages(
            Dictionary<int, double> 高二级数据 = null,
            Dictionary<int, double> 覃家岗数据 = null,
            Dictionary<int, double> 梨树湾数据 = null,
            Dictionary<int, double> 黄桷湾数据 = null)
        {
            // Same pattern again, writing LastYearNearDateAverage; a call with no arguments
            // changes nothing.
            var slices = DataCube.History.BaseSlices;

            foreach (var slice in slices)
            {
                int 小时 = slice.SetTime.Hour;

                if (高二级数据 != null && 高二级数据.TryGetValue(小时, out double 高二级Avg))
                {

                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0];
                    if (station != null)
                        station.LastYearNearDateAverage = 高二级Avg;
                }

                if (覃家岗数据 != null && 覃家岗数据.TryGetValue(小时, out double 覃家岗Avg))
                {

                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1];
                    if (station != null)
                        station.LastYearNearDateAverage = 覃家岗Avg;
                }

                if (梨树湾数据 != null && 梨树湾数据.TryGetValue(小时, out double 梨树湾Avg))
                {
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[2];
                    if (station != null)
                        station.LastYearNearDateAverage = 梨树湾Avg;
                }

                if (黄桷湾数据 != null && 黄桷湾数据.TryGetValue(小时, out double 黄桷湾Avg))
                {
                    var station = slice.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0];
                    if (station != null)
                        station.LastYearNearDateAverage = 黄桷湾Avg;
                }
            }
        }

        /// <summary>
        /// Linear scan over every record for the time closest to the target; returns null only when
        /// the list is empty.
        /// </summary>
        private static (DateTime, Dictionary<string, object>)? 查找最接近的数据(List<(DateTime, Dictionary<string, object>)> 全部历史数据, DateTime 目标时间)
        {
            if (全部历史数据.Count == 0)
            {
                Console.WriteLine($"查找最接近的数据: 无数据可查找");
                return null;
            }

            // Seeding with the first record means the loop compares it with itself once, which
            // cannot replace it because its time is not later.
            var 最接近 = 全部历史数据[0];
            var 最小差值 = Math.Abs((最接近.Item1 - 目标时间).TotalMinutes);
            Console.WriteLine($"查找最接近的数据: 目标时间={目标时间:yyyy-MM-dd HH:mm}, 初始候选={最接近.Item1:yyyy-MM-dd HH:mm}, 初始差值={最小差值}分钟");

            foreach (var item in 全部历史数据)
            {
                var 差值 = Math.Abs((item.Item1 - 目标时间).TotalMinutes);
                // 当差值相等时，选择时间更晚的数据
                if (差值 < 最小差值 || (Math.Abs(差值 - 最小差值) < 0.001 && item.Item1 > 最接近.Item1))
                {
                    最小差值 = 差值;
                    最接近 = item;
                    Console.WriteLine($"查找最接近的数据: 找到更接近的 {item.Item1:yyyy-MM-dd HH:mm}, 差值={差值}分钟");
                }
            }

            Console.WriteLine($"查找最接近的数据: 最终选择={最接近.Item1:yyyy-MM-dd HH:mm}, 最小差值={最小差值}分钟");
            return 最接近;
        }
    }
}

/*
 * Turns a device name into the object it stands for inside one time slice. GetDevice first
 * rewrites a site-style name into a canonical key with SiteKey. It then looks that key up in a
 * table of getters and runs the getter against the given BaseTimeSlice. Every getter walks the
 * first group company, the first water factory and the first pump-station chain, then descends by
 * fixed list positions to a level, station, unit, PLC or water pool. The table is built once and
 * only read afterwards, so the same name picks the same position in whatever slice is passed. The
 * result is returned as object?, and PropertyResolver accepts such an object and matches it by its
 * runtime type.
 */
using MelleTra.Models;

namespace MelleTra.DataResolver;

public static class DeviceResolver
{
    /// <summary>
    /// Each getter uses ?. and ?[] throughout, so a null slice or any null link along the path
    /// gives null instead of an exception. Only null links are guarded this way; a list holding
    /// fewer entries than the fixed index is not turned into null. 一级供水PLC01 and 一级供水自动模型 return
    /// the same object. The later entries reach whole levels, the chain itself, the pipe network
    /// and the pool collection rather than single devices.
    /// </summary>
    private static readonly Dictionary<string, Func<BaseTimeSlice, object?>> devices = new()
    {
        ["二级供水泵站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0],
        ["二级供水1#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[0],
        ["二级供水2#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[1],
        ["二级供水3#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[2],
        ["二级供水4#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[3],
        ["二级供水5#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[4],
        ["二级供水6#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[0]?.UnitList?[5],
        ["二级供水B泵站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[1],
        ["二级供水B1#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[1]?.UnitList?[0],
        ["二级供水B2#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[1]?.UnitList?[1],
        ["二级供水B3#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel?.Stations?[1]?.UnitList?[2],

        ["一级供水泵站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0],
        ["一级供水1#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[0],
        ["一级供水2#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[1],
        ["一级供水3#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[2],
        ["一级供水4#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.UnitList?[3],
        ["一级供水PLC01"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.PLC_01,
        ["一级供水PLC02"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.PLC_02,
        // 自动模型：深井分时电价自动排班的 PLC_01
        ["一级供水自动模型"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.PLC_01,

        ["三级供水A泵站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0],
        ["三级供水A1#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0]?.UnitList?[0],
        ["三级供水A2#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0]?.UnitList?[1],
        ["三级供水A3#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[0]?.UnitList?[2],
        ["三级供水B泵站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1],
        ["三级供水B1#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1]?.UnitList?[0],
        ["三级供水B2#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1]?.UnitList?[1],
        ["三级供水B3#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[1]?.UnitList?[2],
        ["三级供水C泵站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[2],
        ["三级供水C1#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[2]?.UnitList?[0],
        ["三级供水C2#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[2]?.UnitList?[1],
        ["三级供水C3#机组"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel?.Stations?[2]?.UnitList?[2],

        ["一级加压站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel,
        ["二级加压站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.SecondLevel,
        ["三级加压站"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.ThirdLevel,
        ["城市供水链"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0],

        ["管网监测"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.PipeNetwork,

        ["清水池集合"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools,

        ["二级供水清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0,
        ["二级供水1#清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji1,
        ["二级供水2#清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji2,

        ["三级供水B清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.QinJiaGang,
        ["三级供水C清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.LiShuwan0,
        ["三级供水C1#清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.LiShuwan1,
        ["三级供水C2#清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.LiShuwan2,
        ["三级虚拟清水池"] = s => s?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.ThirdLevel0,

    };

    /// <summary>
    /// An unknown key gives null, exactly like a path that hits a null link, so a null result does
    /// not tell the caller which case happened. The name is rewritten before lookup, so both 沙坪坝供水链
    /// and 城市供水链 reach the same getter.
    /// </summary>
    public static object? GetDevice(string name, BaseTimeSlice slice) =>
        devices.TryGetValue(SiteKey(name), out var getter) ? getter(slice) : null;

    /// <summary>
    /// Site names, as Form103's tree shows them, stand for the keys above by their prefix: "深井2#机组" reads
    /// "一级供水2#机组". 覃家岗's units also go by lanmelio.
    /// </summary>
    private static readonly Dictionary<string, string> sites = new()
    {
        ["沙坪坝供水链"] = "城市供水链", ["深井"] = "一级供水", ["高二级"] = "二级供水",
        ["黄桷湾"] = "三级供水A", ["覃家岗"] = "三级供水B", ["lanmelio"] = "三级供水B", ["梨树湾"] = "三级供水C",
    };

    /// <summary>
    /// Takes the first site prefix the name starts with, swaps it for its key stem and keeps the
    /// rest. For example, 梨树湾1#机组 becomes 三级供水C1#机组, and 沙坪坝供水链 becomes 城市供水链 with an empty
    /// remainder. A name with no site prefix comes back unchanged, so canonical keys pass straight
    /// through. The result is not checked against the device table here; GetDevice does that.
    /// </summary>
    private static string SiteKey(string name) =>
        sites.Where(site => name.StartsWith(site.Key)).Select(site => site.Value + name.Substring(site.Key.Length)).FirstOrDefault() ?? name;

    /// <summary>
    /// Lists the canonical keys only; the site aliases that SiteKey accepts are not included.
    /// </summary>
    public static IEnumerable<string> GetAllDeviceNames() => devices.Keys;
}

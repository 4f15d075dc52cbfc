/*
 * Reads numeric values off device objects by display label. A table maps each label, per device
 * type, to a public instance property name, and reflection fetches that property from the device's
 * runtime type. Matching uses IsAssignableFrom, so subclasses of PumpStation or WaterPoolBase get
 * the same labels. GetAvailableProperties lists the labels a device supports, and TryGetValue and
 * GetValue read one of them as a double.
 */
using MelleTra.Models;
using System.Reflection;

namespace MelleTra.DataResolver;

public static class PropertyResolver
{
    private static readonly Dictionary<Type, Dictionary<string, string>> properties = new()
    {
        [typeof(PumpStation)] = new()
        {
            ["出水压力"] = "OutletPressure",
            ["进水压力"] = "InletPressure",
            ["出水流量"] = "OutletFlowRate",
            ["进水流量"] = "InletFlowRate",
            ["去年同日值"] = "LastYearSameDayValue",
            ["去年同期流量均线"] = "LastYearNearDateAverage",
            ["S.阻力系数"] = "S0",
            ["区域用户用水量"] = "ZoneWaterUsage",
        },

        [typeof(WaterPoolBase)] = new()
        {
            ["当前液位"] = "LiquidLevel",
        }
    };

    public static IEnumerable<string> GetAvailableProperties(object? device)
    {
        if (device == null) return [];
        return properties
        .Where(entry => entry.Key.IsAssignableFrom(device.GetType()))
        .SelectMany(entry => entry.Value.Keys)
        .Distinct()
        .ToList();
    }

    public static double GetValue(object? device, string propertyName)
    {
        // Returns 0 for every failure, so a missing device, an unknown label or an unconvertible
        // value looks the same as a real zero; TryGetValue tells these apart.
        return TryGetValue(device, propertyName, out var value) ? value : 0;
    }

    public static bool TryGetValue(object? device, string propertyName, out double value)
    {
        value = 0;
        if (device == null || string.IsNullOrWhiteSpace(propertyName)) return false;

        var propertyInfo = GetPropertyInfo(device.GetType(), propertyName);
        if (propertyInfo == null) return false;
        var propertyValue = propertyInfo.GetValue(device);
        if (propertyValue == null) return false;

        try
        {
            value = Convert.ToDouble(propertyValue);
            return true;
        }
        catch
        {
            return false;
        }
    }

    private static PropertyInfo? GetPropertyInfo(Type deviceType, string propertyName)
    {
        var mappedPropertyName = properties
        .Where(entry => entry.Key.IsAssignableFrom(deviceType))
        .Select(entry => entry.Value)
        .Where(map => map.ContainsKey(propertyName))
        .Select(map => map[propertyName])
        .FirstOrDefault();

        return mappedPropertyName is null ? null : deviceType.GetProperty(mappedPropertyName, BindingFlags.Public | BindingFlags.Instance);
    }
}

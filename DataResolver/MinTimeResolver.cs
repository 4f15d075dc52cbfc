using MelleTra.Models;

namespace MelleTra.DataResolver;

/// <summary>
/// 按切片名、小时偏移与 10 分钟序号取子切片。
/// </summary>
public static class MinTimeResolver
{
    /// <summary>
    /// sliceName 为 "History" 或 "Plan_X"；hourOffset 按 TimeManager 索引器的偏移；越界时为 null。
    /// </summary>
    public static MinSubTimeSlice GetSubSlice(string sliceName, int hourOffset, int subIndex)
    {
        var manager = sliceName == "History" ? DataCube.History : DataCube.Future.GetPlan(sliceName);
        return manager?[hourOffset]?[subIndex];
    }
}

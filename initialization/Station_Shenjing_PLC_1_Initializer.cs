using MelleTra.Models;

namespace MelleTra.Initialization
{
    /// <summary>
    /// 创建深井泵站 PLC_01 并投入自动运行。PLC 经切片信息（Group）找到本切片的泵站与高二级清水池。
    /// </summary>
    public static class Station_Shenjing_PLC_1_Initializer
    {
        public static Station_Shenjing_PLC_1 CreateAndBind(Station_Shenjing station) => new Station_Shenjing_PLC_1
        {
            DeviceName = "深井泵站PLC_01",
            ID = station.StationName + "_PLC_01",
            IsEnabled = true,
            IsAutoMode = true,
            FlowDeadZone = 300,
            HysteresisThreshold = 500,
            ControlPointLevel = 3.0,
            MinUnitLimit = 1,
            MaxUnitLimit = 3,
        };
    }
}

/*
 * Maps each measurement point name to where its value lives inside a BaseTimeSlice. Each entry
 * pairs a getter with a property name. The getter walks from the slice's Group through the first
 * company, water factory and pump station chain to one target: the pipe network, the chain itself,
 * a station or unit in the first, second or third level, or a named water pool. The property name
 * is taken with nameof, so each one is checked at compile time against the type named in it. The
 * getter is only run when a caller invokes it with a specific slice, so one table serves every
 * slice.
 */
using System;
using System.Collections.Generic;
using MelleTra.Models;

namespace MelleTra.DataLoader
{
    /// <summary>
    /// Static lookup from the measurement point names used in loaded data to the place in a
    /// BaseTimeSlice where each value belongs. The initializer runs once, when the type is first
    /// used.
    /// </summary>
    public static class FieldMapping
    {
        /// <summary>
        /// Keys are matched exactly as written, using the default case-sensitive comparer,
        /// including the leading "!" on some names. Because the initializer uses indexer
        /// assignment, a repeated key would silently overwrite the earlier entry rather than throw.
        /// Example: "黄桷湾出水压力" yields a getter returning ThirdLevel.Stations[0] plus
        /// "OutletPressure". Every getter assumes each list index it uses exists and no link in the
        /// path is null, else invoking it throws. The Station_Gaoerji entries need
        /// SecondLevel.Stations[0] to be that type at runtime for the property to exist. The field
        /// is public, static and not readonly, so the table can be changed or replaced.
        /// </summary>
        public static Dictionary<string, (Func<BaseTimeSlice, object> getter, string propertyName)> 字段映射表 = new()
        {
            ["杨双路瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.YangShuangLuFlowRate)),
            ["白马凼瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.BaiMaDangFlowRate)),
            ["上桥DN700流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.ShangQiaoDN700FlowRate)),
            ["上桥DN600流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.ShangQiaoDN600FlowRate)),
            ["李子坝压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.LiZiBaPressure)),
            ["风鸣山压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.FengMingShanPressure)),
            ["三角碑压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.SanJiaoBeiPressure)),
            ["渝碚路压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.YuBeiLuPressure)),
            ["天星桥压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.TianXingQiaoPressure)),
            ["杨双路压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.YangShuangLuPressure)),
            ["白马凼压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.BaiMaDangPressure)),
            ["上桥DN600压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].PipeNetwork, nameof(PipeNetworkSystem.ShangQiaoDN600Pressure)),
            ["深井1#河床液位"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0], nameof(PumpStationChain.RiverWaterLevel)),
            ["!深井1#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0].UnitList[0], nameof(PumpUnit.IsRunning)),
            ["!深井2#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0].UnitList[1], nameof(PumpUnit.IsRunning)),
            ["!深井3#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0].UnitList[2], nameof(PumpUnit.IsRunning)),
            ["!深井4#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0].UnitList[3], nameof(PumpUnit.IsRunning)),
            ["!深井运行台数"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0], nameof(PumpStation.RunningUnits)),
            ["深井取水总瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0], nameof(PumpStation.OutletFlowRate)),
            ["!深井出水流量数据异常"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0], nameof(PumpStation.IsOutletFlowRateAbnormal)),
            ["高二级出水总压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.OutletPressure)),
            ["!高二级总出水瞬时流量合计"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.OutletFlowRate)),
            ["高二级1#总出水瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(Station_Gaoerji.Meter1FlowRate)),
            ["高二级2#总出水瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(Station_Gaoerji.Meter2FlowRate)),
            ["!高二级出水流量数据异常"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.IsOutletFlowRateAbnormal)),
            ["!高二级运行台数"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.RunningUnits)),
            ["!高二级运行工况"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.Combo)),
            ["!高二级阻力系数"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.S0)),
            ["!高二级目标水量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.TargetFlow)),
            ["高二级1#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[0], nameof(PumpUnit.IsRunning)),
            ["高二级2#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[1], nameof(PumpUnit.IsRunning)),
            ["高二级3#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[2], nameof(PumpUnit.IsRunning)),
            ["高二级4#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[3], nameof(PumpUnit.IsRunning)),
            ["高二级5#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[4], nameof(PumpUnit.IsRunning)),
            ["高二级6#机组状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[5], nameof(PumpUnit.IsRunning)),
            ["高二级1#清水池液位"] = (s => s.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji1, nameof(WaterPoolBase.LiquidLevel)),
            ["高二级1#清水池运行状态"] = (s => s.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji1, nameof(WaterPoolBase.IsRunning)),
            ["高二级2#清水池液位"] = (s => s.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji2, nameof(WaterPoolBase.LiquidLevel)),
            ["高二级2#清水池运行状态"] = (s => s.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji2, nameof(WaterPoolBase.IsRunning)),
            ["!二级区域用户用水量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0], nameof(PumpStation.ZoneWaterUsage)),
            ["汉渝路出水压力_新"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[1], nameof(PumpStation.OutletPressure)),
            ["汉渝路车间出水瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[1], nameof(PumpStation.OutletFlowRate)),
            ["汉渝路车间1#运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[1].UnitList[0],nameof(PumpUnit.IsRunning)),
            ["汉渝路车间2#运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[1].UnitList[1],nameof(PumpUnit.IsRunning)),
            ["汉渝路车间3#运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[1].UnitList[2],nameof(PumpUnit.IsRunning)),
            ["!汉渝路车间运行台数"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[1], nameof(PumpStation.RunningUnits)),
            ["黄桷湾进水压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0], nameof(PumpStation.InletPressure)),
            ["黄桷湾出水压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0], nameof(PumpStation.OutletPressure)),
            ["黄桷湾出水瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0], nameof(PumpStation.OutletFlowRate)),
            ["黄桷湾机组1状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0].UnitList[0], nameof(PumpUnit.IsRunning)),
            ["黄桷湾机组2状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0].UnitList[1], nameof(PumpUnit.IsRunning)),
            ["黄桷湾机组3状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0].UnitList[2], nameof(PumpUnit.IsRunning)),
            ["覃家岗进水压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1], nameof(PumpStation.InletPressure)),
            ["覃家岗出水压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1], nameof(PumpStation.OutletPressure)),
            ["歌乐山歌一级进水压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1], nameof(PumpStation.EndPressure)),
            ["歌乐山歌一级出水流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1], nameof(PumpStation.EndFlowRate)),
            ["覃家岗出水瞬时流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1], nameof(PumpStation.OutletFlowRate)),
            ["!覃家岗用户用水量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1], nameof(PumpStation.ZoneWaterUsage)),
            ["覃家岗清水池水位"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.QinJiaGang, nameof(WaterPoolBase.LiquidLevel)),
            ["覃家岗机组1状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1].UnitList[0], nameof(PumpUnit.IsRunning)),
            ["覃家岗机组2状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1].UnitList[1],nameof(PumpUnit.IsRunning)),
            ["覃家岗机组3状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[1].UnitList[2],nameof(PumpUnit.IsRunning)),
            ["梨树湾1#水位"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.LiShuwan1, nameof(WaterPoolBase.LiquidLevel)),
            ["梨树湾1#清水池运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.LiShuwan1, nameof(WaterPoolBase.IsRunning)),
            ["梨树湾2#水位"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.LiShuwan2, nameof(WaterPoolBase.LiquidLevel)),
            ["梨树湾2#清水池运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.LiShuwan2, nameof(WaterPoolBase.IsRunning)),
            ["梨树湾出水压力"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[2], nameof(PumpStation.OutletPressure)),
            ["梨树湾送水流量"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[2], nameof(PumpStation.OutletFlowRate)),
            ["梨树湾1#运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[2].UnitList[0], nameof(PumpUnit.IsRunning)),
            ["梨树湾2#运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[2].UnitList[1], nameof(PumpUnit.IsRunning)),
            ["梨树湾3#运行状态"] = (data => data.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[2].UnitList[2], nameof(PumpUnit.IsRunning)),
        };
    }
}

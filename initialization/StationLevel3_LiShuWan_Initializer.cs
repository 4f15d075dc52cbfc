/*
 * Builds the third-level station 三级供水C with three units that share one motor specification and
 * nearly identical pumps. CreateLiShuWanStation creates the station, builds the units through
 * CreateUnit and then sets UnitList. CreateUnit1 to CreateUnit3 give single-unit access with a
 * fixed id and name. CreateUnit first checks the name against the three known units. It then
 * writes the common motor values once and finally picks the pump data per unit.
 */
using MelleTra.Models;

namespace MelleTra.initialization
{
    /// <summary>
    /// 梨树弯泵站初始化器
    /// 机组参数来源：泵站三级-调试.txt
    /// </summary>
    public static class StationLevel3_LiShuWan_Initializer
    {
        /// <summary>
        /// chainName goes straight into ChainName. The three units come back both in UnitList and
        /// in the array, ordered 1 to 3.
        /// </summary>
        public static (StationLevel_3_LiShuWan station, PumpUnit[] units) CreateLiShuWanStation(
            string chainName = "")
        {
            var  梨树湾泵站 = new StationLevel_3_LiShuWan
            {
                StationName = "三级供水C",
                ChainName = chainName,
                PressStationLevel ="三级加压站"
            };

            var unit1 = CreateUnit(1, false, "梨站1号", 梨树湾泵站);
            var unit2 = CreateUnit(2, false, "梨站2号", 梨树湾泵站);
            var unit3 = CreateUnit(3, false, "梨站3号", 梨树湾泵站);

            梨树湾泵站.UnitList = new List<PumpUnit> { unit1, unit2, unit3 };

            return (梨树湾泵站, new[] { unit1, unit2, unit3 });
        }

        /// <summary>
        /// The unit, its Motor and its Pump are created before the name is checked. Even a rejected
        /// name therefore returns an object that carries a station link.
        /// </summary>
        private static PumpUnit CreateUnit(int id, bool running, string 机组名称, StationLevel_3_LiShuWan 梨树湾泵站)
        {
            var unit = new PumpUnit
            {
                UnitId = id,
                IsRunning = running,
                UnitName = 机组名称,
                SliceLocator = 梨树湾泵站,
                Motor = new Motor(),
                Pump = new Pump()
            };

            // This switch only filters names. The three known names continue to the shared code
            // below. Any other name returns at the default branch, with Motor and Pump left at
            // their constructor values.
            switch (机组名称)
            {
                case "梨站1号":
                    // 梨站合并参数
                    break;
                case "梨站2号":
                    break;
                case "梨站3号":
                    break;
                default:
                    return unit;
            }

            //常用属性或属性树组  设置
            unit.Motor.资产编号 ="无";
            // 出厂编号 is first set to the unit 1 value and then overwritten for units 2 and 3, so
            // these three lines must stay in this order. 梨站1号 ends with suffix 1024, 梨站2号 with
            // 1023 and 梨站3号 with 1025.
            unit.Motor.出厂编号 = "2006531.15-1024";
            if (机组名称 == "梨站2号") unit.Motor.出厂编号 = "2006531.15-1023";
            if (机组名称 == "梨站3号") unit.Motor.出厂编号 = "2006531.15-1025";
            // Every motor field from here down is shared by all three units: 315 kW, 10 kV, 23.5 A
            // and 1488 rpm.
            unit.Motor.型号 = "YKS450-4";
            unit.Motor.制造商 ="重庆赛力盟电机有限公司";
            unit.Motor.出厂日期 = new DateTime(2006, 6, 1);
            unit.Motor.启用日期 = new DateTime(2006, 9, 1);
            unit.Motor.设备状态="在用";
            unit.Motor.设备类别 = "A类";
            unit.Motor.额定功率_KW = 315;
            unit.Motor.额定电压_KV = 10;
            unit.Motor.RatedCurrent = 23.5;
            unit.Motor.额定转速_rpm = 1488;
            unit.Motor.绝缘防护等级 = "B";
            unit.Motor.连接方式="Y";
            unit.Motor.设备重量_KG = 3250;
            unit.Motor.功率因数 = 0.84;


            // The three pump cases differ only in 出厂编号 (019, 018 and 020 for units 1, 2 and 3) and
            // 水泵编号. All three share 750 flow, 96 head and 315 kW shaft power. This switch has no
            // default because unknown names have already returned.
            switch (机组名称)
            {
                case "梨站1号":
                    unit.Pump.资产编号 = "010101020200129";
                    unit.Pump.出厂编号 = "384008-019";
                    unit.Pump.规格型号 = "OMEGA200-520A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2006, 6, 1);
                    unit.Pump.启用日期 = new DateTime(2006, 9, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 315;
                    unit.Pump.RatedFlowRate = 750;
                    unit.Pump.水泵扬程_m = 96;
                    unit.Pump.RatedHead = 96;
                    unit.Pump.转速_rpm = 1480;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "1号水泵";
                    break;

                case "梨站2号":
                    unit.Pump.资产编号 = "010101020200129";
                    unit.Pump.出厂编号 = "384008-018";
                    unit.Pump.规格型号 = "OMEGA200-520A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2006, 6, 1);
                    unit.Pump.启用日期 = new DateTime(2006, 9, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 315;
                    unit.Pump.RatedFlowRate = 750;
                    unit.Pump.水泵扬程_m = 96;
                    unit.Pump.RatedHead = 96;
                    unit.Pump.转速_rpm = 1480;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "2号水泵";
                    break;

                case "梨站3号":
                    unit.Pump.资产编号 = "010101020200129";
                    unit.Pump.出厂编号 = "384008-020";
                    unit.Pump.规格型号 = "OMEGA200-520A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2006, 6, 1);
                    unit.Pump.启用日期 = new DateTime(2006, 9, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 315;
                    unit.Pump.RatedFlowRate = 750;
                    unit.Pump.水泵扬程_m = 96;
                    unit.Pump.RatedHead = 96;
                    unit.Pump.转速_rpm = 1480;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "3号水泵";
                    break;
            }



            return unit;
        }



        /// <summary>
        /// Each wrapper returns one new, non-running unit with a fixed id and name. No line here or
        /// in CreateUnit writes UnitList.
        /// </summary>
        public static PumpUnit CreateUnit1(StationLevel_3_LiShuWan 梨树湾泵站)=> CreateUnit(1, false, "梨站1号", 梨树湾泵站);
        public static PumpUnit CreateUnit2(StationLevel_3_LiShuWan 梨树湾泵站)=> CreateUnit(2, false, "梨站2号", 梨树湾泵站);
        public static PumpUnit CreateUnit3(StationLevel_3_LiShuWan 梨树湾泵站)=> CreateUnit(3, false, "梨站3号", 梨树湾泵站);
    }
}

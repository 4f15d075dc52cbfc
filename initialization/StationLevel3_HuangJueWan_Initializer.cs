/*
 * Builds the third-level station 三级供水A泵站 with three units and loads fixed motor and pump ratings
 * into each. CreateHuangJuewanStation creates the station, makes the units through CreateUnit and
 * then sets UnitList. CreateUnit1 to CreateUnit3 expose the same per-unit builder with the id and
 * name fixed. Inside CreateUnit, a unit is created pointing at its station. A motor switch and
 * then a pump switch, both keyed on the unit name, write the literal ratings into it.
 */
using MelleTra.Models;

namespace MelleTra.initialization
{
    /// <summary>
    /// 黄桷弯泵站初始化器
    /// 机组参数来源：泵站三级-调试.txt
    /// </summary>
    public static class StationLevel3_HuangJueWan_Initializer
    {
        /// <summary>
        /// chainName is the only input; the station name and level are fixed. The returned array
        /// and UnitList both hold unit1 to unit3 in id order.
        /// </summary>
        public static (StationLevel_3_HuangJuewan station, PumpUnit[] units) CreateHuangJuewanStation(
            string chainName = "")
        {
            var 黄桷湾泵站 = new StationLevel_3_HuangJuewan
            {
                StationName = "三级供水A泵站",
                ChainName = chainName,
                PressStationLevel ="三级加压站"
            };

            // Ids 1 to 3 match the names 黄站1号 to 黄站3号, and every unit starts with IsRunning false.
            var unit1 = CreateUnit(1, false, "黄站1号", 黄桷湾泵站);
            var unit2 = CreateUnit(2, false, "黄站2号", 黄桷湾泵站);
            var unit3 = CreateUnit(3, false, "黄站3号", 黄桷湾泵站);

            // UnitList is set last because each unit is built with the station as its
            // SliceLocator. The station therefore has to exist before its units do.
            黄桷湾泵站.UnitList = new List<PumpUnit> { unit1, unit2, unit3 };

            return (黄桷湾泵站, new[] { unit1, unit2, unit3 });
        }

        /// <summary>
        /// Creates new Motor and Pump objects on every call and fills them from two switches on
        /// 机组名称. An unknown name returns a unit whose Motor and Pump keep their constructor
        /// defaults.
        /// </summary>
        private static PumpUnit CreateUnit(int id, bool running, string 机组名称, StationLevel_3_HuangJuewan 黄桷湾泵站)
        {
            var unit = new PumpUnit
            {
                UnitId = id,
                IsRunning = running,
                UnitName = 机组名称,
                SliceLocator = 黄桷湾泵站,
                Motor = new Motor(),
                Pump = new Pump()
            };

            switch (机组名称)
            {
                // 黄站电机参数
                case "黄站1号":
                    unit.Motor.资产编号 = "01010102010000612";
                    unit.Motor.出厂编号 = "190851.0016";
                    unit.Motor.型号 = "TYKS355-4";
                    unit.Motor.制造商 = "安徽明腾永磁机电设备有限公司";
                    unit.Motor.出厂日期 = new DateTime(2019, 3, 1);
                    unit.Motor.启用日期 = new DateTime(2019, 3, 1);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "A类";
                    unit.Motor.额定功率_KW = 280;
                    // Every motor in this station is rated at 10 kV with Y connection. The
                    // second-level station file uses 6 kV instead.
                    unit.Motor.额定电压_KV = 10;
                    unit.Motor.RatedCurrent = 17.6;
                    unit.Motor.额定转速_rpm = 1500;
                    unit.Motor.绝缘防护等级 = "F/IP55";
                    unit.Motor.连接方式 = "Y";
                    unit.Motor.设备重量_KG = 2475;
                    unit.Motor.功率因数 = 0.97;
                    break;

                case "黄站2号":
                    unit.Motor.资产编号 = "010101020100452";
                    unit.Motor.出厂编号 = "ZY-C93001829577001000001/2012";
                    unit.Motor.型号 = "1RN1 354-4HA80-Z";
                    unit.Motor.制造商 = "西门子电气传动有限公司";
                    unit.Motor.出厂日期 = new DateTime(2012, 1, 1);
                    unit.Motor.启用日期 = new DateTime(2013, 5, 1);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "A类";
                    // This 280 kW motor drives a pump whose 轴功率_KW below is 260. Motor rating and
                    // pump shaft power therefore differ for this unit, though they match for units
                    // 1 and 3.
                    unit.Motor.额定功率_KW = 280;
                    unit.Motor.额定电压_KV = 10;
                    unit.Motor.RatedCurrent = 21;
                    unit.Motor.额定转速_rpm = 1491;
                    unit.Motor.绝缘防护等级 = "IP55";
                    unit.Motor.连接方式 = "Y";
                    unit.Motor.设备重量_KG = 2750;
                    unit.Motor.功率因数 = 0.83;
                    break;

                case "黄站3号":
                    unit.Motor.资产编号 = "010101020100423";
                    unit.Motor.出厂编号 = "101416.2-033";
                    unit.Motor.型号 = "Y450-4";
                    unit.Motor.制造商 = "重庆赛力盟电机有限责任公司";
                    unit.Motor.出厂日期 = new DateTime(2010, 4, 1);
                    unit.Motor.启用日期 = new DateTime(2013, 5, 1);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "A类";
                    unit.Motor.额定功率_KW = 315;
                    unit.Motor.额定电压_KV = 10;
                    unit.Motor.RatedCurrent = 23;
                    unit.Motor.额定转速_rpm = 1490;
                    unit.Motor.绝缘防护等级 = "F/IP23";
                    unit.Motor.连接方式 = "Y";
                    unit.Motor.设备重量_KG = 2610;
                    unit.Motor.功率因数 = 0.85;
                    break;
            }

            // 水泵参数
            switch (机组名称)
            {
                // Unlike the second-level file, these cases do not set 气蚀裕量_m, so each pump keeps
                // whatever value Pump starts with.
                case "黄站1号":
                    unit.Pump.资产编号 = "010101020200040";
                    unit.Pump.出厂编号 = "352103-01-003";
                    unit.Pump.规格型号 = "OMEGA200-520A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2007, 2, 1);
                    unit.Pump.启用日期 = new DateTime(2007, 5, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 280;
                    unit.Pump.RatedFlowRate = 792;
                    // 水泵扬程_m and RatedHead get the same number in each case (92, 80 and 85). Keep
                    // them equal when editing one of them.
                    unit.Pump.水泵扬程_m = 92;
                    unit.Pump.RatedHead = 92;
                    unit.Pump.转速_rpm = 1450;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "1号水泵";
                    break;

                case "黄站2号":
                    unit.Pump.资产编号 = "无";
                    unit.Pump.出厂编号 = "384095-03-002";
                    unit.Pump.规格型号 = "OMEGA200-520B";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    unit.Pump.启用日期 = new DateTime(2007, 5, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 260;
                    unit.Pump.RatedFlowRate = 770;
                    unit.Pump.水泵扬程_m = 80;
                    unit.Pump.RatedHead = 80;
                    // 转速_rpm differs from unit to unit here: 1450, 1440 and 1488.
                    unit.Pump.转速_rpm = 1440;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "2号水泵";
                    break;

                case "黄站3号":
                    unit.Pump.资产编号 = "010101020200103";
                    unit.Pump.出厂编号 = "350019104001";
                    unit.Pump.规格型号 = "OMEGA250—600A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2009, 5, 1);
                    unit.Pump.启用日期 = new DateTime(2009, 11, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 315;
                    unit.Pump.RatedFlowRate = 936;
                    unit.Pump.水泵扬程_m = 85;
                    unit.Pump.RatedHead = 85;
                    unit.Pump.转速_rpm = 1488;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "3号水泵";
                    break;
            }

            return unit;
        }
        /// <summary>
        /// Each wrapper builds one new, non-running unit with a fixed id and name. No line here or
        /// in CreateUnit writes UnitList, so a caller that wants the unit listed on the station
        /// must add it.
        /// </summary>
        public static PumpUnit CreateUnit1(StationLevel_3_HuangJuewan 黄桷湾泵站) => CreateUnit(1, false, "黄站1号", 黄桷湾泵站);
        public static PumpUnit CreateUnit2(StationLevel_3_HuangJuewan 黄桷湾泵站) => CreateUnit(2, false, "黄站2号", 黄桷湾泵站);
        public static PumpUnit CreateUnit3(StationLevel_3_HuangJuewan 黄桷湾泵站) => CreateUnit(3, false, "黄站3号", 黄桷湾泵站);
    }
}

/*
 * Builds the third-level station 三级供水B with four units, one of which has its motor and pump marked
 * 停用. CreateQinJiaGangStation creates the station, makes the units through CreateUnit and sets
 * UnitList. CreateUnit1 to CreateUnit4 each build a single unit with a fixed id and name.
 * CreateUnit links the unit to its station, then fills the motor and the pump from two switches
 * keyed on the unit name. The motors in this file are low-voltage machines, which shows in their
 * voltage, connection and current values.
 */
using MelleTra.Models;

namespace MelleTra.initialization
{
    /// <summary>
    /// 覃家岗泵站初始化器
    /// 机组参数来源：泵站三级-调试.txt
    /// </summary>
    public static class StationLevel3_QinJiaGang_Initializer
    {
        /// <summary>
        /// This is the only station in the document returned with four units. Code that walks the
        /// array or UnitList should not assume three entries. chainName is stored unchanged.
        /// </summary>
        public static (StationLevel_3_QinJiaGang station, PumpUnit[] units) CreateQinJiaGangStation(
            string chainName = "")
        {
            var 覃家岗泵站 = new StationLevel_3_QinJiaGang
            {
                StationName = "三级供水B",
                ChainName = chainName,
                PressStationLevel ="三级加压站"
            };

            var unit1 = CreateUnit(1, false, "覃站1号", 覃家岗泵站);
            var unit2 = CreateUnit(2, false, "覃站2号", 覃家岗泵站);
            var unit3 = CreateUnit(3, false, "覃站3号", 覃家岗泵站);
            // Unit 4 starts with IsRunning false like the others. Its motor and pump data below,
            // however, carry 设备状态 停用, which the other three units do not.
            var unit4 = CreateUnit(4, false, "覃站4号", 覃家岗泵站);

            // UnitList is assigned last because the units need the station as SliceLocator when
            // they are created, so the station must exist before them.
            覃家岗泵站.UnitList = new List<PumpUnit> { unit1, unit2, unit3, unit4 };

            return (覃家岗泵站, new[] { unit1, unit2, unit3, unit4 });
        }

        /// <summary>
        /// A new Motor and Pump are made on each call and filled by the two switches. A name
        /// outside 覃站1号 to 覃站4号 returns the unit with both objects left at their constructor
        /// defaults.
        /// </summary>
        private static PumpUnit CreateUnit(int id, bool running, string 机组名称, StationLevel_3_QinJiaGang 覃家岗泵站)
        {
            var unit = new PumpUnit
            {
                UnitId = id,
                IsRunning = running,
                UnitName = 机组名称,
                SliceLocator = 覃家岗泵站,
                Motor = new Motor(),
                Pump = new Pump()
            };

            switch (机组名称)
            {
                case "覃站1号":
                    unit.Motor.资产编号 = "无";
                    unit.Motor.出厂编号 = "72758-1";
                    unit.Motor.型号 = "Y2-355L2-4";
                    unit.Motor.制造商 = "上海上电电机有限公司";
                    unit.Motor.出厂日期 = new DateTime(2007, 9, 1);
                    unit.Motor.启用日期 = new DateTime(2008, 6, 1);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "A类";
                    unit.Motor.额定功率_KW = 315;
                    // These motors are rated at 0.38 kV, that is 380 V, with "Δ" connection. The
                    // other stations use 6 or 10 kV with "Y". Rated currents here are in the
                    // hundreds, 545 against 17.6 to 66 elsewhere.
                    unit.Motor.额定电压_KV = 0.38;
                    unit.Motor.RatedCurrent = 545;
                    unit.Motor.额定转速_rpm = 1490;
                    unit.Motor.绝缘防护等级 = "F";
                    unit.Motor.连接方式 = "Δ";
                    unit.Motor.设备重量_KG = 1865;
                    unit.Motor.功率因数 = 0.915;
                    break;

                case "覃站2号":
                    unit.Motor.资产编号 = "010101020100367";
                    unit.Motor.出厂编号 = "Y1410331";
                    unit.Motor.型号 = "YE3-315L2-4";
                    unit.Motor.制造商 = "湘电属性树组有限公司";
                    unit.Motor.出厂日期 = new DateTime(2014, 3, 1);
                    unit.Motor.启用日期 = new DateTime(2014, 11, 1);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "A类";
                    // Units 2 and 3 have 200 kW motors, against 315 kW for unit 1. In every case
                    // the pump's 轴功率_KW below uses the same figure as the motor's 额定功率_KW.
                    unit.Motor.额定功率_KW = 200;
                    unit.Motor.额定电压_KV = 0.38;
                    unit.Motor.RatedCurrent = 352;
                    unit.Motor.额定转速_rpm = 1485;
                    unit.Motor.绝缘防护等级 = "F";
                    unit.Motor.连接方式 = "Δ";
                    unit.Motor.设备重量_KG = 1220;
                    unit.Motor.功率因数 = 0.9;
                    break;

                case "覃站3号":
                    unit.Motor.资产编号 = "无";
                    unit.Motor.出厂编号 = "Y1112303";
                    unit.Motor.型号 = "Y315L2-4";
                    unit.Motor.制造商 = "湘电属性树组有限公司";
                    unit.Motor.出厂日期 = new DateTime(2011, 1, 1);
                    unit.Motor.启用日期 = new DateTime(2014, 11, 1);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "A类";
                    unit.Motor.额定功率_KW = 200;
                    unit.Motor.额定电压_KV = 0.38;
                    unit.Motor.RatedCurrent = 359;
                    unit.Motor.额定转速_rpm = 1485;
                    unit.Motor.绝缘防护等级 = "F";
                    unit.Motor.连接方式 = "Δ";
                    unit.Motor.设备重量_KG = 1200;
                    unit.Motor.功率因数 = 0.87;
                    // 备注 is written only for this unit, so the other three keep the Motor default
                    // for it.
                    unit.Motor.备注 = "A133L-3D";
                    break;

                case "覃站4号":
                    // Unit 4's motor has empty 资产编号 and 出厂编号 strings, whereas units 1 and 3 use
                    // the text 无. Code reading these fields meets both forms.
                    unit.Motor.资产编号 = "";
                    unit.Motor.出厂编号 = "";
                    unit.Motor.型号 = "Y250M-2";
                    unit.Motor.制造商 = "重庆电机厂";
                    unit.Motor.出厂日期 = new DateTime(1986, 1, 1);
                    // Assigning null here means the motor's 启用日期 is a nullable date. This is the
                    // only motor in the document without a start date, so anything reading the
                    // field must handle null.
                    unit.Motor.启用日期 = null; // 待启用
                    unit.Motor.设备状态 = "停用";
                    unit.Motor.设备类别 = "A类";
                    unit.Motor.额定功率_KW = 55;
                    unit.Motor.额定电压_KV = 0.38;
                    unit.Motor.RatedCurrent = 182.6;
                    // This motor runs at 2970 rpm, about twice the roughly 1485 rpm of the other
                    // three. Its pump below is rated at 2950 rpm.
                    unit.Motor.额定转速_rpm = 2970;
                    unit.Motor.绝缘防护等级 = "B";
                    unit.Motor.连接方式 = "Δ";
                    unit.Motor.设备重量_KG = 405;
                    unit.Motor.功率因数 = 0.89;
                    break;
            }

            // 水泵参数
            switch (机组名称)
            {
                // Every pump case here keeps 水泵扬程_m equal to RatedHead and leaves 气蚀裕量_m at the
                // Pump default.
                case "覃站1号":
                    unit.Pump.资产编号 = "010101020200039";
                    unit.Pump.出厂编号 = "350009102001";
                    unit.Pump.规格型号 = "OMEGA250-480A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2007, 10, 1);
                    unit.Pump.启用日期 = new DateTime(2008, 6, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 315;
                    // Pump 1 has the station's largest rated flow, 1200. Its 65 head and 77.5
                    // percent efficiency are shared by pumps 1 to 3.
                    unit.Pump.RatedFlowRate = 1200;
                    unit.Pump.水泵扬程_m = 65;
                    unit.Pump.RatedHead = 65;
                    unit.Pump.转速_rpm = 1450;
                    unit.Pump.效率_percent = 77.5;
                    unit.Pump.水泵编号 = "1号水泵";
                    break;

                case "覃站2号":
                    unit.Pump.资产编号 = "010101020200127";
                    unit.Pump.出厂编号 = "9971945306020001";
                    unit.Pump.规格型号 = "OMEGA200-520A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2011, 8, 1);
                    unit.Pump.启用日期 = new DateTime(2012, 3, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 200;
                    unit.Pump.RatedFlowRate = 720;
                    unit.Pump.水泵扬程_m = 65;
                    unit.Pump.RatedHead = 65;
                    unit.Pump.转速_rpm = 1480;
                    unit.Pump.效率_percent = 77.5;
                    unit.Pump.水泵编号 = "2号水泵";
                    break;

                case "覃站3号":
                    unit.Pump.资产编号 = "010101020200104";
                    unit.Pump.出厂编号 = "350017";
                    unit.Pump.规格型号 = "OMEGA200-520B";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2009, 2, 1);
                    unit.Pump.启用日期 = new DateTime(2009, 3, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 200;
                    unit.Pump.RatedFlowRate = 770;
                    unit.Pump.水泵扬程_m = 65;
                    unit.Pump.RatedHead = 65;
                    unit.Pump.转速_rpm = 1450;
                    unit.Pump.效率_percent = 77.5;
                    unit.Pump.水泵编号 = "3号水泵";
                    break;

                case "覃站4号":
                    // Pump 4 has an empty 资产编号 but a set 出厂编号. Its 启用日期 is an actual date even
                    // though the motor's is null.
                    unit.Pump.资产编号 = "";
                    unit.Pump.出厂编号 = "0103007";
                    unit.Pump.规格型号 = "150S78";
                    unit.Pump.制造商 = "四川新达属性树组有限公司";
                    unit.Pump.出厂日期 = new DateTime(2001, 1, 1);
                    unit.Pump.启用日期 = new DateTime(2007, 3, 1);
                    unit.Pump.设备状态 = "停用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 55;
                    unit.Pump.RatedFlowRate = 160;
                    unit.Pump.水泵扬程_m = 78;
                    unit.Pump.RatedHead = 78;
                    unit.Pump.转速_rpm = 2950;
                    // Efficiency is stored as 0 for this stopped pump, against 77.5 on the running
                    // pumps. Code that divides by it has to skip this unit or check for zero.
                    unit.Pump.效率_percent = 0;
                    unit.Pump.水泵编号 = "4号水泵";
                    break;
            }

            return unit;
        }
        /// <summary>
        /// Each wrapper returns one new, non-running unit with a fixed id and name. No line here or
        /// in CreateUnit writes UnitList, so the caller places the unit on the station if needed.
        /// </summary>
        public static PumpUnit CreateUnit1(StationLevel_3_QinJiaGang 覃家岗泵站)=> CreateUnit(1, false, "覃站1号", 覃家岗泵站);
        public static PumpUnit CreateUnit2(StationLevel_3_QinJiaGang 覃家岗泵站)=> CreateUnit(2, false, "覃站2号", 覃家岗泵站);
        public static PumpUnit CreateUnit3(StationLevel_3_QinJiaGang 覃家岗泵站)=> CreateUnit(3, false, "覃站3号", 覃家岗泵站);
        public static PumpUnit CreateUnit4(StationLevel_3_QinJiaGang 覃家岗泵站)=> CreateUnit(4, false, "覃站4号", 覃家岗泵站);
    }
 }

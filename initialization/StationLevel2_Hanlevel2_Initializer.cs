/*
 * Builds the second-level station 二级供水B泵站 with three pump units and fills each unit's Motor and
 * Pump with fixed rated data. CreateHanlevel2Station creates the station first, calls CreateUnit
 * once per unit name, and then links the units back through UnitList. CreateUnit creates a unit
 * that points at the station through SliceLocator. It then runs one switch for motor data and a
 * second for pump data, both keyed on the exact unit name. Apart from chainName, every value is a
 * literal in the code.
 */
using MelleTra.Models;

namespace MelleTra.initialization
{
    /// <summary>
    /// 汉渝路泵站初始化器
    /// 机组参数来源：泵站二级.txt
    /// </summary>
    public static class StationLevel2_Hanlevel2_Initializer
    {
        /// <summary>
        /// Returns the station together with the units as an array. The array and UnitList both
        /// list unit1, unit2 and unit3 in that order, so index 0 is unit 1. chainName defaults to
        /// an empty string and is stored unchanged in ChainName.
        /// </summary>
        public static (StationLevel_2_Hanlevel2 station, PumpUnit[] units) CreateHanlevel2Station(
            string chainName = "")
        {
            var 汉渝路泵站 = new StationLevel_2_Hanlevel2
            {
                StationName = "二级供水B泵站",
                ChainName = chainName,
                PressStationLevel ="二级加压站"
            };

            // All three units start with IsRunning false, and each id matches the number in its
            // name. The name must equal one of the case labels in CreateUnit, or that unit gets no
            // motor or pump data.
            var unit1 = CreateUnit(1, false, "汉渝路1号", 汉渝路泵站);
            var unit2 = CreateUnit(2, false, "汉渝路2号", 汉渝路泵站);
            var unit3 = CreateUnit(3, false, "汉渝路3号", 汉渝路泵站);

            // UnitList is assigned only after the units exist. Each unit needs the station as its
            // SliceLocator when it is built, so the station has to be created before them.
            汉渝路泵站.UnitList = new List<PumpUnit> { unit1, unit2, unit3 };

            return (汉渝路泵站, new[] { unit1, unit2, unit3 });
        }

        /// <summary>
        /// id and running go straight into UnitId and IsRunning. 机组名称 becomes UnitName and also
        /// selects the data case. Motor and Pump are new objects on every call, so each unit gets
        /// its own before the switches write into them.
        /// </summary>
        private static PumpUnit CreateUnit(int id, bool running, string 机组名称, StationLevel_2_Hanlevel2 汉渝路泵站)
        {
            var unit = new PumpUnit
            {
                UnitId = id,
                IsRunning = running,
                UnitName = 机组名称,
                SliceLocator = 汉渝路泵站,
                Motor = new Motor(),
                Pump = new Pump()
            };
            // A name with no matching case passes through both switches without an exception. The
            // unit then returns with Motor and Pump as their constructors left them.
            switch (机组名称)
            {
                case "汉渝路1号":
                    unit.Motor.资产编号 ="010101020100023";
                    unit.Motor.出厂编号 = "22421-2";
                    unit.Motor.型号 ="JS137-4";
                    unit.Motor.制造商 ="上海电机厂";
                    unit.Motor.出厂日期=new DateTime(1982, 6, 1);
                    unit.Motor.启用日期 =new DateTime(1982, 1, 1);
                    unit.Motor.设备状态 ="在用";
                    unit.Motor.设备类别 ="A类";
                    // In all three units of this file, 额定功率_KW equals the pump's 轴功率_KW set below
                    // (260, 280 and 180). Keep each pair in step when one of them changes.
                    unit.Motor.额定功率_KW =260;
                    unit.Motor.额定电压_KV =6;
                    unit.Motor.RatedCurrent = 29.9;
                    unit.Motor.额定转速_rpm =1480;
                    unit.Motor.绝缘防护等级 ="B";
                    unit.Motor.连接方式="Y";
                    unit.Motor.设备重量_KG =2100;
                    unit.Motor.功率因数=0.85;
                    break;

                case "汉渝路2号":
                    unit.Motor.资产编号 = "010101020100366";
                    unit.Motor.出厂编号 = "J1613268";
                    unit.Motor.型号 = "YKS355-4";
                    unit.Motor.制造商 = "湘谭电机股份有限公司";
                    unit.Motor.出厂日期 = new DateTime(2016, 10, 1);
                    unit.Motor.启用日期 = new DateTime(2016, 10, 20);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "A类";
                    unit.Motor.额定功率_KW = 280;
                    unit.Motor.额定电压_KV = 6;
                    unit.Motor.RatedCurrent = 33.5;
                    unit.Motor.额定转速_rpm = 1479;
                    unit.Motor.绝缘防护等级 = "F";
                    unit.Motor.连接方式 = "Y";
                    unit.Motor.设备重量_KG = 1950;
                    unit.Motor.功率因数 = 0.86;
                    break;

                case "汉渝路3号":
                    unit.Motor.资产编号 = "待补充";
                    unit.Motor.出厂编号 = "待补充";
                    unit.Motor.型号 = "待补充";
                    unit.Motor.制造商 = "待补充";
                    unit.Motor.出厂日期 = new DateTime(2000, 1, 1);
                    unit.Motor.启用日期 = new DateTime(2000, 1, 1);
                    unit.Motor.设备状态 = "在用";
                    unit.Motor.设备类别 = "B类";
                    unit.Motor.额定功率_KW = 180;
                    unit.Motor.额定电压_KV = 6;
                    unit.Motor.RatedCurrent = 25;
                    unit.Motor.额定转速_rpm = 1450;
                    unit.Motor.绝缘防护等级 = "F";
                    unit.Motor.连接方式 = "Y";
                    unit.Motor.设备重量_KG = 1800;
                    unit.Motor.功率因数 = 0.85;
                    break;
            }

            // Pump data is selected by the same name as the motor switch, so both parts of a unit
            // always come from the same case.
            switch (机组名称)
            {
                case "汉渝路1号":
                    //水泵一号机组参数
                    unit.Pump.资产编号 = "384095-03-001";
                    unit.Pump.出厂编号 = "待补充";
                    unit.Pump.规格型号 = "OMEGA200-520B";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    unit.Pump.启用日期 = new DateTime(2005, 3, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 260;
                    unit.Pump.RatedFlowRate = 770;
                    // RatedHead and 水泵扬程_m carry the same value in every case of this switch (80,
                    // 80 and 70). Change both together.
                    unit.Pump.RatedHead = 80;
                    unit.Pump.水泵扬程_m = 80;
                    unit.Pump.转速_rpm = 1450;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "1号水泵";
                    // 气蚀裕量_m is set to 0 for all three pumps here. The other station files in this
                    // document never set it, so their pumps keep the Pump default.
                    unit.Pump.气蚀裕量_m = 0;
                    break;
                
                case  "汉渝路2号"://添加二号水泵参数
                    unit.Pump.资产编号 = "010101020200038";
                    unit.Pump.出厂编号 = "350009101001";
                    unit.Pump.规格型号 = "OMEGA250-600A";
                    unit.Pump.制造商 = "上海KSB水泵厂";
                    unit.Pump.出厂日期 = new DateTime(2007, 10, 1);
                    unit.Pump.启用日期 = new DateTime(2007, 10, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "A类";
                    unit.Pump.轴功率_KW = 280;
                    unit.Pump.RatedFlowRate =940;//补充额定流量参数
                    unit.Pump.RatedHead = 80;//补充额定扬程参数
                    unit.Pump.水泵扬程_m = 80;
                    unit.Pump.转速_rpm = 1450;
                    unit.Pump.效率_percent = 85;
                    unit.Pump.水泵编号 = "2号水泵";
                    unit.Pump.气蚀裕量_m = 0;
                    break;
                
                case "汉渝路3号":
                    unit.Pump.资产编号 = "待补充";
                    unit.Pump.出厂编号 = "待补充";
                    unit.Pump.规格型号 = "待补充";
                    unit.Pump.制造商 = "待补充";
                    unit.Pump.出厂日期 = new DateTime(2000, 1, 1);
                    unit.Pump.启用日期 = new DateTime(2000, 1, 1);
                    unit.Pump.设备状态 = "在用";
                    unit.Pump.设备类别 = "B类";
                    unit.Pump.轴功率_KW = 180;
                    unit.Pump.RatedFlowRate = 600;
                    unit.Pump.RatedHead = 70;
                    unit.Pump.水泵扬程_m = 70;
                    unit.Pump.转速_rpm = 1450;
                    unit.Pump.效率_percent = 80;
                    unit.Pump.水泵编号 = "3号水泵";
                    unit.Pump.气蚀裕量_m = 0;
                    break;
            }

            return unit;
        }
    }
}

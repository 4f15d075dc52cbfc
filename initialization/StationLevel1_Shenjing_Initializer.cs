/*
 * Builds the level-one station and its four pump units in memory, and separately reads that
 * station's outlet flow from the database. CreateShenjingStation makes a Station_Shenjing and asks
 * CreateUnit for four units, each filled from a fixed nameplate table chosen by unit name. It
 * attaches the units and then binds two PLC objects that see the finished unit list. LoadFlowRate
 * opens its own connection and sets OutletFlowRate from the newest warehouse row at or before a
 * given time. Construction resets OutletFlowRate to 0, so call LoadFlowRate afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MelleTra.Models;

namespace MelleTra.initialization
{
    public static class StationLevel1_Shenjing_Initializer
    {
        /// <summary>
        /// Used only by LoadFlowRate, which opens and disposes a new connection on every call; the
        /// server and database are fixed here, so pointing at another database means editing this
        /// constant.
        /// </summary>
        private const string CONNECTION_STRING = "Server=.;Database=MelleTra;Integrated Security=True;";
        /// <summary>
        /// chainName is stored on the station unchanged. The station is created before the units so
        /// each unit can hold it in SliceLocator, and the caller gets back the station together
        /// with its units.
        /// </summary>
        public static (Station_Shenjing station, PumpUnit[] units) CreateShenjingStation(string chainName = "")
        {
            var 泵站=new Station_Shenjing
            {
                StationName="一级供水",
                ChainName=chainName,
                PressStationLevel="一级加压站",
            };
            // Each id is paired with a name, and only the name picks the nameplate case in
            // CreateUnit. Every unit starts with IsRunning false.
            var unit1 = CreateUnit(1, false, "高深井1#", 泵站);
            var unit2 = CreateUnit(2, false, "高深井2#", 泵站);
            var unit3 = CreateUnit(3, false, "高深井3#", 泵站);
            var unit4 = CreateUnit(4, false, "高深井4#", 泵站);
            // UnitList and the returned array hold the same four instances, so property changes
            // made through either are visible through both; adding or replacing elements in one
            // does not affect the other.
            泵站.UnitList=new List<PumpUnit>() { unit1, unit2, unit3, unit4 };
            // These are fully qualified because the PLC initializers live in
            // MelleTra.Initialization, which differs in case from this file's
            // MelleTra.initialization namespace. They run after UnitList is assigned, so the
            // station passed in already carries its four units.
            泵站.PLC_01=MelleTra.Initialization.Station_Shenjing_PLC_1_Initializer.CreateAndBind(泵站);
            泵站.PLC_02=MelleTra.Initialization.Station_Shenjing_PLC_2_Initializer.CreateAndBind(泵站);
            // A real value only arrives through LoadFlowRate.
            泵站.OutletFlowRate = 0;
            return (station: 泵站, units: new[] { unit1, unit2, unit3, unit4 });
        }
        /// <summary>
        /// The unit is built first with fresh Motor and Pump objects, then two switches on the
        /// exact unit name fill them. A name that matches no case leaves both as their constructors
        /// made them, with no error.
        /// </summary>
        private static PumpUnit CreateUnit(int id, bool running, string 机组名称, Station_Shenjing 深井泵站)
        {
            var u = new PumpUnit
            {
                UnitId = id,
                IsRunning = running,
                UnitName = 机组名称,
                SliceLocator=深井泵站,
            
                Motor = new Motor(),
                Pump  = new Pump()
            };
            // Cases 1# to 3# share model and ratings and differ only in 资产编号 and 出厂编号. Case 4# has
            // its own 型号, RatedCurrent 66 instead of 63, 746 rpm, greater weight and 功率因数 0.83.
            switch (机组名称)
            {
                case "高深井1#":
                    u.Motor.资产编号 = "010101020100252";
                    u.Motor.出厂编号 = "4580681";
                    u.Motor.型号 = "AMA500L8LBAH";
                    u.Motor.制造商 = "ABB";
                    u.Motor.出厂日期 = new DateTime(2005, 1, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 900;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 63;
                    u.Motor.额定转速_rpm = 743;
                    u.Motor.绝缘防护等级 = "IP55";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5420;
                    u.Motor.功率因数 = 0.86;
                    break;
                case "高深井2#":
                    u.Motor.资产编号 = "010101020100253";
                    u.Motor.出厂编号 = "4580547";
                    u.Motor.型号 = "AMA500L8LBAH";
                    u.Motor.制造商 = "ABB";
                    u.Motor.出厂日期 = new DateTime(2005, 1, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 900;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 63;
                    u.Motor.额定转速_rpm = 743;
                    u.Motor.绝缘防护等级 = "IP55";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5420;
                    u.Motor.功率因数 = 0.86;
                    break;
                case "高深井3#":
                    u.Motor.资产编号 = "010101020100254";
                    u.Motor.出厂编号 = "4580546";
                    u.Motor.型号 = "AMA500L8LBAH";
                    u.Motor.制造商 = "ABB";
                    u.Motor.出厂日期 = new DateTime(2005, 1, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 900;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 63;
                    u.Motor.额定转速_rpm = 743;
                    u.Motor.绝缘防护等级 = "IP55";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5420;
                    u.Motor.功率因数 = 0.86;
                    break;
                case "高深井4#":
                    u.Motor.资产编号 = "010101020100255";
                    u.Motor.出厂编号 = "4580680";
                    u.Motor.型号 = "NMI500L8LBAS";
                    u.Motor.制造商 = "ABB";
                    u.Motor.出厂日期 = new DateTime(2023, 1, 1);
                    u.Motor.启用日期 = new DateTime(2023, 7, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 900;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 66;
                    u.Motor.额定转速_rpm = 746;
                    u.Motor.绝缘防护等级 = "F/IP55";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 6040;
                    u.Motor.功率因数 = 0.83;
                    break;
            }
            // All four pump cases carry the same ratings; 水泵编号 counts 1 to 4 in step with UnitId.
            // 水泵扬程_m and RatedHead both get 79, and 轴功率_KW equals the motor's 额定功率_KW of 900.
            switch (机组名称)
            {
                case "高深井1#":
                    u.Pump.资产编号 = "010101020200085";
                    u.Pump.出厂编号 = "RO433580012/2";
                    u.Pump.规格型号 = "600×400CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 900;
                    u.Pump.RatedFlowRate    = 3240;
                    u.Pump.水泵扬程_m = 79;
                    u.Pump.RatedHead        = 79;
                    u.Pump.转速_rpm = 740;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "1号水泵";
                    break;
                case "高深井2#":
                    u.Pump.资产编号 = "010101020200086";
                    u.Pump.出厂编号 = "RO433580021/2";
                    u.Pump.规格型号 = "600×400CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 900;
                    u.Pump.RatedFlowRate    = 3240;
                    u.Pump.水泵扬程_m = 79;
                    u.Pump.RatedHead        = 79;
                    u.Pump.转速_rpm = 740;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "2号水泵";
                    break;
                case "高深井3#":
                    u.Pump.资产编号 = "010101020200087";
                    u.Pump.出厂编号 = "RO433580022/2";
                    u.Pump.规格型号 = "600×400CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 900;
                    u.Pump.RatedFlowRate    = 3240;
                    u.Pump.水泵扬程_m = 79;
                    u.Pump.RatedHead        = 79;
                    u.Pump.转速_rpm = 740;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "3号水泵";
                    break;
                case "高深井4#":
                    u.Pump.资产编号 = "010101020200088";
                    u.Pump.出厂编号 = "RO433580011/2";
                    u.Pump.规格型号 = "600×400CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 900;
                    u.Pump.RatedFlowRate    = 3240;
                    u.Pump.水泵扬程_m = 79;
                    u.Pump.RatedHead        = 79;
                    u.Pump.转速_rpm = 740;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "4号水泵";
                    break;
            }
            return u;
        }
        /// <summary>
        /// Works on any PumpStation but always reads the [深井总出水瞬时流量合计] column. The query takes the
        /// newest row whose 时间 is at or before baseTime: with rows at 08:00, 08:05 and 08:10 and
        /// baseTime 08:07, the 08:05 value is used, and baseTime 08:05 picks the same row because
        /// of &lt;=. If several rows share the newest 时间, TOP 1 may return any one of them.
        /// </summary>
        public static void LoadFlowRate(this PumpStation station, DateTime baseTime)
        {
            const string sql = @"
        SELECT TOP 1 [深井总出水瞬时流量合计] 
        FROM V_1_DataWarehouse 
        WHERE [时间] <= @Time 
        ORDER BY [时间] DESC";
            // The using declarations dispose the command and connection when the method exits. If
            // Open or ExecuteScalar throws, the exception propagates and OutletFlowRate keeps its
            // earlier value.
            using var conn = new SqlConnection(CONNECTION_STRING);
            conn.Open();
            using var cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@Time", baseTime);
            var result = cmd.ExecuteScalar();
            // ExecuteScalar yields null when no row exists at or before baseTime, and DBNull.Value
            // when the row's column is NULL. Both become 0, which cannot be told apart from a
            // recorded zero.
            if (result != null && result != DBNull.Value)
            {
                station.OutletFlowRate = Convert.ToDouble(result);
            }
            else
            {
                station.OutletFlowRate = 0.0;
            }
        }
    }
}

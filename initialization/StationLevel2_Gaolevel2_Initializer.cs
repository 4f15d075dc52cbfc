/*
 * Builds the level-two station with six pump units in memory, and separately reads its outlet flow
 * from the database. CreateGaolevel2Station makes a Station_Gaoerji and gets six units from
 * CreateUnit, which fills each unit's Motor and Pump from fixed nameplate tables chosen by unit
 * name. It attaches the units and returns them with the station. LoadFlowRate opens its own
 * connection and sets OutletFlowRate from the newest warehouse row at or before a given time.
 * Station creation never sets OutletFlowRate, so that method is the only place in this class that
 * does.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MelleTra.Models;


namespace MelleTra.initialization
{
    public static class StationLevel2_Gaolevel2_Initializer
    {
        /// <summary>
        /// Read only by LoadFlowRate, which opens and disposes its own connection per call.
        /// </summary>
        private const string CONNECTION_STRING = "Server=.;Database=MelleTra;Integrated Security=True;";
        /// <summary>
        /// chainName is copied onto the station unchanged. The station exists before the units so
        /// each unit can hold it in SliceLocator. The result pairs the station with its units.
        /// </summary>
        public static (Station_Gaoerji station, PumpUnit[] units) CreateGaolevel2Station(string chainName = "")
        {
            var 泵站 = new Station_Gaoerji
            {
                StationName = "二级供水",
                ChainName = chainName,
                PressStationLevel = "二级加压站",
            };

            // Ids 1 to 6 are paired with 送水 names, and only the name selects the nameplate case.
            // Every unit starts with IsRunning false.
            var unit1 = CreateUnit(1, false, "送水1#", 泵站);
            var unit2 = CreateUnit(2, false, "送水2#", 泵站);
            var unit3 = CreateUnit(3, false, "送水3#", 泵站);
            var unit4 = CreateUnit(4, false, "送水4#", 泵站);
            var unit5 = CreateUnit(5, false, "送水5#", 泵站);
            var unit6 = CreateUnit(6, false, "送水6#", 泵站);
            // UnitList and the returned array share the same six instances, so edits to a unit
            // show through both; adding or replacing elements in one collection does not affect
            // the other.
            泵站.UnitList = new List<PumpUnit>() { unit1, unit2, unit3, unit4, unit5, unit6 };

            return (station: 泵站, units: new[] { unit1, unit2, unit3, unit4, unit5, unit6 });
        }
        /// <summary>
        /// Fresh Motor and Pump objects are created before the two switches, so both exist even
        /// when the name matches no case; in that case they keep their constructor values and no
        /// error is raised.
        /// </summary>
        private static PumpUnit CreateUnit(int id, bool running, string 机组名称, Station_Gaoerji 高二级泵站)
        {
            var u = new PumpUnit
            {
                UnitId = id,
                IsRunning = running,
                UnitName = 机组名称,
                SliceLocator = 高二级泵站,

                Motor = new Motor(),
                Pump = new Pump()
            };
            // Five cases share model YKS500-4 with 710 kW, 50 A, 1487 rpm and 功率因数 0.87, differing
            // only in 资产编号 and 出厂编号. 送水4# has its own 型号 and 制造商, with 315 kW, 23.3 A, 1485 rpm,
            // 4080 kg and 功率因数 0.84.
            switch (机组名称)
            {
                case "送水1#":
                    u.Motor.资产编号 = "010101020100257";
                    u.Motor.出厂编号 = "2006532.2-1486";
                    u.Motor.型号 = "YKS500-4";
                    u.Motor.制造商 = "重庆赛力盟电机厂";
                    u.Motor.出厂日期 = new DateTime(2006, 7, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 710;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 50; 
                    u.Motor.额定转速_rpm = 1487;
                    u.Motor.绝缘防护等级 = "F/IP44";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5470;
                    u.Motor.功率因数 = 0.87;
                    break;
                case "送水2#":
                    u.Motor.资产编号 = "010101020100258";
                    u.Motor.出厂编号 = "2006532.2-1490";
                    u.Motor.型号 = "YKS500-4";
                    u.Motor.制造商 = "重庆赛力盟电机厂";
                    u.Motor.出厂日期 = new DateTime(2006, 7, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 710;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 50; 
                    u.Motor.额定转速_rpm = 1487;
                    u.Motor.绝缘防护等级 = "F/IP44";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5470;
                    u.Motor.功率因数 = 0.87;
                    break;
                case "送水3#":
                    u.Motor.资产编号 = "010101020100259";
                    u.Motor.出厂编号 = "2006532.2-1487";
                    u.Motor.型号 = "YKS500-4";
                    u.Motor.制造商 = "重庆赛力盟电机厂";
                    u.Motor.出厂日期 = new DateTime(2006, 7, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 710;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 50;
                    u.Motor.额定转速_rpm = 1487;
                    u.Motor.绝缘防护等级 = "F/IP44";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5470;
                    u.Motor.功率因数 = 0.87;
                    break;
                // To change this unit's motor, edit only this case; the shared figures in the
                // other five cases do not apply to it.
                case "送水4#":
                    u.Motor.资产编号 = "010101020100260";
                    u.Motor.出厂编号 = "0411772";
                    u.Motor.型号 = "YKS450-4";
                    u.Motor.制造商 = "湘潭电机股份有限公司";
                    u.Motor.出厂日期 = new DateTime(2004, 9, 1);
                    u.Motor.启用日期 = new DateTime(2012, 6, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 315;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 23.3;
                    u.Motor.额定转速_rpm = 1485;
                    u.Motor.绝缘防护等级 = "F/IP44";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 4080;
                    u.Motor.功率因数 = 0.84;
                    break;
                case "送水5#":
                    u.Motor.资产编号 = "010101020100261";
                    u.Motor.出厂编号 = "2006532.2-1489";
                    u.Motor.型号 = "YKS500-4";
                    u.Motor.制造商 = "重庆赛力盟电机厂";
                    u.Motor.出厂日期 = new DateTime(2006, 7, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 710;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 50; 
                    u.Motor.额定转速_rpm = 1487;
                    u.Motor.绝缘防护等级 = "F/IP44";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5470;
                    u.Motor.功率因数 = 0.87;
                    break;
                case "送水6#":
                    u.Motor.资产编号 = "010101020100364";
                    u.Motor.出厂编号 = "2006532.2-1488";
                    u.Motor.型号 = "YKS500-4";
                    u.Motor.制造商 = "重庆赛力盟电机厂";
                    u.Motor.出厂日期 = new DateTime(2006, 7, 1);
                    u.Motor.启用日期 = new DateTime(2007, 5, 1);
                    u.Motor.设备状态 = "在用";
                    u.Motor.设备类别 = "A类";
                    u.Motor.额定功率_KW = 710;
                    u.Motor.额定电压_KV = 10;
                    u.Motor.RatedCurrent = 50; 
                    u.Motor.额定转速_rpm = 1487;
                    u.Motor.绝缘防护等级 = "F/IP44";
                    u.Motor.连接方式 = "Y";
                    u.Motor.设备重量_KG = 5470;
                    u.Motor.功率因数 = 0.87;
                    break;
            }
            // Every case here also sets 气蚀裕量_m to 0, and sets 水泵扬程_m and RatedHead to the same
            // number. 水泵编号 counts 1 to 6 in step with UnitId.
            switch (机组名称)
            {
                case "送水1#":
                    u.Pump.资产编号 = "010101020200089";
                    u.Pump.出厂编号 = "RO433580031/6";
                    u.Pump.规格型号 = "450×350CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 710;
                    // In the 450×350CDM cases, 轴功率_KW of 710 equals the motor's 额定功率_KW and
                    // RatedFlowRate is 2500.
                    u.Pump.RatedFlowRate = 2500;
                    u.Pump.水泵扬程_m = 78;
                    u.Pump.RatedHead = 78;
                    u.Pump.转速_rpm = 1490;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "1号水泵";
                    u.Pump.气蚀裕量_m = 0;
                    break;
                case "送水2#":
                    u.Pump.资产编号 = "010101020200090";
                    u.Pump.出厂编号 = "RO433580032/6";
                    u.Pump.规格型号 = "450×350CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 710;
                    u.Pump.RatedFlowRate = 2500;
                    u.Pump.水泵扬程_m = 78;
                    u.Pump.RatedHead = 78;
                    u.Pump.转速_rpm = 1490;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "2号水泵";
                    u.Pump.气蚀裕量_m = 0;
                    break;
                case "送水3#":
                    u.Pump.资产编号 = "010101020200091";
                    u.Pump.出厂编号 = "RO433580033/6";
                    u.Pump.规格型号 = "450×350CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 710;
                    u.Pump.RatedFlowRate = 2500;
                    u.Pump.水泵扬程_m = 78;
                    u.Pump.RatedHead = 78;
                    u.Pump.转速_rpm = 1490;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "3号水泵";
                    u.Pump.气蚀裕量_m = 0;
                    break;
                // This pump is the only 350×250CDM. Its 轴功率_KW of 315 matches its motor, and it
                // has RatedFlowRate 1020, RatedHead 77 and 效率_percent 88, against 2500, 78 and 85
                // for the others.
                case "送水4#":
                    u.Pump.资产编号 = "010101020200145";
                    u.Pump.出厂编号 = "RO33349803";
                    u.Pump.规格型号 = "350×250CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2004, 1,1);
                    u.Pump.启用日期 = new DateTime(2012, 6, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 315;
                    u.Pump.RatedFlowRate = 1020;
                    u.Pump.水泵扬程_m = 77;
                    u.Pump.RatedHead = 77;
                    u.Pump.转速_rpm = 1490;
                    u.Pump.效率_percent = 88;
                    u.Pump.水泵编号 = "4号水泵";
                    u.Pump.气蚀裕量_m = 0;
                    break;
                case "送水5#":
                    u.Pump.资产编号 = "010101020200093";
                    u.Pump.出厂编号 = "RO433580035/6";
                    u.Pump.规格型号 = "450×350CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005, 1, 1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 710;
                    u.Pump.RatedFlowRate = 2500;
                    u.Pump.水泵扬程_m = 78;
                    u.Pump.RatedHead = 78;
                    u.Pump.转速_rpm = 1490;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号 = "5号水泵";
                    u.Pump.气蚀裕量_m = 0;
                    break;
                case "送水6#":
                    u.Pump.资产编号 = "010101020200145";
                    u.Pump.出厂编号 = "RO433580036/6";
                    u.Pump.规格型号 = "450×350CDM";
                    u.Pump.制造商 = "日本荏原";
                    u.Pump.出厂日期 = new DateTime(2005,1,1);
                    u.Pump.启用日期 = new DateTime(2007, 5, 1);
                    u.Pump.设备状态 = "在用";
                    u.Pump.设备类别 = "A类";
                    u.Pump.轴功率_KW = 710;
                    u.Pump.RatedFlowRate = 2500;
                    u.Pump.水泵扬程_m = 78;
                    u.Pump.RatedHead = 78;
                    u.Pump.转速_rpm = 1490;
                    u.Pump.效率_percent = 85;
                    u.Pump.水泵编号="6号水泵";
                    u.Pump.气蚀裕量_m = 0;
                    break;
            }

            // Motor and Pump are set to new objects before the switches, so the returned unit
            // never has either one null.
            return u;
        }
        /// <summary>
        /// Takes any PumpStation but always reads the [高二级总出水瞬时流量合计] column. The query keeps the
        /// newest row with 时间 at or before baseTime: with rows at 08:00 and 08:10, a baseTime of
        /// 08:09 uses 08:00, while 08:10 uses 08:10 because of &lt;=. If rows tie on 时间, TOP 1 may
        /// return any of them.
        /// </summary>
        public static void LoadFlowRate(this PumpStation station, DateTime baseTime)
        {
            const string sql = @"
        SELECT TOP 1 [高二级总出水瞬时流量合计] 
        FROM V_1_DataWarehouse 
        WHERE [时间] <= @Time 
        ORDER BY [时间] DESC";
            // The using declarations dispose the command and then the connection on exit. If
            // opening or querying throws, the exception propagates and OutletFlowRate keeps its
            // previous value.
            using var conn = new SqlConnection(CONNECTION_STRING);
            conn.Open();
            using var cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@Time", baseTime);
            var result = cmd.ExecuteScalar();
            if (result != null && result != DBNull.Value)
                station.OutletFlowRate = Convert.ToDouble(result);
            else
                station.OutletFlowRate = 0;
        }


    }

}

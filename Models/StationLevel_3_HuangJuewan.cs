/*
 * Models a third-level pump station with large unit id 3 and small unit ids 1 and 2; its combo
 * text and simulated power come from counting running units by id.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Linq;

namespace MelleTra.Models
{
    public class StationLevel_3_HuangJuewan : PumpStation
    {
        public override string Combo
        {
            get
            {
                int largePumps = UnitList.Count(u => u.IsRunning && u.UnitId == 3);
                int smallPumps = UnitList.Count(u => u.IsRunning && (u.UnitId == 1 || u.UnitId == 2));

                // With one large and two small running the text is "1大2小"; with none running it is
                // "0".
                if (largePumps == 0 && smallPumps == 0) return "0";
                if (smallPumps == 0) return $"{largePumps}大";
                if (largePumps == 0) return $"{smallPumps}小";

                return $"{largePumps}大{smallPumps}小";
            }
            set
            {
                // The setter passes selectors so the base helper can tell large units from small
                // ones when switching units to match the text.
                SetComboSwitchingUnits(value, u => u.UnitId == 3, u => u.UnitId == 1 || u.UnitId == 2);
            }
        }

        [DisplayName("模拟用电量")]
        public override double SimulatedPowerUsage
        {
            get
            {
                int smallPumps = UnitList.Count(u => u.IsRunning && (u.UnitId == 1 || u.UnitId == 2));
                int largePumps = UnitList.Count(u => u.IsRunning && u.UnitId == 3);
                // Two small and one large running give 2*280 + 315 = 875.
                return smallPumps * 280 + largePumps * 315;
            }
        }



        [DisplayName("设备地址")]
        public override string DeviceAddress => "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[0]";

    }
}

/*
 * Models the third-level pump station at index 2, whose simulated power grows with its count of
 * running units.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    public  class StationLevel_3_LiShuWan : PumpStation
    {
        [DisplayName("设备地址")]
        public override string DeviceAddress => "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].ThirdLevel.Stations[2]";

       
        [DisplayName("模拟用电量")]
        public override double SimulatedPowerUsage
        {
            get
            {
                int runningCount = (int)RunningUnits;

                // Each running unit adds 315, so three running give 945.
                return runningCount * 315;
            }
        }

    }
}

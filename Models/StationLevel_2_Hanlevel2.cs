/*
 * Models the second-level pump station at index 1 of the chain, and reads the flow load rate of
 * the Station_Gaoerji at index 0 from the current time slice.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace MelleTra.Models
{
    public class StationLevel_2_Hanlevel2 : PumpStation
    {
        [DisplayName("设备地址")]
        public override string DeviceAddress => "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[1]";

        private double GetGaoerjiFlowLoadRate()
        {
            BaseTimeSlice? currentTimeslice = GetCurrentTimeSlice();
            PumpStationChain? chain = currentTimeslice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
            Station_Gaoerji? gaoerji = chain?.SecondLevel?.Stations?[0] as Station_Gaoerji;
            double result = gaoerji?.FlowLoadRate ?? 1;
            // A null link anywhere in the path, a failed cast, or a rate of zero or below all give
            // 1, so the result is always positive.
            return result > 0 ? result : 1;
        }




    }
}

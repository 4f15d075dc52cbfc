/*
 * Models the 1# sub-pool of the combined second-level pool, with a fixed 2500 floor area and its
 * own device address.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace MelleTra.Models
{
    [DisplayName("二级供水1#清水池")]
    public class WaterPool_GaoErji1 : WaterPoolBase
    {
        public override double Area => 2500;

        [DisplayName("当前测试")]
        [JsonIgnore]
        public double 当前测试
        {
            get
            {
                // Adds this pool's own stored volume to the outlet flow of the first first-level
                // station in the next slice, which counts as 0 when there is no next slice.
                double storedVolume = TotalStoredVolume;
                double nextFlow = GetCurrentSlice(SliceIndex + 1)?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.FirstLevel?.Stations?[0]?.OutletFlowRate ?? 0;
                return storedVolume + nextFlow;
            }
        }

        [DisplayName("设备地址")]
        public override string DeviceAddress { get; set; } = "Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji1";
    }
}

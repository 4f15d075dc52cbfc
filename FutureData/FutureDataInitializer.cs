using MelleTra.DataFiller;
using MelleTra.initialization;
using MelleTra.Models;

namespace MelleTra.FutureData
{
    /// <summary>
    /// 在 CopyHistory.CopyHistoryToPlan 之后运行：给复制出来的计划切片重新盖上自己的切片名与索引、
    /// 重新连接水池引用，再计算各方案的预测。
    /// </summary>
    public static class FutureDataInitializer
    {
        public static void FutureDataInitialize_ALL()
        {
            foreach (var plan in DataCube.Future.Plans)
            {
                for (int i = 0; i < plan.Value.SliceCount; i++)
                {
                    var slice = plan.Value[i];
                    var chain = slice?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0];
                    if (chain == null) continue;
                    slice.SliceName = plan.Key;
                    slice.SliceIndex = i;
                    GroupInitializer.LinkChain(chain);
                    SliceInfoAssigner.AssignSliceInfo(chain, plan.Key, i, slice.Group);
                }
            }
            CalculateFutureData.CalculateAllZoneWaterUsage();
        }
    }
}

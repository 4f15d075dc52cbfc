using System;
using MelleTra.DataLoader;
using MelleTra.FutureData;
using MelleTra.Models;

namespace MelleTra.Initialization
{
    /// <summary>
    /// 按基准时间完整载入数据立方体：重建切片，注入历史，注入四站去年同期画像，载入分析视图，再由历史填出 Plan_A。
    /// </summary>
    public static class DataCube_Initializer
    {
        public static void FullDataInitialize(DateTime baseTime)
        {
            DataCube.Reinitialize(baseTime);
            // 实时数据 → demo_data.json → 生成数据
            var history = DemoDataFetcher.FetchAllHistoryData(baseTime, DataCube.History.SliceCount);
            DataInjector.InjectToAllSlices(history, baseTime);

            DataInjector.InjectLastYearMonthAverages(
                HistoricalProfileProvider.FetchGaoErjiLastYearMonthAverage(baseTime),
                HistoricalProfileProvider.FetchQinJiaGangLastYearMonthAverage(baseTime),
                HistoricalProfileProvider.FetchLiShuwanLastYearMonthAverage(baseTime),
                HistoricalProfileProvider.FetchHuangJuewanLastYearMonthAverage(baseTime));
            DataInjector.InjectLastYearSameDayValues(
                HistoricalProfileProvider.FetchGaoErjiLastYearSameDayValues(baseTime),
                HistoricalProfileProvider.FetchQinJiaGangLastYearSameDayValues(baseTime),
                HistoricalProfileProvider.FetchLiShuwanLastYearSameDayValues(baseTime),
                HistoricalProfileProvider.FetchHuangJuewanLastYearSameDayValues(baseTime));
            DataInjector.InjectLastYearNearDateAverages(
                HistoricalProfileProvider.FetchGaoErjiLastYearNearDateAverage(baseTime),
                HistoricalProfileProvider.FetchQinJiaGangLastYearNearDateAverage(baseTime),
                HistoricalProfileProvider.FetchLiShuwanLastYearNearDateAverage(baseTime),
                HistoricalProfileProvider.FetchHuangJuewanLastYearNearDateAverage(baseTime));

            ViewFetcher.LoadAllViews();
            ViewFetcher_10min.LoadAllViews10min();

            // Plan_A 取 History[0] 的当前状态并预测；方案 B–H 留给各窗体的复制按钮
            CopyHistory.CopyHistoryToPlan(false, false, false, false, false, false, false, DataCube.Future.Plan_A.SliceCount);
            FutureDataInitializer.FutureDataInitialize_ALL();
        }
    }
}

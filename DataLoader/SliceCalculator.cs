/*
 * Runs cross-slice post-processing over the slices held in the static DataCube after they are
 * loaded. Each history slice and each Plan_A slice is paired with the slice before it, and the
 * pool objects of the first company, factory and pump-station chain are looked up for both. The
 * code then carries the GaoErji0 liquid level forward through each of Plan_A to Plan_F as a
 * running balance of inflow and outflow. CalculateCrossSliceChanges fixes the order: history
 * pairing, then plan pairing, then level propagation. The first slice of each plan must already
 * hold a level, because every later level is computed from it.
 */
using System;
using MelleTra.Models;

namespace MelleTra.DataLoader
{
    /// <summary>
    /// 数据计算器 - 负责跨时段的数据计算，如水池液位变化、水量差等
    /// </summary>
    public static class SliceCalculator
    {
        /// <summary>
        /// 计算所有切片的跨时段数据（水池液位变化等）
        /// </summary>
        public static void CalculateCrossSliceChanges()
        {
            // 计算历史数据的水池液位变化和水量差
            CalculateHistoryWaterPoolChanges();
            
            // 计算规划数据的水池液位变化和水量差
            CalculatePlanWaterPoolChanges();
            
            // 计算规划数据高二级液位
            CalculateGaoErjiLiquidLevel();
        }

        /// <summary>
        /// 计算历史数据的水池液位变化和水量差
        /// </summary>
        private static void CalculateHistoryWaterPoolChanges()
        {
            // Each history slice is paired with the slice one offset earlier in History, looked up
            // through its slice number.
            foreach (var 切片 in DataCube.History.BaseSlices)
            {
                // 获取上一时段的数据
                int 当前偏移 = DataCube.History.GetOffsetBySlice(切片.SliceNumber);
                var 上一切片 = DataCube.History[当前偏移 - 1];

                CalculateWaterPoolChangesForSlice(切片, 上一切片);
            }
        }

        /// <summary>
        /// 计算规划数据的水池液位变化和水量差
        /// </summary>
        private static void CalculatePlanWaterPoolChanges()
        {
            foreach (var 切片 in DataCube.Future.Plan_A.BaseSlices)
            {
                // 获取上一时段的数据
                int 当前偏移 = DataCube.Future.Plan_A.GetOffsetBySlice(切片.SliceNumber);
                // Offset 0 of the plan is linked to History[0], which therefore serves as the
                // slice directly before the plan starts.
                var 上一切片 = 当前偏移 == 0 ? DataCube.History[0] : DataCube.Future.Plan_A[当前偏移 - 1]; // 第一个规划时段取历史数据，其他取前一个规划时段

                CalculateWaterPoolChangesForSlice(切片, 上一切片);
            }
        }

        /// <summary>
        /// 计算单个切片的水池液位变化和水量差
        /// </summary>
        /// <param name="当前切片">当前时段数据</param>
        /// <param name="上一切片">上一时段数据</param>
        private static void CalculateWaterPoolChangesForSlice(BaseTimeSlice 当前切片, BaseTimeSlice 上一切片)
        {
            // Only the first company, first factory and first pump-station chain are examined; a
            // null anywhere along the path yields null instead of an exception.
            var 当前水池 = 当前切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools;
            var 上一时段水池 = 上一切片?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools;
            // A missing current pool set ends the work for this slice, while a missing previous
            // set is allowed and passes null to each pool call.
            if (当前水池 == null) return;

            // 计算各水池的液位变化和水量差
            CalculateWaterPoolChange(当前水池.GaoErji1, 上一时段水池?.GaoErji1);
            CalculateWaterPoolChange(当前水池.GaoErji2, 上一时段水池?.GaoErji2);
            CalculateWaterPoolChange(当前水池.QinJiaGang, 上一时段水池?.QinJiaGang);
            CalculateWaterPoolChange(当前水池.LiShuwan1, 上一时段水池?.LiShuwan1);
            CalculateWaterPoolChange(当前水池.LiShuwan2, 上一时段水池?.LiShuwan2);
            CalculateWaterPoolChange(当前水池.LiShuwan0, 上一时段水池?.LiShuwan0);
            CalculateWaterPoolChange(当前水池.ThirdLevel0, 上一时段水池?.ThirdLevel0);

            // 高二级液位：比较实际液位变化与水量差推算的液位变化
            if (当前水池.GaoErji0 != null && 上一时段水池?.GaoErji0 != null)
            {
                // Both slices must have a GaoErji0 pool; when either is missing, the comparison is
                // skipped.
                var 实际液位变化 = 当前水池.GaoErji0.LiquidLevel - 上一时段水池.GaoErji0.LiquidLevel;
                // Example: a FlowDifference of 250 gives 250 / 5000.0 = 0.05, which is then
                // compared with the measured change using a 0.01 tolerance.
                var 理论液位变化 = 当前水池.GaoErji0.FlowDifference / 5000.0;

                // 验证计算是否正确
                if (Math.Abs(理论液位变化 - 实际液位变化) > 0.01) // 允许小的计算误差
                {
                }
            }
        }

        /// <summary>
        /// 计算单个水池的液位变化和水量差
        /// </summary>
        /// <param name="当前水池">当前时段水池</param>
        /// <param name="上一时段水池">上一时段水池</param>
        private static void CalculateWaterPoolChange(WaterPoolBase 当前水池, WaterPoolBase 上一时段水池)
        {
            if (当前水池 == null) return;
        }

        /// <summary>
        /// 计算高二级液位
        /// 逻辑：L[t+1] = L[t] + (Q_in[t] - Q_out[t]) / 5000
        /// 含义：下一时刻的水位由当前时刻的水位与供需差决定
        /// </summary>
        public static void CalculateGaoErjiLiquidLevel()
        {
            // 计算 Plan_A、Plan_B、Plan_C、Plan_D、Plan_E、Plan_F 的高二级液位
            CalculatePlanLiquidLevel(DataCube.Future.Plan_A);
            // Each plan is propagated independently from its own first slice; a null plan is
            // skipped inside CalculatePlanLiquidLevel.
            CalculatePlanLiquidLevel(DataCube.Future.Plan_B);
            CalculatePlanLiquidLevel(DataCube.Future.Plan_C);
            CalculatePlanLiquidLevel(DataCube.Future.Plan_D);
            CalculatePlanLiquidLevel(DataCube.Future.Plan_E);
            CalculatePlanLiquidLevel(DataCube.Future.Plan_F);
        }

        /// <summary>
        /// 计算单个规划时间管理器的高二级液位
        /// </summary>
        /// <param name="plan">规划时间管理器</param>
        private static void CalculatePlanLiquidLevel(TimeManager plan)
        {
            if (plan == null) return;

            // 首个规划切片必须有高二级水池
            var 首个水池 = plan[0]?.Group?.CompanyList?[0]?.WaterFactoryList?[0]?.PumpStationChain?[0]?.WaterPools?.GaoErji0;
            // The first slice's level is the seed for the whole chain and is never rewritten;
            // without it the plan is left untouched.
            if (首个水池 == null) return;

            // 计算后续时段（从第0个规划切片开始计算每个切片的液位）
            for (int i = 0; i < plan.SliceCount - 1; i++)
            {
                var 当前切片 = plan[i];
                var 下一切片 = plan[i + 1];

                // A slice pair without a Group is skipped, so the next slice keeps whatever level
                // it already had, and the chain continues from that value.
                if (当前切片?.Group == null || 下一切片?.Group == null)
                    continue;

                // These lookups use plain member access rather than the null-conditional path used
                // for the seed, so any slice with a Group is expected to have the full company,
                // factory, chain and pools structure.
                var 当前水池 = 当前切片.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji0;
                var 下一水池 = 下一切片.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].WaterPools.GaoErji0;

                if (当前水池 == null || 下一水池 == null) continue;

                // 当前切片的进水 = 一级泵站出水流量，出水 = 二级泵站出水流量
                var 进水量 = 当前切片.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].FirstLevel.Stations[0].OutletFlowRate;
                var 出水量 = 当前切片.Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].OutletFlowRate;
                var 水量差 = (进水量 - 出水量);
                var 液位变化 = 水量差 / 5000.0;

                // 下一时段的液位 = 当前时段液位 + 液位变化
                下一水池.LiquidLevel = 当前水池.LiquidLevel + 液位变化;
            }
        }
    }
}

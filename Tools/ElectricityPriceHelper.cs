using System;

namespace MelleTra.Tools
{
    /// <summary>
    /// 分时电价（元/kWh），按钟点查峰、平、谷三档：
    /// 谷 23:00–07:00，峰 10:00–12:00 与 18:00–22:00，其余为平。
    /// </summary>
    public static class ElectricityPriceHelper
    {
        private const double ValleyPrice = 0.32;
        private const double FlatPrice = 0.65;
        private const double PeakPrice = 1.05;

        public static double GetPrice(DateTime time)
        {
            int hour = time.Hour;
            if (hour >= 23 || hour < 7) return ValleyPrice;
            if ((hour >= 10 && hour < 12) || (hour >= 18 && hour < 22)) return PeakPrice;
            return FlatPrice;
        }
    }
}

namespace MelleTra.Indicators
{
    /// <summary>
    /// 表示布林带指标的结果结构，包含当前值对应的上轨、中轨和下轨。
    /// Mutable value type, so the default instance has all three bands at 0.
    /// </summary>
    public struct BollingerBandsResult
    {
        public double Upper;
        public double Middle;
        public double Lower;
    }
}

using System;

namespace MelleTra.Models
{
    /// <summary>
    /// 小时切片中的一个 10 分钟子切片，存放在 BaseTimeSlice.SubSlices 中。
    /// </summary>
    public class MinSubTimeSlice : SubTimeSlice
    {
        public DateTime DataTime { get; set; }

        /// <summary>"History" 或方案名 "Plan_X"。</summary>
        public string SliceName { get; set; }

        /// <summary>所在小时切片在其 TimeManager 中的位置（从 0 起）。</summary>
        public int MainSliceIndexHour { get; set; }

        /// <summary>在小时内的序号（0–5）。</summary>
        public int SubSliceIndexMin10 { get; set; }

        /// <summary>在该 TimeManager 全部子切片中的序号。</summary>
        public int SliceFlatIndex { get; set; }
    }
}

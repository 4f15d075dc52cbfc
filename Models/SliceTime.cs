using System;

namespace MelleTra.Models
{

    public static class SliceTime
    {
        public static DateTime? DataTime { get; set; }

        /// <summary>
        /// 有效时间：无显式 SliceTime 时自动回退到 DateTime.Now。
        /// 所有业务逻辑应读此属性。
        /// </summary>
        public static DateTime Effective => DataTime ?? DateTime.Now;

        // 切片切换钩子：BaseTimeSlice 设置时间后调用此方法即可同步更新。
        // 切片端在切片切换或游走过程中直接 SliceTime.DataTime = slice.DataTime
        public static void ApplyFromSlice(BaseTimeSlice slice)
        {
            // A null slice clears DataTime, and Effective falls back to DateTime.Now.
            DataTime = slice?.DataTime;
        }
    }

}

/*
 * Models a timeline of contiguous time slices. TimeManager builds numbered BaseTimeSlice objects
 * from a start time and a fixed interval, each ending where the next begins, and keeps a center
 * index that maps signed offsets (T-n, T0, T+n) onto list positions. The checked edit methods
 * change SetTime or EndTime by SliceNumber and push the change to neighbouring slices so the chain
 * stays joined, while the unchecked setters change one slice alone. SplitSlice and MergeSlices
 * manage a slice's SubSlices list, but the 10-minute accessors see only MinSubTimeSlice entries.
 * Most changes raise DataUpdated, but UpdateBaseTime does not, and rebuilding replaces every
 * BaseTimeSlice object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelleTra.Models
{
    /// <summary>
    /// 基础时段（原始结构，使用 DateTime 存储绝对时间）
    /// </summary>
    public class BaseTimeSlice
    {
        /// <summary>
        /// 基础时段编号（从1开始）
        /// </summary>
        public int SliceNumber { get; set; }

        /// <summary>
        /// 切片索引(int), 0为历史和计划切片的起点
        /// </summary>
        public int SliceIndex { get; set; }

        /// <summary>
        /// 切片计划名
        /// </summary>
        public string SliceName { get; set; }

        /// <summary>
        /// 属性树
        /// </summary>
        public Group Group { get; set; }

        /// <summary>
        /// 设定时间（绝对时间，如昨天17:00:00）
        /// </summary>
        public DateTime SetTime { get; set; }

        /// <summary>
        /// 结束时间（绝对时间，如昨天18:00:00）
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 气象数据的时间
        /// </summary>
        public DateTime DataTime { get; set; }

        /// <summary>
        /// 获取本时段的时间跨度（分钟）
        /// </summary>
        public int IntervalMinutes => (int)(EndTime - SetTime).TotalMinutes;

        /// <summary>
        /// 是否被拆分过（存在子时段）
        /// </summary>
        public bool HasSubSlices => SubSlices.Count > 0;

        /// <summary>
        /// 是否跨天（结束时间与设定时间不在同一天）
        /// </summary>
        public bool IsCrossDay => EndTime.Date > SetTime.Date;

        /// <summary>
        /// 时段显示名称（用于UI显示，如"HH:mm - HH:mm"，跨天时带日期）
        /// </summary>
        public string DisplayTime
        {
            // IsCrossDay compares calendar dates, so a slice from 23:00 to 00:00 counts as
            // crossing days. Such a slice shows month-day before each time and the 跨天 tag.
            get
            {
                if (IsCrossDay)
                {
                    return $"{SetTime:MM-dd HH:mm} - {EndTime:MM-dd HH:mm} (跨天)";
                }
                else
                {
                    return $"{SetTime:HH:mm} - {EndTime:HH:mm}";
                }
            }
        }

        /// <summary>
        /// 拆分出的子时段列表（如10:00 - 11:30, 11:30 - 12:00）
        /// </summary>
        public List<SubTimeSlice> SubSlices { get; set; } = new List<SubTimeSlice>();

        /// <summary>
        /// 第 index 个 10 分钟子切片；越界或不是 10 分钟子切片时为 null。
        /// </summary>
        public MinSubTimeSlice this[int index] =>
            index >= 0 && index < SubSlices.Count ? SubSlices[index] as MinSubTimeSlice : null;
    }

    /// <summary>
    /// 子时段
    /// </summary>
    public class SubTimeSlice
    {
        /// <summary>
        /// 父时段编号（如2）
        /// </summary>
        public int ParentSliceNumber { get; set; }

        /// <summary>
        /// 子时段编号（如1）
        /// </summary>
        public int SubSliceNumber { get; set; }

        /// <summary>
        /// 设定时间（绝对时间，如02:00:00）
        /// </summary>
        public DateTime SetTime { get; set; }

        /// <summary>
        /// 结束时间（绝对时间，如03:00:00）
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 归属的属性树
        /// </summary>
        public Group Group { get; set; }

        /// <summary>
        /// 获取本子时段的时间跨度（分钟）
        /// </summary>
        public int IntervalMinutes => (int)(EndTime - SetTime).TotalMinutes;

        /// <summary>
        /// 是否跨天
        /// </summary>
        public bool IsCrossDay => EndTime.Date > SetTime.Date;

        /// <summary>
        /// 子时段完整编号（如"2-1"）
        /// </summary>
        public string FullSliceNumber => $"{ParentSliceNumber}-{SubSliceNumber}";

        /// <summary>
        /// 子时段显示名称
        /// </summary>
        public string DisplayTime
        {
            // Follows the same rule as BaseTimeSlice.DisplayTime: a sub-slice ending at midnight
            // also shows dates and the 跨天 tag.
            get
            {
                if (IsCrossDay)
                {
                    return $"{SetTime:MM-dd HH:mm} - {EndTime:MM-dd HH:mm} (跨天)";
                }
                else
                {
                    return $"{SetTime:HH:mm} - {EndTime:HH:mm}";
                }
            }
        }
    }

    /// <summary>
    /// 时间管理器，使用绝对时间计算，无精度损失
    /// </summary>
    public class TimeManager
    {
        
        /// <summary>
        /// This is the list position that offset 0 maps to. In Centered mode it is (count - 1) / 2,
        /// so 12 slices give 5 and 11 slices also give 5; in ForwardFromStart mode it is 0.
        /// </summary>
        private int _centerIndex; 

        /// <summary>
        /// 只读的基础时段列表
        /// </summary>
        public IReadOnlyList<BaseTimeSlice> BaseSlices => _baseSlices.AsReadOnly();

        /// <summary>
        /// 时段总数
        /// </summary>
        public int SliceCount => _baseSlices.Count;

        /// <summary>
        /// 全部 10 分钟子切片的数量。
        /// </summary>
        public int SubSliceCount => GetAllSubSlices().Count();

        /// <summary>
        /// 按时间顺序列出每个小时切片的全部 10 分钟子切片。
        /// </summary>
        public IEnumerable<MinSubTimeSlice> GetAllSubSlices() => _baseSlices.SelectMany(s => s.SubSlices.OfType<MinSubTimeSlice>());

        /// <summary>
        /// 基准时间（时段1的设定时间，如昨天 17:00:00）
        /// </summary>
        public DateTime BaseTime { get; private set; }

        /// <summary>
        /// 索引模式（UI显示模式）
        /// </summary>
        public TimeIndexMode IndexMode { get; private set; }

        /// <summary>
        /// 时段间隔（分钟数）
        /// </summary>
        public int IntervalMinutes { get; private set; }

        /// <summary>
        /// 数据更新事件（UI可以监听此事件来刷新）
        /// </summary>
        public event EventHandler DataUpdated;

        /// <summary>
        /// 触发数据更新事件（供内部方法调用）
        /// </summary>
        public void OnDataUpdated()
        {
            // Public so that code changing slices directly, for example through BaseSlices
            // elements, can notify listeners. Handlers run synchronously on the caller's thread
            // before this returns.
            DataUpdated?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Kept in SliceNumber order, 1 to count. BaseSlices exposes a read-only view of this list,
        /// but the slice objects in it are still mutable.
        /// </summary>
        private List<BaseTimeSlice> _baseSlices = new List<BaseTimeSlice>();

        /// <summary>
        /// 构造时间管理器
        /// </summary>
        /// <param name="sliceCount">时段总数</param>
        /// <param name="firstSliceTime">第一个时段的设定时间（为null则使用当前时间）</param>
        /// <param name="intervalMinutes">时段间隔（分钟数，默认60分钟）</param>
        /// <param name="indexMode">索引模式（决定UI显示和CalculateOffset的行为）</param>
        public TimeManager(int sliceCount = 12, DateTime? firstSliceTime = null, int intervalMinutes = 60, TimeIndexMode indexMode = TimeIndexMode.Centered)
        {
            // A null start uses the local clock with its seconds and milliseconds kept, so slice
            // boundaries are not rounded to the hour.
            DateTime firstStart = firstSliceTime ?? DateTime.Now;
            IntervalMinutes = intervalMinutes;
            // IndexMode must be set before InitializeSlices, because that method derives the
            // center index from it. The event raised during construction has no subscribers yet.
            IndexMode = indexMode;
            InitializeSlices(sliceCount, firstStart, intervalMinutes, triggerEvent: true);
        }

        /// <summary>
        /// 初始化时段
        /// </summary>
        private void InitializeSlices(int count, DateTime firstStart, int intervalMinutes, bool triggerEvent = true)
        {
            // BaseTime and IntervalMinutes are refreshed on every rebuild, so both always describe
            // the latest layout rather than later edits.
            BaseTime = firstStart;
            IntervalMinutes = intervalMinutes;

            // Clearing and rebuilding replaces every BaseTimeSlice object. Sub-slices, Group,
            // SliceIndex and SliceName set on the old objects are lost, and references taken
            // earlier through GetBaseSlice no longer point into the list.
            _baseSlices.Clear();
            DateTime currentStart = firstStart;

            for (int i = 0; i < count; i++)
            {
                // Each end becomes the next start. A start of 17:00 with 60 minutes and three
                // slices gives 17:00–18:00, 18:00–19:00 and 19:00–20:00.
                DateTime currentEnd = currentStart.AddMinutes(intervalMinutes);
                _baseSlices.Add(new BaseTimeSlice
                {
                    SliceNumber = i + 1,
                    SetTime = currentStart,
                    EndTime = currentEnd
                });
                currentStart = currentEnd;
            }

            // 设置中心索引
            _centerIndex = IndexMode == TimeIndexMode.Centered ? (count - 1) / 2 : 0;

            // With triggerEvent false, UpdateBaseTime can rebuild the slices without notifying
            // listeners.
            if (triggerEvent)
            {
                DataUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 严格映射：通过偏移索引获取切片（返回主切片，不合并子切片）
        /// offset > 0 → DateTime索引 + offset（如 T4 = 索引4，即T0往后移4小时）
        /// offset = 0 → DateTime索引 0（基准时间T0）
        /// offset < 0 → DateTime索引 + offset（如 T-4 = 索引-4，即T0往前移4小时）
        /// </summary>
        public BaseTimeSlice this[int offset]
        {
            get
            {
                // With 12 slices in Centered mode, offset 0 gives SliceNumber 6, offset -5 gives
                // SliceNumber 1, and offset 7 falls past the end and returns null. In
                // ForwardFromStart mode the offset equals the list position.
                int index = _centerIndex + offset;
                if (index < 0 || index >= _baseSlices.Count) return null;
                return _baseSlices[index];
            }
        }

        /// <summary>
        /// 通过基础编号获取时段引用（订阅者必须在此获取，不合并子切片）
        /// </summary>
        public BaseTimeSlice GetBaseSlice(int sliceNumber) => _baseSlices.FirstOrDefault(s => s.SliceNumber == sliceNumber);


        /// <summary>
        /// 尝试修改时段的起始时间（带校验逻辑）
        /// 只能修改 SetTime，使用绝对时间计算，不需要重新计算偏差
        /// </summary>
        /// <param name="sliceNumber">时段编号</param>
        /// <param name="newSetTime">新的设定时间</param>
        /// <param name="errorMessage">校验失败时的错误信息</param>
        /// <returns>成功返回 true，失败返回 false</returns>
        public bool TryUpdateSliceSetTime(int sliceNumber, DateTime newSetTime, out string errorMessage)
        {
            errorMessage = string.Empty;

            // An unknown slice number returns false and leaves errorMessage empty.
            var targetSlice = GetBaseSlice(sliceNumber);
            if (targetSlice == null)
                return false;

            // 获取上一个时段（用于判断是否允许跨天）
            var previousSlice = sliceNumber > 1 ? GetBaseSlice(sliceNumber - 1) : null;

            // 使用绝对时间计算第一个尝试值（只替换时间的小时和分钟）
            DateTime baseDate = previousSlice != null ? previousSlice.SetTime.Date : targetSlice.SetTime.Date;
            // Only the time of day of newSetTime is used. The date comes from the previous slice's
            // start, or from this slice's own start when it is slice 1.
            DateTime firstAttempt = baseDate.Add(newSetTime.TimeOfDay);

            // -------------------- 智能校验 --------------------

            // 如果有上一个槽位，进行智能跨天或时间不足判断
            if (previousSlice != null)
            {
                // 如果尝试值 <= 前一个开始时间，尝试跨天
                while (firstAttempt <= previousSlice.SetTime)
                {
                    // Moves the attempt forward whole days until it is strictly after the previous
                    // start. If the previous slice starts at 23:00, a new time of 01:00 becomes
                    // 01:00 on the following day, 2 hours later.
                    firstAttempt = firstAttempt.AddDays(1);
                }

                // 校验：与前一时段起始时间的间隔不能超过24小时
                if ((firstAttempt - previousSlice.SetTime).TotalHours > 24)
                {
                    // The new start may be at most 24 hours after the previous slice's start.
                    errorMessage = "设定时间超出合理范围（超过24小时）";
                    return false;
                }
            }

            // 校验：设定时间不能晚于当前结束时间（如果当前结束时间 > 当前起始时间，说明是已修改过的）
            if (targetSlice.EndTime > targetSlice.SetTime && firstAttempt >= targetSlice.EndTime)
            {
                // This check applies only while the slice currently has positive length. The new
                // start must then stay strictly before the unchanged end.
                errorMessage = "设定时间不能晚于或等于结束时间";
                return false;
            }

            // -------------------- 执行更新并联动 --------------------
            targetSlice.SetTime = firstAttempt;

            // 联动更新前一时段的结束时间
            if (previousSlice != null)
            {
                // Makes the previous slice end exactly where this one now starts. Because of the
                // loop above, the previous slice still has positive length.
                previousSlice.EndTime = firstAttempt;
            }

            // 联动更后续时段的起始时间（递推联动：N 改变导致 N+1 改变，连锁反应）
            for (int i = sliceNumber + 1; i <= SliceCount; i++)
            {
                // Each later slice's start is set to the preceding slice's end. Those ends are not
                // changed here, so this only re-aligns starts that had drifted from their
                // neighbour's end.
                var current = GetBaseSlice(i);
                var prev = GetBaseSlice(i - 1);

                if (current != null && prev != null)
                {
                    current.SetTime = prev.EndTime;
                }
            }

            // Raised once after all linked updates, so listeners never see a half-updated chain.
            DataUpdated?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// 尝试修改时段的结束时间（带校验逻辑）
        /// </summary>
        /// <param name="sliceNumber">时段编号</param>
        /// <param name="newEndTime">新的结束时间</param>
        /// <param name="errorMessage">校验失败时的错误信息</param>
        /// <returns>成功返回 true，失败返回 false</returns>
        public bool TryUpdateSliceEndTime(int sliceNumber, DateTime newEndTime, out string errorMessage)
        {
            errorMessage = string.Empty;

            var targetSlice = GetBaseSlice(sliceNumber);
            if (targetSlice == null)
            {
                errorMessage = "时段不存在";
                return false;
            }

            // 校验：结束时间不能早于或等于设定时间
            if (newEndTime <= targetSlice.SetTime)
            {
                errorMessage = "结束时间不能早于或等于设定时间";
                return false;
            }

            // 校验：下一时段的设定时间随之后移，不能晚于或等于它的结束时间
            var followingSlice = sliceNumber < SliceCount ? GetBaseSlice(sliceNumber + 1) : null;
            // The new end must stay before the following slice's end, because that slice's start
            // moves to newEndTime and it must keep positive length. The last slice has no upper
            // limit.
            if (followingSlice != null && newEndTime >= followingSlice.EndTime)
            {
                errorMessage = "结束时间不能晚于或等于下一时段的结束时间";
                return false;
            }

            // 执行更新
            targetSlice.EndTime = newEndTime;

            // 联动更新下一个时段的设定时间（使用绝对时间）
            if (sliceNumber < SliceCount)
            {
                // Only the following slice's start moves. The previous slice and any slices
                // further on keep their times.
                var nextSlice = GetBaseSlice(sliceNumber + 1);
                if (nextSlice != null)
                {
                    // 下一个时段的设定时间应该与当前时段的结束时间对齐（使用绝对时间）
                    nextSlice.SetTime = newEndTime;
                }
            }

            DataUpdated?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// 直接设置时段的起始时间（无校验，慎用！）
        /// 使用绝对时间计算，不需要重新计算偏差
        /// </summary>
        public void SetSliceSetTime(int sliceNumber, DateTime newSetTime)
        {
            // Neither the previous slice's end nor this slice's end is adjusted, so the chain can
            // gain gaps, overlaps or slices with negative length. An unknown number is ignored and
            // raises no event.
            var targetSlice = GetBaseSlice(sliceNumber);
            if (targetSlice != null)
            {
                targetSlice.SetTime = newSetTime;
                DataUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 直接设置时段的结束时间（无校验，慎用！）
        /// 使用绝对时间计算，不需要重新计算偏差
        /// </summary>
        public void SetSliceEndTime(int sliceNumber, DateTime newEndTime)
        {
            // Unlike TryUpdateSliceEndTime, the following slice's start is not moved. An unknown
            // number is ignored silently.
            var targetSlice = GetBaseSlice(sliceNumber);
            if (targetSlice != null)
            {
                targetSlice.EndTime = newEndTime;
                DataUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 拆分时段：将一个时段拆分为两个，绝对无损，无精度丢失
        /// </summary>
        /// <param name="baseSliceNumber">要拆分的基础时段编号</param>
        /// <param name="splitTime">拆分点的绝对时间（如 11:30:00）</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool SplitSlice(int baseSliceNumber, DateTime splitTime)
        {
            // Fails for an unknown slice, or when the split point is not strictly inside the
            // slice. For example, 10:00–12:00 split at 11:30 gives part 1 as 10:00–11:30 and part
            // 2 as 11:30–12:00, replacing any earlier parts.
            var baseSlice = GetBaseSlice(baseSliceNumber);
            if (baseSlice == null)
                return false;

            // 检查拆分点是否在有效范围内
            if (splitTime <= baseSlice.SetTime || splitTime >= baseSlice.EndTime)
                return false;

            // 清除旧的子时段
            baseSlice.SubSlices.Clear();

            // 添加两个子时段（使用绝对时间）
            baseSlice.SubSlices.Add(new SubTimeSlice
            {
                ParentSliceNumber = baseSliceNumber,
                SubSliceNumber = 1,
                SetTime = baseSlice.SetTime,
                EndTime = splitTime,
                Group = baseSlice.Group
            });

            // Both parts are plain SubTimeSlice objects, not MinSubTimeSlice. The 10-minute
            // indexer, GetAllSubSlices and SubSliceCount therefore skip them, even though
            // HasSubSlices becomes true. Both parts share the parent's Group reference.
            baseSlice.SubSlices.Add(new SubTimeSlice
            {
                ParentSliceNumber = baseSliceNumber,
                SubSliceNumber = 2,
                SetTime = splitTime,
                EndTime = baseSlice.EndTime,
                Group = baseSlice.Group
            });

            DataUpdated?.Invoke(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// 合并已拆分的时段
        /// </summary>
        public void MergeSlices(int baseSliceNumber)
        {
            // Clearing SubSlices is the whole merge, because SplitSlice never changes the parent's
            // own times. An unknown number does nothing and raises no event.
            var baseSlice = GetBaseSlice(baseSliceNumber);
            if (baseSlice != null)
            {
                baseSlice.SubSlices.Clear();
                DataUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 重置为固定间隔（清除所有修改，恢复到初始固定间隔状态）
        /// 只保留第一个时段的起始时间作为基准，重新生成所有时间
        /// </summary>
        public void ResetToFixedInterval(int intervalMinutes = 60)
        {
            // An empty list is left as it is and raises no event. Otherwise the slice count, first
            // start and IndexMode are kept, while the interval, every later boundary and all
            // sub-slices are reset.
            if (_baseSlices.Count == 0) return;

            // 只保留第一个时段的起始时间作为基准
            DateTime firstStart = _baseSlices[0].SetTime;

            // 重新初始化所有时段
            InitializeSlices(_baseSlices.Count, firstStart, intervalMinutes, triggerEvent: true);
        }

        /// <summary>
        /// 更新基准时间为用户指定的新基准（绝对无损）
        /// 重新生成所有时段，以新的基准时间为起点
        /// </summary>
        public void UpdateBaseTime(DateTime newBaseTime)
        {
            // 保留当前的时长结构
            int currentInterval = _baseSlices.Count > 1
                ? (int)(_baseSlices[1].SetTime - _baseSlices[0].SetTime).TotalMinutes
                : 60;

            // 重新初始化所有时段，以新基准时间为起点（使用绝对时间）
            InitializeSlices(_baseSlices.Count, newBaseTime, currentInterval, triggerEvent: false);
        }

        /// <summary>
        /// 获取结果（处理好显示编号）
        /// </summary>
        public List<string> GetAllSlicesDisplay()
        {
            var result = new List<string>();
            foreach (var slice in _baseSlices)
            {
                // A split slice is listed only through its parts, for example 时段2-1 and 时段2-2, and
                // its own line is left out.
                if (slice.HasSubSlices)
                {
                    foreach (var subSlice in slice.SubSlices)
                    {
                        result.Add($"时段{subSlice.FullSliceNumber}: {subSlice.DisplayTime}");
                    }
                }
                else
                {
                    result.Add($"时段{slice.SliceNumber}: {slice.DisplayTime}");
                }
            }
            return result;
        }

        /// <summary>
        /// 获取当前时刻的时段
        /// </summary>
        public BaseTimeSlice GetSliceAt(DateTime time)
        {
            // Uses a half-open test, so a time equal to a slice's EndTime belongs to the next
            // slice. The first matching slice wins, and a time outside every slice returns null.
            foreach (var slice in _baseSlices)
            {
                if (time >= slice.SetTime && time < slice.EndTime)
                {
                    return slice;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取指定编号时段的时间跨度（与前一个时段的时间差，分钟）
        /// </summary>
        public int GetIntervalFromPrevious(int sliceNumber)
        {
            // Measures start to start. This equals the previous slice's length only while the
            // chain is contiguous; starts of 17:00 and 18:30 give 90. Slice 1 and unknown numbers
            // give 0.
            if (sliceNumber <= 1) return 0;
            var current = GetBaseSlice(sliceNumber);
            var previous = GetBaseSlice(sliceNumber - 1);
            if (current == null || previous == null) return 0;
            return (int)(current.SetTime - previous.SetTime).TotalMinutes;
        }

        /// <summary>
        /// 通过位置索引获取时间跨度
        /// </summary>
        public int GetIntervalByIndex(int index)
        {
            // The index is a zero-based position, so index 0 maps to slice 1 and always yields 0.
            return GetIntervalFromPrevious(index + 1);
        }

        /// <summary>
        /// 通过偏移索引获取时段（严格映射：T4 = GetSliceByOffset(4)）
        /// </summary>
        /// <param name="offset">偏移索引（T0=0, T4=4, T-4=-4）</param>
        public BaseTimeSlice GetSliceByOffset(int offset)
        {
            return this[offset];
        }

        /// <summary>
        /// 获取切片的偏移索引（严格映射）
        /// </summary>
        /// <param name="sliceNumber">切片编号</param>
        public int GetOffsetBySlice(int sliceNumber)
        {
            // Inverse of the indexer. With 12 slices in Centered mode, slice 6 gives 0 and slice 1
            // gives -5; in ForwardFromStart mode, slice 1 gives 0.
            return IndexMode == TimeIndexMode.Centered ? (sliceNumber - _centerIndex) - 1 : sliceNumber - 1;
        }

        /// <summary>
        /// 获取切片的显示名称（用于UI）
        /// </summary>
        public string GetSliceDisplayName(int offset)
        {
            // The label uses the configured interval. In Centered mode at 60 minutes, offset -2
            // shows T-2 (120分钟前) and offset 3 shows T+3 (180分钟后).
            if (IndexMode == TimeIndexMode.ForwardFromStart)
            {
                return offset == 0 ? "T0 (计划起点)" : $"T+{offset} ({offset * IntervalMinutes}分钟后)";
            }
            else
            {
                // Centered 模式下的默认显示
                if (offset < 0) return $"T{offset} ({Math.Abs(offset) * IntervalMinutes}分钟前)";
                else if (offset == 0) return "T0 (基准时间)";
                else return $"T+{offset} ({offset * IntervalMinutes}分钟后)";
            }
        }

        /// <summary>
        /// 将偏移索引转换为分钟数
        /// </summary>
        public int OffsetToMinutes(int offset)
        {
            // Uses the configured interval, not the actual slice lengths, so edited slices are not
            // reflected. Offset -3 at 60 minutes gives -180.
            return offset * IntervalMinutes;
        }

        /// <summary>
        /// 将分钟数转换为偏移索引
        /// </summary>
        public int MinutesToOffset(int minutes)
        {
            // Integer division truncates toward zero, so 90 minutes at a 60-minute interval gives
            // 1, and -90 gives -1. An IntervalMinutes of 0 makes this throw DivideByZeroException.
            return minutes / IntervalMinutes;
        }
    }
}

using System.ComponentModel;

namespace MelleTra.Models
{
    /// <summary>
    /// 供水公司
    /// </summary>
    public class Company
    {
        /// <summary>
        /// 公司名称
        /// </summary>
        public string Name { get; set; } = "供水公司";

        /// <summary>
        /// 分公司数组
        /// </summary>
        public WaterPlant[] WaterFactoryList { get; set; } = System.Array.Empty<WaterPlant>();
    }

    /// <summary>
    /// 属性树组
    /// </summary>
    public class Group
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; } = "供水属性树组";

        /// <summary>
        /// 公司数组
        /// </summary>
        public Company[] CompanyList { get; set; } = System.Array.Empty<Company>();
    }

    /// <summary>
    /// 抽象基类，所有模型对象都继承自此类
    /// </summary>
    public abstract class ModelBase
    {
        /// <summary>
        /// 归属属性树组
        /// </summary>
        public Group Group { get; set; }

        /// <summary>
        /// 切片索引 一般在厂站中设定，泵站向泵站传递切片逻辑的关键 
        /// 为负值时从历史数据中读取 、为正值时从计划数据中读
        /// 所有数据运算逻辑一律使用ModelBase.GetCurrentSlice()确定所需时刻（时间切片周期，一般整点）的数据
        /// </summary>
        [DisplayName("切片索引")]
        public int SliceIndex { get; set; } = -1;

        /// <summary>
        /// 切片计划名
        /// 在厂与泵站中同步，切片名变化则更改泵站内数据引用
        /// 切片名称过渡时，如历史=>计划前将引用projectplan_1,并将切片索引设置为0
        /// 当前讨论投入使用的切片名："History" 、"Plan_F" 、 "Plan_1" 、 "Plan_2" 、 "Plan_3" 、 "Plan_4"
        /// </summary>
        [DisplayName("切片名")]
        public string SliceName { get; set; } = "未知";
        /// <summary>
        /// 获取对应时段
        /// </summary>
        /// <param name="offset">切片偏移索引</param>
        /// <returns></returns>
        public BaseTimeSlice? GetCurrentSlice(int offset)
        {
            // A null or empty name has no data source and yields null.
            if (string.IsNullOrEmpty(this.SliceName))
                return null;

            // The match is exact and case-sensitive, and offset is passed straight to the History
            // indexer.
            if (this.SliceName == "History")
                return DataCube.History[offset];
            // Any name starting with "Plan_" is resolved through GetPlan, and a null plan yields
            // null. Every other name, such as the default "未知", falls through to null.
            if (this.SliceName.StartsWith("Plan_"))
            {
                return DataCube.Future.GetPlan(this.SliceName)?[offset];
            }

            return null;
        }
    }
}

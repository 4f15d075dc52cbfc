/*
 * Represents one motor-pump unit in a station's UnitList, with an id, a name and a running flag.
 * Stations count that flag, sum rated flow over it, and write it when switching combos.
 * RunningStateConverter lets a property grid show the flag as "● 运行" or "○ 停止" and restricts
 * editing to a dropdown of true and false. SliceLocator refers back to the owning station and is
 * left out of JSON.
 */
using MelleTra.Models;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;

using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace MelleTra.Models
{
    public class PumpUnit : ModelBase
    {
        /// <summary>
        /// Backing field for IsRunning; setting it runs no other code, so the station only
        /// recalculates when its combo changes.
        /// </summary>
        private bool _isRunning;

        // 切片定位器：所属泵站实例
        [DisplayName("切片定位器（提供切片索引和名称）")]
        [JsonIgnore]
        public MelleTra.Models.PumpStation SliceLocator { get; set; }
        #region 机组标识
        [DisplayName("机组ID")]
        public int UnitId { get; set; }
        [DisplayName("机组名称")]
        public string UnitName { get; set; }
        #endregion

        #region 机组运行状态

        // 可写属性绑定到私有字段
        [DisplayName("运行状态")]
        [TypeConverter(typeof(RunningStateConverter))]
        public bool IsRunning
        {
            get { return _isRunning; }
            set { _isRunning = value; }
        }
        #endregion

        #region 设备地址
        [DisplayName("设备地址")]
        public string DeviceAddress { get; }= "例:Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[0]";
        #endregion

        #region 机组基础构成
        [DisplayName("电机")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Motor Motor { get; set; } = new Motor();

        [DisplayName("水泵")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Pump Pump { get; set; } = new Pump();
        #endregion
        // 默认构造函数
        public PumpUnit()
        {
            IsRunning = false;
        }

        // 自定义运行状态转换器
        public class RunningStateConverter : BooleanConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context,
                CultureInfo culture, object value, Type destinationType)
            {
                // true 显示 "● 运行"，false 显示 "○ 停止"
                if (destinationType == typeof(string) && value is bool)
                {
                    bool isRunning = (bool)value;
                    return isRunning ? "● 运行" : "○ 停止";
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Accepts strings so typed or picked display text can be parsed back.
                return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context,
                CultureInfo culture, object value)
            {
                // 支持编辑时使用完整文本
                if (value is string strValue)
                {
                    // Only the two exact display strings map here; other strings fall through to
                    // BooleanConverter, which parses "True" or "False".
                    if (strValue == "● 运行") return true;
                    if (strValue == "○ 停止") return false;
                }
                return base.ConvertFrom(context, culture, value);
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { return true; }

            /// <summary>
            /// Exclusive values make the grid offer only the dropdown instead of free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return true; }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The dropdown lists true first, so "● 运行" appears above "○ 停止".
                return new StandardValuesCollection(new bool[] { true, false });
            }
        }
    }
}

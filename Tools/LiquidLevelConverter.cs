using System;
using System.ComponentModel;
using System.Globalization;

namespace MelleTra.Tools
{
    /// <summary>
    /// 液位在属性表中显示为 "2.35 m"，编辑后的文本（带或不带 m）转换回 double。
    /// </summary>
    public class LiquidLevelConverter : DoubleConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is double level)
                return level.ToString("F2", CultureInfo.InvariantCulture) + " m";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context,
            CultureInfo culture, object value)
        {
            if (value is string text)
                return double.Parse(text.Trim().TrimEnd('m', 'M').Trim(), CultureInfo.InvariantCulture);
            return base.ConvertFrom(context, culture, value);
        }
    }
}

/*
 * Describes one motor as a set of properties for display and editing: nameplate data such as
 * ratings, dates and identifiers, plus running state and live current and voltage readings.
 * DisplayName gives each property its caption. ReadOnly locks most nameplate fields in a property
 * grid, while the status, connection, remark and live fields stay editable there. Nothing here
 * computes or validates; callers fill and read the values directly.
 */
using System;
using System.ComponentModel;

namespace MelleTra.Models
{
    /// <summary>
    /// 电机参数模型
    /// </summary>
    public class Motor : ModelBase
    {
        /// <summary>
        /// Getter-only, with a fixed example path as its text, so it shows the addressing pattern
        /// but neither code nor an editor can change it.
        /// </summary>
        [DisplayName("设备地址")]
        public string DeviceAddress { get; } = "例:Group.CompanyList[0].WaterFactoryList[0].PumpStationChain[0].SecondLevel.Stations[0].UnitList[0].Motor";

        /// <summary>
        /// ReadOnly only affects editors such as a property grid; the public setter still lets code
        /// assign the value.
        /// </summary>
        [DisplayName("资产编号")]
        [ReadOnly(true)]
        public string 资产编号 { get; set; } = string.Empty;

        [DisplayName("出厂编号")]
        [ReadOnly(true)]
        public string 出厂编号 { get; set; } = string.Empty;

        [DisplayName("电机型号")]
        [ReadOnly(true)]
        public string 型号 { get; set; } = string.Empty;

        [DisplayName("制造商")]
        [ReadOnly(true)]
        public string 制造商 { get; set; } = string.Empty;

        [DisplayName("设备状态")]
        public string 设备状态 { get; set; } = string.Empty;

        [DisplayName("出厂日期")]
        [ReadOnly(true)]
        public DateTime? 出厂日期 { get; set; }

        [DisplayName("启用日期")]
        [ReadOnly(true)]
        public DateTime? 启用日期 { get; set; }

        [DisplayName("运行状态")]
        public bool IsRunning { get; set; }

        [DisplayName("额定功率(KW)")]
        [ReadOnly(true)]
        public double 额定功率_KW { get; set; }

        [DisplayName("额定电压(KV)")]
        [ReadOnly(true)]
        public double 额定电压_KV { get; set; }

        [DisplayName("额定电流(A)")]
        [ReadOnly(true)]
        public double RatedCurrent { get; set; }

        [DisplayName("额定转速(rpm)")]
        [ReadOnly(true)]
        public int 额定转速_rpm { get; set; }

        [DisplayName("设备重量(KG)")]
        [ReadOnly(true)]
        public double 设备重量_KG { get; set; }

        [DisplayName("绝缘/防护等级")]
        [ReadOnly(true)]
        public string 绝缘防护等级 { get; set; } = string.Empty;

        [DisplayName("设备类别")]
        [ReadOnly(true)]
        public string 设备类别 { get; set; } = string.Empty;

        [DisplayName("功率因数")]
        [ReadOnly(true)]
        public double 功率因数 { get; set; }

        [DisplayName("连接方式")]
        public string 连接方式 { get; set; } = string.Empty;

        [DisplayName("备注")]
        public string 备注 { get; set; } = string.Empty;

        [DisplayName("当前电流")]
        public double CurrentCurrent { get; set; }

        [DisplayName("当前电压")]
        public double CurrentVoltage { get; set; }
        /// <summary>
        /// A new motor starts stopped, with zero rated current and zero live current and voltage;
        /// these match the type defaults.
        /// </summary>
        public Motor()
        {
            IsRunning = false;
            RatedCurrent = 0;
            CurrentCurrent = 0;
            CurrentVoltage = 0;
        }
    }
}

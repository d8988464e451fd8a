using System;

namespace Sytazo.Windows.FuncDraw
{
    /// <summary>
    /// 坐标轴刻度值类型
    /// </summary>
    [Flags]
    public enum ShowTypes
    {
        /// <summary>
        /// 未设置（存储信息中没有显示方式）
        /// </summary>
        Default = 0,
        /// <summary>
        /// 显示全部刻度值
        /// </summary>
        Full = Graduation | GraduationTag | CoordinateAxes | Mesh,
        /// <summary>
        /// 显示刻度
        /// </summary>
        Graduation = 1,
        /// <summary>
        /// 显示刻度标精
        /// </summary>
        GraduationTag = 16,
        /// <summary>
        /// 显示坐标轴
        /// </summary>
        CoordinateAxes = 256,
        /// <summary>
        /// 显示网格线
        /// </summary>
        Mesh = 4096,
        /// <summary>
        /// 不显示任何刻度
        /// </summary>
        None = 0x10000
    }
}

using System;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 数学辅助方法
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// 角度转弧度
        /// </summary>
        public static double DegToRad(double degree) => degree * Math.PI / 180;
    }
}

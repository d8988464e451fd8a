namespace Sytazo.Windows.Mathematics
{
    /// <summary>
    /// 浮点数的近似比较
    /// </summary>
    public static class Nearly
    {
        /// <summary>
        /// 两数之差不超过 <paramref name="tolerance"/> 时视为相等
        /// </summary>
        public static bool Equals(double a, double b, double tolerance) => Math.Abs(a - b) <= tolerance;
    }
}

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 一次性模式：画板暂时使用 <see cref="InnerMode"/>，用完一次后回到原来的模式
    /// </summary>
    public class OneTimeMode : Mode
    {
        public OneTimeMode(Mode innerMode)
        {
            InnerMode = innerMode;
        }

        /// <summary>
        /// 实际起作用的模式
        /// </summary>
        public Mode InnerMode { get; }
    }
}

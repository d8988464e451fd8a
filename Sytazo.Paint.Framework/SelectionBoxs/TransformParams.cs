namespace Sytazo.Paint.Framework.SelectionBoxs
{
    /// <summary>
    /// 操作框允许的操作和外观
    /// </summary>
    public class TransformParams
    {
        public bool CanTranslate { get; set; }

        public bool CanScale { get; set; }

        public bool CanRotate { get; set; }

        /// <summary>
        /// 是否允许触摸操作（Manipulation）
        /// </summary>
        public bool CanManupulation { get; set; }

        /// <summary>
        /// 是否显示边框线
        /// </summary>
        public bool CanDisplayFrameLine { get; set; }

        /// <summary>
        /// 边框线是否为虚线
        /// </summary>
        public bool IsFrameLineDotted { get; set; }
    }
}

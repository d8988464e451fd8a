namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 通知 "TransformPhotoFromPhotoShows" 的数据：一张图片现在的旋转和变换
    /// </summary>
    public class TransformPhotoInfo
    {
        /// <summary>
        /// 图片（页面）的 Id
        /// </summary>
        public string Id { get; set; } = "";

        /// <summary>
        /// 见 <see cref="PhotoTransformState.RotationForMessage"/>
        /// </summary>
        public double Rotation { get; set; }

        /// <summary>
        /// 见 <see cref="PhotoTransformState.TransformForMessage"/>
        /// </summary>
        public double[] Transform { get; set; } = { 1, 0, 0, 1, 0, 0 };
    }
}

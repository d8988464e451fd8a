using Brush = Sytazo.Storage.Standard.Brush;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 坐标系皮肤存储参数
    /// </summary>
    [Sytazo.Storage.SaveInfoContract("CoordinateSkin", Description = "坐标系皮肤参数")]
    public class CoordinateSkinSaveInfo : Sytazo.Storage.SaveInfo
    {
        /// <summary>
        /// 坐标系的颜色
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("CoordinateBrush", Description = "坐标系轴颜色")]
        public Brush? CoordinateBrush { get; set; }
    }
}

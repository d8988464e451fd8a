using Brush = Sytazo.Storage.Standard.Brush;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 纹理的存储参数
    /// </summary>
    [Sytazo.Storage.SaveInfoContract("Material", Description = "纹理的存储信息")]
    public class MaterialSaveInfo : Sytazo.Storage.SaveInfo
    {
        /// <summary>
        /// 纹理画刷
        /// </summary>
        [Sytazo.Storage.SaveInfoMember("MaterialBrush", Description = "纹理画刷")]
        public Brush? MaterialBrush { get; set; }
    }
}

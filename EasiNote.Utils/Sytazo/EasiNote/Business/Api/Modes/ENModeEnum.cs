namespace Sytazo.EasiNote.Business.Api.Modes
{
    /// <summary>
    /// 画板的模式
    /// </summary>
    public enum ENModeEnum
    {
        /// <summary>
        /// 编辑：选择与编辑元素
        /// </summary>
        Edit,
    }
}

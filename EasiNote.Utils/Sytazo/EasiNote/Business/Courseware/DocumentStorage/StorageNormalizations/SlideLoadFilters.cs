namespace Sytazo.EasiNote.Business.Courseware.DocumentStorage.StorageNormalizations
{
    /// <summary>
    /// 加载页面时修正旧版本保存的错误背景
    /// </summary>
    public class FixSlideBackgroundStorageSlideLoadFilter : IBoardFilter
    {
    }

    /// <summary>
    /// 加载页面时兼容旧版本的组合元素
    /// </summary>
    public class CompatibleGroupElementStorageSlideLoadFilter : IBoardFilter
    {
    }
}

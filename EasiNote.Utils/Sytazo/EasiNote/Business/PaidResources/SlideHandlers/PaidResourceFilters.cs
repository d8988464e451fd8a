namespace Sytazo.EasiNote.Business.PaidResources.SlideHandlers
{
    /// <summary>
    /// 编辑白板加载页面时，标出未购买的付费资源
    /// </summary>
    public class PaidResourceSlideLoadFilter : IBoardFilter
    {
    }

    /// <summary>
    /// 编辑白板上，未购买的付费资源不能复制或导出
    /// </summary>
    public class PaidResourceBoardFilter : IBoardFilter
    {
    }

    /// <summary>
    /// 授课白板加载页面时，未购买的付费资源只显示预览
    /// </summary>
    public class PaidResourceDisplaySlideLoadFilter : IBoardFilter
    {
    }
}

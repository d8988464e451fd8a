namespace Sytazo.Paint.Framework.SelectionBoxs
{
    /// <summary>
    /// 框住页面上全部选中元素的操作框
    /// </summary>
    public interface ICombinedSelectionBox
    {
        /// <summary>
        /// 按 <paramref name="transformParams"/> 更新操作框；为 null 时按选中元素允许的变换
        /// </summary>
        void Update(TransformParams? transformParams = null);
    }
}

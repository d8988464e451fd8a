/*
 * Adds a clear-selection call that reports whether anything was selected.
 */
namespace Sytazo.Paint.Framework
{
    public partial class Slide
    {
        /// <summary>
        /// 有选中的元素时取消全部选中，返回是否取消了选中
        /// </summary>
        public bool TryUnselect()
        {
            // With nothing selected, there is no callback or box change to make.
            if (_selectedElements.Count == 0) return false;
            Unselect();
            return true;
        }
    }
}

namespace Sytazo.Paint.Framework
{
    public static class ElementExtensions
    {
        /// <summary>
        /// 元素是否正被页面变换（拖动）
        /// </summary>
        public static bool GetIsTransforming(this Element element) => Slide.GetSlide(element)?.IsTransforming(element) == true;

        /// <summary>
        /// 从 <paramref name="source"/> 内部选中 <paramref name="element"/>；页面按整个元素选择，
        /// 所以选中的内部部分 <paramref name="inner"/> 就是元素本身时，元素保持选中并刷新操作框
        /// </summary>
        public static void InnerSelect(this Element source, Element element, Element inner) =>
            Slide.GetSlide(source)?.Select(new[] { element });
    }
}

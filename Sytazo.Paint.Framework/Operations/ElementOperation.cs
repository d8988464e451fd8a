namespace Sytazo.Paint.Framework.Operations
{
    /// <summary>
    /// 页面上元素的撤销重做操作
    /// </summary>
    public abstract class ElementOperation : SlideOperationBase
    {
        protected ElementOperation(Slide slide) : base(slide.Id)
        {
            Slide = slide;
        }

        /// <summary>
        /// <paramref name="element"/> 所在页面上的操作；元素不在页面上时 <see cref="Slide"/> 为 null
        /// </summary>
        protected ElementOperation(Element element) : base(Slide.GetSlide(element)?.Id!)
        {
            Slide = Slide.GetSlide(element)!;
        }

        /// <summary>
        /// 操作所在的页面
        /// </summary>
        public Slide Slide { get; }
    }
}

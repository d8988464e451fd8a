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
        /// 操作所在的页面
        /// </summary>
        public Slide Slide { get; }
    }
}

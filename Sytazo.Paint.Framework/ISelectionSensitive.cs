namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 需要知道自己被选中或取消选中的元素，由 <see cref="Slide"/> 调用
    /// </summary>
    public interface ISelectionSensitive
    {
        void Selected();

        void Unselected();
    }
}

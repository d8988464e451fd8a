namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 画板的模式（书写、选择等）的基类，见 <see cref="Board.Mode"/>
    /// </summary>
    public partial class Mode
    {
    }
}

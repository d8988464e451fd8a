using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Features.Elements.Shapes
{
    /// <summary>
    /// 页面上的形状元素
    /// </summary>
    public class ShapeElement : Element
    {
    }
}

using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Features.Elements.Shapes
{
    /// <summary>
    /// 形状元素
    /// </summary>
    public class ShapeElement : Element
    {
        public ShapeElement(ShapeBase shapeBase)
        {
            ShapeBase = shapeBase;
        }

        /// <summary>
        /// 形状的种类
        /// </summary>
        public ShapeBase ShapeBase { get; }
    }

    /// <summary>
    /// 形状的种类
    /// </summary>
    public class ShapeBase
    {
        /// <summary>
        /// 形状中能否输入文字
        /// </summary>
        public bool IsContainText { get; init; }
    }

    /// <summary>
    /// 自由绘制几何图形的模式
    /// </summary>
    public interface IGeometryDrawFreelyMode
    {
        bool IsEnabled { get; }
    }
}

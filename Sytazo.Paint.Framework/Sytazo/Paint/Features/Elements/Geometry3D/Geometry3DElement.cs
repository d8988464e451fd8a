using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Features.Elements.Geometry3D
{
    /// <summary>
    /// 立体几何元素
    /// </summary>
    public class Geometry3DElement : Element
    {
    }
}

/*
 * Rotates a 3D vector by an angle in degrees about the given axis through a quaternion-built
 * matrix; MindlyNode3D uses it to place disc rim points.
 */
using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Sytazo.Mindly
{
    public static class ObseleteExtention
    {
        /// <summary>
        /// 旋转向量
        /// </summary>
        /// <param name="src"></param>
        /// <param name="origin"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static Vector3D GetRotatedVector3D(this Vector3D src ,Vector3D origin,double angle)
        {
            Matrix3D mt = new Matrix3D();
            mt.Rotate(new Quaternion(origin, angle));
            return Vector3D.Multiply(src, mt);
        }
    }
}

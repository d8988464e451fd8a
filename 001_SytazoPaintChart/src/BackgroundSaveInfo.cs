/*
 * Persistable record of a chart background. It holds a color and an opacity, which the storage
 * framework reads and writes through the contract and member attributes under the keys named
 * there.
 */
using Sytazo.Storage;
using Sytazo.Storage.Standard;

namespace Sytazo.Paint.Chart
{
    [SaveInfoContract("Background", Description = "背景存储信息")]
    public class BackgroundSaveInfo : SaveInfo
    {
        private Color _color;
        private double _opacity;

        /// <summary>
        /// 背景颜色
        /// </summary>
        [SaveInfoMemberAttribute("Color", Description = "颜色")]
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// 背景透明度
        /// </summary>
        [SaveInfoMemberAttribute("Opacity", Description = "透明度")]
        public double Opacity
        {
            get { return _opacity; }
            set { _opacity = value; }
        }
    }
}

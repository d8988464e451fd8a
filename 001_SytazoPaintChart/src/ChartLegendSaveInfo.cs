/*
 * Persistable snapshot of a chart legend: its position, width, visibility and text styling
 * entries. ChartLegend.SetSaveInfo applies it back onto the control.
 */
using Sytazo.Storage;
using Sytazo.Storage.Standard;
using System.Collections.Generic;

namespace Sytazo.Paint.Chart
{
    [SaveInfoContract("ChartLegend", Description = "图例数据")]
    public class ChartLegendSaveInfo : SaveInfo
    {
        /// <summary>
        /// SetSaveInfo applies this as the legend's left and top margin.
        /// </summary>
        private Point _location;
        /// <summary>
        /// SetSaveInfo reads only the first entry's Foreground and FontSize; a null list skips text
        /// styling entirely.
        /// </summary>
        private List<ChartTextSaveInfo> _contents;
        /// <summary>
        /// Becomes Visible or Collapsed when restored; the attribute declares true as its default.
        /// </summary>
        private bool _isVisible;
        private double _width;

        /// <summary>
        /// 图例相对于图表的位置
        /// </summary>
        [SaveInfoMemberAttribute("Location", Description = "图例相对于图表的位置")]
        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// 图例内容
        /// </summary>
        [SaveInfoMemberAttribute("Contents", Description = "图例内容")]
        public List<ChartTextSaveInfo> Contents
        {
            get { return _contents; }
            set { _contents = value; }
        }

        /// <summary>
        /// 是否可视
        /// </summary>
        [SaveInfoMemberAttribute("IsVisible", Description = "是否显示", DefaultValue = true)]
        public bool IsVisible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        /// <summary>
        /// 图例宽度
        /// </summary>
        [SaveInfoMemberAttribute("Width", Description = "图例宽度")]
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }
    }
}

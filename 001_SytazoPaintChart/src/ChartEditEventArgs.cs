/*
 * Carries a chart edit through WPF routed events. The constructor fixes the source ChartElement,
 * which is exposed read-only as Element. The data series and legend texts are attached afterwards
 * through settable lists, and both stay null until someone assigns them.
 */
using System.Collections.Generic;
using System.Windows;


namespace Sytazo.Paint.Chart
{
    public class ChartEditEventArgs : RoutedEventArgs
    {
        public ChartEditEventArgs(RoutedEvent routedEvent, ChartElement src)
            : base(routedEvent, src)
        {
            // Kept in a readonly field, so Element always returns the ChartElement passed to the
            // constructor.
            _element = src;
        }


        public List<ChartData> DataList
        {
            get { return _dataList; }
            set { _dataList = value; }
        }

        public List<string> Legends
        {
            get { return _legends; }
            set { _legends = value; }
        }

        public ChartElement Element
        {
            get { return _element; }
        }

        #region privates

        private List<ChartData> _dataList;
        private List<string> _legends;
        private readonly ChartElement _element;

        #endregion
    }
}

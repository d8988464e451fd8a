/*
 * Holds the layout settings used to place interaction windows inside a transformation area and
 * raises PropertyChanged for each setting so views can bind to them. It computes each window's
 * default slot from its order number and the normal size (the minimum width and height). It hands
 * out spare streams, least-used first. It builds the layout message that reports every in-use
 * window's position as a fraction of the area scaled to 65535, and its size as a multiple of the
 * normal size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Sytazo.Diagnostics.Annotations;
using Sytazo.IO;
using Calnelio.Live.Api;
using Rect = System.Windows.Rect;

namespace Calnelio.Live.UI
{
    public class TransformationService : INotifyPropertyChanged
    {
        private double _correctLeft;
        /// <summary>
        /// The default minimum and maximum are 192 by 108 (16:9), with a top offset of 32. Setting
        /// TransformationArea overwrites both maximums.
        /// </summary>
        private double _correctMaxHeight = 108;
        private double _correctMaxWidth = 192;
        private double _correctMinHeight = 108;
        private double _correctMinWidth = 192;
        private double _correctTop = 32;
        private bool _isTransformationControlEnabled = true;
        private bool _isTransformationEnabled;
        private Rect _transformationArea;
        /// <summary>
        /// Gap added between neighbouring slots in GetOriginalWindowPosition.
        /// </summary>
        public double WindowInterval { get; set; } = 1;
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 采集缓存 (不需要使用的时候请科与清空）
        /// </summary>
        public Dictionary<IInteractionWindow, LiveStreamInfo> RemovableStreamsInUse { get; } = new Dictionary<IInteractionWindow, LiveStreamInfo>();

        public TransformationService(string classId)
        {
            this.ClassId = classId;
        }

        public string ClassId { get; }

        public bool IsTransformationControlEnabled
        {
            get => this._isTransformationControlEnabled;
            set
            {
                this._isTransformationControlEnabled = value;
                this.OnPropertyChanged(nameof(IsTransformationControlEnabled));
            }
        }

        public bool IsTransformationEnabled
        {
            get => this._isTransformationEnabled;
            set
            {
                this._isTransformationEnabled = value;
                this.OnPropertyChanged(nameof(IsTransformationEnabled));
            }
        }

        public double CorrectTop
        {
            get => this._correctTop;
            set
            {
                this._correctTop = value;
                this.OnPropertyChanged(nameof(this.CorrectTop));
            }
        }

        public double CorrectLeft
        {
            get => this._correctLeft;
            set
            {
                this._correctLeft = value;
                this.OnPropertyChanged(nameof(this.CorrectLeft));
            }
        }

        public double CorrectMinHeight
        {
            get => this._correctMinHeight;
            set
            {
                this._correctMinHeight = value;
                this.OnPropertyChanged(nameof(this.CorrectMinHeight));
            }
        }

        public double CorrectMinWidth
        {
            get => this._correctMinWidth;
            set
            {
                this._correctMinWidth = value;
                this.OnPropertyChanged(nameof(this.CorrectMinWidth));
            }
        }

        public double CorrectMaxHeight
        {
            get => this._correctMaxHeight;
            set
            {
                this._correctMaxHeight = value;
                this.OnPropertyChanged(nameof(this.CorrectMaxHeight));
            }
        }

        public double CorrectMaxWidth
        {
            get => this._correctMaxWidth;
            set
            {
                this._correctMaxWidth = value;
                this.OnPropertyChanged(nameof(this.CorrectMaxWidth));
            }
        }

        public Rect TransformationArea
        {
            get => this._transformationArea;
            set
            {
                this._transformationArea = value;
                // The area's size becomes the maximum window size, so a window can grow at most to
                // fill the area.
                this.CorrectMaxWidth = value.Width;
                this.CorrectMaxHeight = value.Height;
                this.OnPropertyChanged(nameof(this.TransformationArea));
            }
        }

        /// <summary>
        /// Built from the minimum values, so the normal size and slot width follow CorrectMinWidth
        /// and CorrectMinHeight, not the maximums.
        /// </summary>
        public Size NormalSize => new Size(CorrectMinWidth, CorrectMinHeight);

        /// <summary>
        /// 拼接信息 （不需要使用的时候请科与清空）
        /// </summary>
        public IList<StitchInfo> StitchInfos { get; set; }

        /// <summary>
        /// 备用采集信息 （不需要使用的时候请科与清空）
        /// </summary>
        public IList<LiveStreamInfo> RemovableStreamList { get; set; }

        public int MaxTransformationWindowCount { get; set; }

        /// <summary>
        /// 获取窗口的原始位置
        /// </summary>
        /// <param name="window"></param>
        /// <param name="orderNumber"></param>
        /// <returns></returns>
        public Rect GetOriginalWindowPosition(Window window, int orderNumber)
        {
            Point point = default;
            try
            {
                // 这个矩阵与电脑缩放比例无关
                point = window.TranslatePoint(new Point(0.0, 0.0), window.Owner);
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            // The slot is the window's own position, less its offset to the owner, plus the
            // correction offsets, shifted right by one slot width and interval per order number.
            // For example, with Top 100, Left 50, point (10,20), CorrectTop 32, CorrectLeft 0, a
            // normal size of 192x108, an interval of 1 and order 2: Y = 100-20+32 = 112 and X =
            // 50-10+0+193*2 = 426. If TranslatePoint throws, point stays (0,0).
            return new Rect
            {
                Y = Math.Round(window.Top - point.Y + this.CorrectTop, 2),
                X = Math.Round(window.Left - point.X + this.CorrectLeft + (this.NormalSize.Width + this.WindowInterval) * orderNumber, 2),
                Height = Math.Round(this.NormalSize.Height, 2),
                Width = Math.Round(this.NormalSize.Width, 2)
            };
        }

        /// <summary>
        /// 尝试获取采集信息，并缓存使用情况
        /// </summary>
        /// <param name="unoccupiedStream"></param>
        /// <returns></returns>
        public bool TryGetUnoccupiedStreamInfo(out LiveStreamInfo unoccupiedStream)
        {
            // Except leaves out streams already in use and also removes duplicate entries. A null
            // RemovableStreamList makes the method return false with a null stream.
            var sortedStreams = RemovableStreamList?.Except(RemovableStreamsInUse.Values).ToList(); //去重
            // Sorted by ascending UsedTimes. For example, with A=2, B=0 and C=1 and C in use, B is
            // picked and its count becomes 1. List.Sort is not stable, so the order among equal
            // counts is not fixed.
            sortedStreams?.Sort(Comparison);
            unoccupiedStream = sortedStreams?.FirstOrDefault();
            // 给使用的流使用的次数加1
            if (unoccupiedStream != null)
            {
                // Only the use count changes here. The stream is not added to
                // RemovableStreamsInUse, so until it is, the next call can return it again.
                unoccupiedStream.UsedTimes++;
            }
            return unoccupiedStream != null;
        }
        
        private int Comparison(LiveStreamInfo x, LiveStreamInfo y)
        {
            return x.UsedTimes.CompareTo(y.UsedTimes);
        }

        /// <summary>
        /// 获取摄像头布局数据
        /// </summary>
        /// <returns></returns>
        public LiveLayoutChangedInfo GetCameraLayoutData(ILiveWindow owner)
        {
            List<TransformInfo> transformItems = new List<TransformInfo>();
            foreach (var item in RemovableStreamsInUse)
            {
                var interactiveWindow = item.Key;

                Point startPoint = interactiveWindow.PointToScreen(new Point(0, 0));
                // The window's top-left corner is converted from screen to owner coordinates, then
                // shifted so the area's top-left corner becomes the origin.
                var point = owner.Self.PointFromScreen(startPoint);
                point.Offset(-TransformationArea.Left, -TransformationArea.Top); //平移

                // Counts as maximized only when the actual size matches the area size exactly, so
                // even a small rounding difference gives false.
                var isMaximization = Math.Abs(interactiveWindow.ActualWidth - TransformationArea.Width) < Double.Epsilon &&
                                     Math.Abs(interactiveWindow.ActualHeight - TransformationArea.Height) < Double.Epsilon;
                
                var transformItem  = new TransformInfo
                {
                    Location = new Location
                    {
                        X = point.X * 65535 / TransformationArea.Width,
                        Y = point.Y * 65535 / TransformationArea.Height
                    },
                    PullStreamKey = item.Value?.PullStreamKey,
                    ScaleSize = new ScaleSize
                    {
                        ScaleX = interactiveWindow.ActualWidth / NormalSize.Width,
                        ScaleY = interactiveWindow.ActualHeight / NormalSize.Height
                    },
                    Type = interactiveWindow.UserType.ToString().ToLower(),
                    Uid = interactiveWindow.InteractiveUid,
                    IsMaximization = isMaximization
                };
                transformItems.Add(transformItem);
            }
            // StitchInfos is passed through unchanged and can be null. TransformInfos has one
            // entry per in-use window, and is empty when none are in use.
            return new LiveLayoutChangedInfo
            {
                StitchInfos = StitchInfos,
                TransformInfos = transformItems
            };
        }
    }
}

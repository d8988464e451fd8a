/*
 * Provides a Canvas layer over the function mesh that holds three kinds of overlay: cross-point
 * markers (CrossCake) grouped per RichFunc, one draggable Anchor with a coordinate label, and
 * dashed helper geometries. Markers live in _crossCakesDict keyed by function. The ones the user
 * has clicked active are mirrored in _showCrossCakes, and their positions are pushed to the
 * TextLayer through RefreshPositionElement whenever that set or the positions change. When the
 * mesh's basic size changes, stored positions are scaled about the board centre, intersections are
 * searched again, and only the focused function's markers that lie inside the board are shown. A
 * function must be registered through AttachCrossCakes before AttachCrossCake can add a new point
 * to it, because AttachCrossCake indexes the dictionary directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.Linq;
using Sytazo.Windows.Input;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace Sytazo.Windows.FuncDraw
{
    /// <summary>
    ///     辅助绘图层
    /// </summary>
    public class AttachCanvas : Canvas
    {
        /// <summary>
        /// Set by AttachAnchor; OnRender draws the anchor's coordinate label only while this is
        /// non-null.
        /// </summary>
        private Anchor _anchor;

        /// <summary>
        ///     画布上的所有图形
        /// </summary>
        private readonly List<Geometry> _geometrys = new();

        /// <summary>
        /// Source of board size, basic size and graduation values for every pixel-to-value
        /// conversion in this class.
        /// </summary>
        private readonly FuncMesh _funcMesh;

        /// <summary>
        ///     交点提示层
        /// </summary>
        private readonly TextLayer _textLayer;

        /// <summary>
        ///     存储函数与交点标记的映射关系
        /// </summary>
        private readonly Dictionary<RichFunc, List<CrossCake>> _crossCakesDict = new();

        /// <summary>
        ///     展示的标记
        /// </summary>
        private readonly List<CrossCake> _showCrossCakes;

        /// <summary>
        /// Function whose markers are currently shown. It is set only by SwitchCorssCakeShow and
        /// only when that function has a dictionary entry; closing or removal clears it.
        /// </summary>
        private RichFunc _focusFunc;

        /// <summary>
        /// Subscribes to basic-size changes. On Loaded it seeds LastGraduationTagValue with the
        /// current step width, so the first rescale does not treat the step as changed.
        /// </summary>
        public AttachCanvas(FuncMesh funcMesh, TextLayer textLayer)
        {
            _funcMesh = funcMesh;
            _textLayer = textLayer;
            _showCrossCakes = new List<CrossCake>();

            _funcMesh.OnBasicSizeChanged += OnBasicSizeChanged;
            Loaded += (_, _) =>
            {
                _funcMesh.LastGraduationTagValue = _funcMesh.GraduationTagValueStep.Width;
            };
        }

        /// <summary>
        ///     基础尺寸变化更新
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnBasicSizeChanged(object o, ValueChangeEventArgs<Size> e)
        {
            // The ratio from FuncHelper.GetPixValue is multiplied by half the board width to get
            // the value range searched on each side of the centre.
            var pointToValueRatio = FuncHelper.GetPixValue(_funcMesh);

            // Rescaling runs before the new search, so that CrossPoints are already in the new
            // scale when AttachCrossCake's duplicate check compares fresh points against them.
            UpdateExistCrossCakes(e);
            _crossCakesDict.Keys.ForEach(x => { x.RedrawWithAttachCanvas(); });

            // ElementAt on the key collection walks from the start on each pass, so the loop is
            // quadratic in the number of functions.
            for (var index = 0; index < _crossCakesDict.Keys.Count; index++)
            {
                var func1 = _crossCakesDict.Keys.ElementAt(index);

                // X-axis crossings are attached for every registered function. IsShowCrossPoint
                // only gates the function-to-function search below.
                func1.GetCrossPointsOnAxisX().ForEach(x => { AttachCrossCake(func1, x); });
                if (!func1.IsShowCrossPoint)
                {
                    continue;
                }

                var leftFuncRange = -_funcMesh.BoardSize.Width / 2 * pointToValueRatio;
                var rightFuncRange = _funcMesh.BoardSize.Width / 2 * pointToValueRatio;

                // Pairs are searched in both directions when both functions show cross points. On
                // the second direction, points already recorded in CrossPoints are skipped by
                // AttachCrossCake.
                foreach (var func2 in _crossCakesDict.Keys.Except(new[] { func1 }))
                {
                    FuncHelper.GetCrossPointsOfFuncs(
                        func1,
                        func2,
                        _funcMesh,
                        leftFuncRange,
                        rightFuncRange
                    ).ForEach(x =>
                    {
                        AttachCrossCake(func1, x);
                        AttachCrossCake(func2, x);
                    });
                }

                // Stores on the function the value range that was just searched.
                func1.LeftFoundRange = leftFuncRange;
                func1.RightFoundRange = rightFuncRange;
            }

            // Only the focused function's markers are filtered. A marker is visible only when it
            // lies strictly inside the board, so one exactly on an edge is hidden. Active markers
            // that become visible join _showCrossCakes, and hidden ones leave it, so their labels
            // disappear.
            if (_focusFunc != null)
            {
                _crossCakesDict[_focusFunc].ForEach(x =>
                {
                    if (x.Position.X > 0 && x.Position.X < _funcMesh.BoardSize.Width &&
                        x.Position.Y > 0 && x.Position.Y < _funcMesh.BoardSize.Height)
                    {
                        x.Visibility = Visibility.Visible;
                        if (x.IsActive && !_showCrossCakes.Contains(x))
                        {
                            _showCrossCakes.Add(x);
                        }

                        return;
                    }

                    x.Visibility = Visibility.Collapsed;
                    if (_showCrossCakes.Contains(x))
                    {
                        _showCrossCakes.Remove(x);
                    }
                });
            }

            // Pushes the label positions after the visibility filter has updated _showCrossCakes.
            RefreshPositionElement();
        }

        /// <summary>
        ///     切换交点的显示状态
        /// </summary>
        /// <param name="richFunc"></param>
        internal void SwitchCorssCakeShow(RichFunc richFunc)
        {
            // Closing everything first means only one function's markers are visible at a time. It
            // also resets IsShowCrossPoint on every registered function.
            CloseAllCrossCake();

            richFunc.Redraw();
            // A point not yet in CrossPoints reaches AttachCrossCake's dictionary lookup, so
            // richFunc needs an entry here.
            richFunc.GetCrossPointsOnAxisX().ForEach(point => { AttachCrossCake(richFunc, point); });

            var pointToValueRatio = FuncHelper.GetPixValue(_funcMesh);

            var leftFuncRange = -_funcMesh.BoardSize.Width / 2 * pointToValueRatio;
            var rightFuncRange = _funcMesh.BoardSize.Width / 2 * pointToValueRatio;

            // Intersections are searched against every other registered function, whatever its
            // IsShowCrossPoint, and each marker is added to both functions.
            foreach (var func in _crossCakesDict.Keys.Except(new[] { richFunc }))
            {
                FuncHelper.GetCrossPointsOfFuncs(
                    richFunc,
                    func,
                    _funcMesh,
                    leftFuncRange,
                    rightFuncRange
                ).ForEach(x =>
                {
                    AttachCrossCake(richFunc, x);
                    AttachCrossCake(func, x);
                });
            }

            if (_crossCakesDict.ContainsKey(richFunc))
            {
                // Uses the same strict inside-the-board test as OnBasicSizeChanged.
                // _showCrossCakes is left alone because CloseAllCrossCake has just emptied it.
                _crossCakesDict[richFunc].ForEach(x =>
                {
                    if (!(x.Position.X > 0))
                    {
                        return;
                    }

                    if (!(x.Position.X < _funcMesh.BoardSize.Width))
                    {
                        return;
                    }

                    if (!(x.Position.Y > 0))
                    {
                        return;
                    }

                    if (!(x.Position.Y < _funcMesh.BoardSize.Height))
                    {
                        return;
                    }

                    x.Visibility = Visibility.Visible;
                });
                _focusFunc = richFunc;
            }
        }

        /// <summary>
        ///     当坐标系发生变化时，同步更新已经存在的交点标记
        /// </summary>
        /// <param name="e"></param>
        private void UpdateExistCrossCakes(ValueChangeEventArgs<Size> e)
        {
            // Both axes use the height ratio. For example, a height going from 50 to 100 gives a
            // ratio of 2.
            var ratio = e.NewValue.Height / e.OldValue.Height;
            // If the graduation step changed since the last rescale, the ratio is divided by the
            // step's growth. For example, height 50→100 with step 1→2 gives 2 / (2/1) = 1, so
            // positions stay put.
            if (Math.Abs(_funcMesh.LastGraduationTagValue - _funcMesh.GraduationTagValueStep.Width) > FuncContext.Epsilon)
            {
                ratio /= _funcMesh.GraduationTagValueStep.Width / _funcMesh.LastGraduationTagValue;
            }

            Action<CrossCake> updateCake = cake =>
            {
                var position = cake.Position;
                // Scales about the board centre. With a width of 800, x = 500 and a ratio of 2,
                // the result is (500−400)·2+400 = 600.
                var x1 = (position.X - _funcMesh.BoardSize.Width / 2) * ratio + _funcMesh.BoardSize.Width / 2;
                var y1 = (position.Y - _funcMesh.BoardSize.Height / 2) * ratio + _funcMesh.BoardSize.Height / 2;
                cake.Position = new Point(x1, y1);
            };
            Action<RichFunc> updatePoint = func =>
            {
                var ps = new List<Point>();
                foreach (var point in func.CrossPoints)
                {
                    var x1 = (point.X - _funcMesh.BoardSize.Width / 2) * ratio + _funcMesh.BoardSize.Width / 2;
                    var y1 = (point.Y - _funcMesh.BoardSize.Height / 2) * ratio + _funcMesh.BoardSize.Height / 2;
                    ps.Add(new Point(x1, y1));
                }

                func.CrossPoints = ps;
            };
            // Markers and each function's CrossPoints get the same transform, so later duplicate
            // checks still match marker positions.
            _crossCakesDict.ForEach(x => { x.Value.ForEach(y => { updateCake.Invoke(y); }); });
            _crossCakesDict.ForEach(x => { updatePoint.Invoke(x.Key); });
            RefreshPositionElement();


            // Remembers the step width so the next size change can detect a graduation change.
            _funcMesh.LastGraduationTagValue = _funcMesh.GraduationTagValueStep.Width;
        }

        /// <summary>
        ///     给过定点添加一个交点标记
        /// </summary>
        /// <param name="richFunc"></param>
        /// <param name="position"></param>
        private void AttachCrossCake(RichFunc richFunc, Point position)
        {
            // 如果已添加该交点，就不添加
            if (FuncHelper.Contains(richFunc.CrossPoints, position))
            {
                return;
            }

            // 添加默认关闭的交点标记
            richFunc.CrossPoints.Add(position);
            // A new CrossCake starts collapsed and inactive, so it stays hidden until a show pass
            // makes it visible.
            var newCake = new CrossCake
            {
                Position = position
            };
            // Throws KeyNotFoundException if richFunc was never registered through
            // AttachCrossCakes.
            _crossCakesDict[richFunc].Add(newCake);

            // Adds the marker to Children and wires its click toggle.
            CrossCakesEvents(new List<CrossCake> { newCake });
        }

        /// <summary>
        ///     与FuncCanvas的同名函数的功能不相同！！！
        ///     主动为当前画布添加一些交点标记
        /// </summary>
        /// <param name="richFunc"></param>
        internal void AttachCrossCakes(RichFunc richFunc, List<CrossCake> crossCakes)
        {
            // When the key is absent, the caller's list object itself becomes the stored list, so
            // later additions through AttachCrossCake also change that list.
            CrossCakesEvents(crossCakes);
            if (_crossCakesDict.ContainsKey(richFunc))
            {
                _crossCakesDict[richFunc].AddRange(crossCakes);
            }
            else
            {
                _crossCakesDict.Add(richFunc, crossCakes);
            }
        }

        /// <summary>
        /// 交点标记事件
        /// </summary>
        /// <param name="crossCakes"></param>
        private void CrossCakesEvents(List<CrossCake> crossCakes)
        {
            // Click toggles the marker and keeps _showCrossCakes in step with IsActive, so the
            // label set always equals the active markers.
            Action<CrossCake, DeviceEventArgs> mouseDownHandler = (x, e) =>
            {
                if (x.IsActive)
                {
                    x.SwitchState(false);
                    _showCrossCakes.Remove(x);
                }
                else
                {
                    x.SwitchState(true);
                    _showCrossCakes.Add(x);
                }

                RefreshPositionElement();
            };
            crossCakes.ForEach(x =>
            {
                // WPF rejects adding an element that already has a parent, so each marker must be
                // passed here only once.
                Children.Add(x);
                new PointerInput3<CrossCake>(x)
                {
                    HandleOrignalArgs = true,
                }.AddPreviewPointerDownHandler((sender, args) => { mouseDownHandler.Invoke(x, args); });
            });
        }

        /// <summary>
        ///     关闭所有的交点标记，只清理显示
        /// </summary>
        internal void CloseAllCrossCake()
        {
            // Hides markers without deleting them; they stay in the dictionary and in Children for
            // later reuse.
            _crossCakesDict.ForEach(y => { y.Value.ForEach(z => { z.Visibility = Visibility.Collapsed; }); });
            _crossCakesDict.ForEach(y => { y.Key.IsShowCrossPoint = false; });
            if (_showCrossCakes.Any())
            {
                // Active markers are switched back to inactive so their brush resets before the
                // list is emptied.
                _showCrossCakes.ForEach(x => { x.SwitchState(false); });
                _showCrossCakes.Clear();
            }

            RefreshPositionElement();
            _focusFunc = null;
        }

        /// <summary>
        ///     刷新交点提示元素
        /// </summary>
        private void RefreshPositionElement()
        {
            if (!_showCrossCakes.Any())
            {
                _textLayer.RefreshPosition(new List<Point>());
                return;
            }

            // Select is deferred and TextLayer stores the query, so the labels enumerate
            // _showCrossCakes again at render time rather than using a snapshot.
            _textLayer.RefreshPosition(_showCrossCakes.Select(x => x.Position));
        }

        /// <summary>
        ///     删除函数对应的交点图层
        /// </summary>
        /// <param name="richFuncs"></param>
        internal void RemoveCrossCakes(List<RichFunc> richFuncs)
        {
            // Every function in richFuncs must have an entry, since each step indexes the
            // dictionary. Keys are removed last for that reason.
            if (richFuncs.Contains(_focusFunc))
            {
                _focusFunc = null;
            }

            richFuncs.ForEach(x => _crossCakesDict[x].ForEach(y => { y.Visibility = Visibility.Collapsed; }));
            richFuncs.ForEach(x => _crossCakesDict[x].ForEach(y => { Children.Remove(y); }));
            richFuncs.ForEach(x =>
            {
                _crossCakesDict[x].ForEach(y =>
                {
                    if (_showCrossCakes.Contains(y))
                    {
                        _showCrossCakes.Remove(y);
                        RefreshPositionElement();
                    }
                });
            });
            richFuncs.ForEach(x =>
            {
                _crossCakesDict.Remove(x);
            });
        }

        /// <summary>
        ///     依据拥有者与交点信息删除对应的交点标记
        /// </summary>
        /// <param name="richFunc"></param>
        /// <param name="crossCakePoint"></param>
        internal void RemoveFuncCrossCakeFromPoint(RichFunc richFunc, Point crossCakePoint)
        {
            // First throws InvalidOperationException if no marker of this function matches
            // crossCakePoint under FuncHelper.Equals.
            var cake = _crossCakesDict[richFunc].First(x => FuncHelper.Equals(x.Position, crossCakePoint));
            cake.Visibility = Visibility.Collapsed;
            Children.Remove(cake);
            if (_showCrossCakes.Contains(cake))
            {
                _showCrossCakes.Remove(cake);
                RefreshPositionElement();
            }

            // The point stays in richFunc.CrossPoints, so a later AttachCrossCake for the same
            // point is skipped.
            _crossCakesDict[richFunc].Remove(cake);

            // Focus is dropped only when the function has no markers left.
            if (richFunc.Equals(_focusFunc) && !_crossCakesDict[richFunc].Any())
            {
                _focusFunc = null;
            }
        }

        /// <summary>
        ///     移除所有交点标记，同时清除所有显示
        /// </summary>
        internal void RemoveAllCrossCakes()
        {
            _focusFunc = null;
            _showCrossCakes.Clear();
            RefreshPositionElement();

            // ToList takes a snapshot because removing items while enumerating Children would
            // modify the collection during iteration. Functions' CrossPoints are not touched.
            var removeCakes = Children.OfType<CrossCake>().ToList();
            removeCakes.ForEach(x => x.Visibility = Visibility.Collapsed);
            removeCakes.ForEach(x => Children.Remove(x));

            _crossCakesDict.Clear();
        }

        /// <summary>
        ///     清空函数相关的所有标记点
        /// </summary>
        /// <param name="richFuncs"></param>
        internal void ClearFuncCrossCakes(List<RichFunc> richFuncs)
        {
            // 清空显示相关
            richFuncs.ForEach(x => _crossCakesDict[x].ForEach(y => { y.Visibility = Visibility.Collapsed; }));
            richFuncs.ForEach(x =>
            {
                _crossCakesDict[x].ForEach(y =>
                {
                    if (_showCrossCakes.Contains(y))
                    {
                        _showCrossCakes.Remove(y);
                        RefreshPositionElement();
                    }
                });
            });

            // 只清除列表
            richFuncs.ForEach(x => _crossCakesDict[x].Clear());
        }

        /// <summary>
        ///     将锚点加载到辅助线画布
        /// </summary>
        /// <param name="anchor"></param>
        internal void AttachAnchor(Anchor anchor)
        {
            Children.Add(anchor);
            // Only one anchor is tracked. A later call replaces the reference used for the label.
            _anchor = anchor;
            // Each position change invalidates the layer, so the coordinate label follows a
            // dragged anchor.
            _anchor.OnPositionChanged += AnchorOnOnPositionChanged;
        }

        private void AnchorOnOnPositionChanged(Point arg1, Point arg2)
        {
            // 强制绘图层重新绘图
            InvalidateVisual();
        }

        /// <summary>
        ///     传入几何图形，用于绘制
        /// </summary>
        /// <param name="g"></param>
        internal void AttachShapes(Geometry g)
        {
            // At most one helper geometry is kept; each call replaces the previous one.
            _geometrys.Clear();
            _geometrys.Add(g);
            InvalidateVisual();
        }

        /// <summary>
        ///     清空图形
        /// </summary>
        internal void ClearShapes()
        {
            _geometrys.Clear();
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (_geometrys.Any())
            {
                _geometrys.ForEach(x =>
                {
                    // Strokes each geometry with a 2-pixel dashed pen (4 on, 4 off, offset 3) and
                    // a transparent fill.
                    dc.DrawGeometry(Brushes.Transparent,
                        new Pen(FuncContext.HelpingLineBrush, 2.0)
                        { DashStyle = new DashStyle(new List<double> { 4, 4 }, 3) },
                        x);
                });
            }

            if (_anchor != null)
            {
                // 锚点坐标保留两位小数
                var anchorX = Math.Round(
                    (_anchor.Position.X - _funcMesh.BoardSize.Width / 2) / _funcMesh.BasicSize.Width *
                    _funcMesh.GraduationTagScale, 2);
                var anchorY = Math.Round(
                    (_funcMesh.BoardSize.Height / 2 - _anchor.Position.Y) / _funcMesh.BasicSize.Height *
                    _funcMesh.GraduationTagScale, 2);
                // The label is drawn 5 pixels to the right of the anchor centre.
                dc.DrawText(new FormattedText($"({anchorX},{anchorY})",
                    CultureInfo.CurrentCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new Typeface(new FontFamily("微软雅黑"), FontStyles.Normal, FontWeights.Normal,
                        FontStretches.Normal),
                    20,
                    FuncContext.FuncNormalBrush), new Point(_anchor.Position.X + 5, _anchor.Position.Y));
            }
        }
    }
}

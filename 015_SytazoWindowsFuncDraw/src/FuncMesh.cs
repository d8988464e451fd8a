/*
 * Draws a function-plot background on a board whose origin sits at its centre: grid lines, axes,
 * tick marks and numeric labels, with ShowTypes switching each layer on or off. BasicSize sets the
 * pixels per cell and GraduationTagStep the cells between labelled lines, while GraduationTagScale
 * and GraduationTagValueStep scale the label values. Setters invalidate the visual, and several
 * raise change events that other objects use to stay aligned. Four child visuals hold the axis
 * arrows and the x and y letters, and they move whenever VisualBounds changes. Settings are
 * captured and restored through the save-info pair.
 */
using Sytazo.Storage;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;
using System.Windows;
using Sytazo.Windows.Media;

namespace Sytazo.Windows.FuncDraw
{
    public partial class FuncMesh : UIElement, ISavable<FuncMeshSaveInfo>
    {
        /// <summary>
        /// 2000 × 2000 的坐标背景，原点在中心；每格 20 像素，每 5 格一个刻度标记，标记值步长 5（即每格 1 个单位）
        /// </summary>
        public FuncMesh()
        {
            // BoardSize comes first because the draw loops and the arrow placement all measure
            // from its centre.
            BoardSize = new Size(2000, 2000);
            MeshBrush = BrushCreator.GetOrCreate("#FFE6E6E6");
            GraduationTagLineBrush = BrushCreator.GetOrCreate("#FFBDBDBD");
            CoordinateAxesBrush = BrushCreator.GetOrCreate("#FF36415A");
            // The arrows and letters are drawn with the axes brush, so it is set before them.
            _visuals = new List<DrawingVisual> { GenerateVerticalArrow(), GenerateHorizontalArrow(), GenerateY(), GenerateX() };
            // Registering each visual as a child is what lets WPF render them.
            _visuals.ForEach(AddVisualChild);
            OnVisualBoundsChanged += OnMeshVisualBoundsChanged;
            // The backing size starts empty, so this assignment passes the equality check and
            // fills the cached _width and _height used by the draw loops.
            BasicSize = new Size(20, 20);
            XGraduationStep = 1;
            YGraduationStep = 1;
            GraduationTagStep = new Size(5, 5);
            GraduationTagValueStep = new Size(5, 5);
            LastGraduationTagValue = GraduationTagValueStep.Width;
            GraduationTagScale = 1;
            ShowTypes = ShowTypes.GraduationTag | ShowTypes.CoordinateAxes | ShowTypes.Mesh;
        }

        public FuncMesh(int xGraduation, int yGraduation, Size basicSize) : this()
        {
            // These run after the default constructor and overwrite its values; a basicSize of 20
            // × 20 raises no BasicSize change.
            XGraduationStep = xGraduation;
            YGraduationStep = yGraduation;
            BasicSize = basicSize;
        }


        readonly List<DrawingVisual> _visuals;
        /// <summary>
        /// Cached copies of BasicSize's height and width, used as the line spacing when rendering.
        /// </summary>
        double _height;
        double _width;
        Pen _meshPen;
        Pen _graduationTagLinePen;
        Pen _coordinateAxesPen;
        /// <summary>
        /// Cells no wider than this count as narrow, and DrawGraduation filters its ticks for them.
        /// </summary>
        private const double GraduationTagWidth = 15;
        private const double GraduationTagHeight = 10;
        /// <summary>
        /// Length of a tick mark and the gap between an axis and its labels, in pixels.
        /// </summary>
        private const double GraduationTagLineHeight = 5;
        /// <summary>
        /// DrawGraduation tests against this field, not against the GraduationTagScale property,
        /// whose value is kept in _graduationTagScale2.
        /// </summary>
        double _graduationTagScale = 1;
        Size _graduationTagValueStep;
        Size _graduationTagStep;
        int _yGraduationStep;
        int _xGraduationStep;
        Size _basicSize;
        Rect _visualBounds;
        Brush _meshBrush;
        Brush _graduationTagLineBrush;
        Brush _coordinateAxesBrush;
        ShowTypes _showTypes;
        int _graduationTagScale2;
        private const double ArrowMargin = 5;
        /// <summary>
        /// Public field with no change notification; set from GraduationTagValueStep's width at
        /// construction and on restore.
        /// </summary>
        public double LastGraduationTagValue;
        Size _boardSize;
        /// <summary>
        /// 坐标背景尺寸 
        /// </summary>
        public Size BoardSize
        {
            // Plain storage: a new board size shows only at the next render.
            get => _boardSize;
            set => _boardSize = value;
        }

        public ShowTypes ShowTypes
        {
            get => _showTypes;
            set
            {
                // Every change redraws, since OnRender checks each flag on every pass.
                _showTypes = value;
                InvalidateVisual();
            }
        }
        public Brush MeshBrush
        {
            get => _meshBrush;
            set
            {
                _meshBrush = value;
                // Goes through the MeshPen setter, so the new 1 px pen is frozen and the visual
                // invalidated.
                MeshPen = new Pen(_meshBrush, 1);
            }
        }

        public Pen MeshPen
        {
            get => _meshPen;
            set
            {
                _meshPen = value;
                // A frozen pen can no longer be modified, so restyling means assigning a new pen;
                // a pen that cannot freeze is used as it is.
                if (_meshPen.CanFreeze) _meshPen.Freeze();
                InvalidateVisual();
            }
        }

        public Brush GraduationTagLineBrush
        {
            get => _graduationTagLineBrush;
            set
            {
                _graduationTagLineBrush = value;
                GraduationTagLinePen = new Pen(_graduationTagLineBrush, 1);

            }
        }

        public Pen GraduationTagLinePen
        {
            get => _graduationTagLinePen;
            set
            {
                _graduationTagLinePen = value;
                if (_graduationTagLinePen.CanFreeze) _graduationTagLinePen.Freeze();
                InvalidateVisual();
            }
        }

        public Brush CoordinateAxesBrush
        {
            get => _coordinateAxesBrush;
            set
            {
                _coordinateAxesBrush = value;
                // The axes and the tick marks share this 2 px pen.
                CoordinateAxesPen = new Pen(_coordinateAxesBrush, 2);

            }
        }
        public Pen CoordinateAxesPen
        {
            get => _coordinateAxesPen;
            set
            {
                _coordinateAxesPen = value;
                if (_coordinateAxesPen.CanFreeze) _coordinateAxesPen.Freeze();
                InvalidateVisual();
            }
        }
        public int YGraduationStep
        {
            get => _yGraduationStep;
            set
            {
                _yGraduationStep = value;
                InvalidateVisual();
            }
        }
        /// <summary>
        /// X-axis ticks are drawn every XGraduationStep cells, y-axis ticks every YGraduationStep
        /// cells.
        /// </summary>
        public int XGraduationStep
        {
            get => _xGraduationStep;
            set
            {
                _xGraduationStep = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        ///单位刻度跨度
        ///比如X轴上的单位刻度（从0到1）是 50 像素，那么 DataStep.X的值就是 50
        ///比如Y轴上的单位刻度（从0到1）是 50 像素，那么 DataStep.Y的值就是 -50
        /// </summary>
        public Size GraduationTagStep
        {
            // The render code uses this as the number of cells between labelled lines: with 20 px
            // cells and 5 × 5, labels and emphasised lines fall every 100 px.
            get => _graduationTagStep;
            set
            {
                // Non-positive sizes are dropped silently and the old value stays; the renderer
                // divides by both dimensions and spaces labels by them.
                if (value.Width <= 0 || value.Height <= 0)
                    return;
                if (value.Equals(_graduationTagStep))
                    return;
                var oldValue = _graduationTagStep;
                _graduationTagStep = value;
                InvalidateVisual();
                ValueChangeEventArgs<Size> args = new ValueChangeEventArgs<Size>(oldValue, _graduationTagStep);
                OnGraduationTagStepChanged?.Invoke(this, args);

            }
        }


        public int GraduationTagScale
        {
            get => _graduationTagScale2;
            set
            {
                // There is no range or equality check, so assigning the current value still
                // redraws and raises the event with equal old and new values, a ratio of 1 for
                // listeners.
                var oldValue = _graduationTagScale2;
                _graduationTagScale2 = value;
                InvalidateVisual();
                // The old and new int values are widened to double for listeners.
                ValueChangeEventArgs<double> args = new ValueChangeEventArgs<double>(oldValue, _graduationTagScale2);
                OnGraduationTagScaleChanged?.Invoke(this, args);
            }
        }

        /// <summary>
        /// 刻度转换
        /// </summary>
        public Size GraduationTagValueStep
        {
            get => _graduationTagValueStep;
            set
            {
                // Unlike GraduationTagStep there is no positivity check; only an unchanged value
                // is ignored.
                if (value.Equals(_graduationTagValueStep))
                    return;
                var oldValue = _graduationTagValueStep;
                _graduationTagValueStep = value;
                InvalidateVisual();
                ValueChangeEventArgs<Size> args = new ValueChangeEventArgs<Size>(oldValue, _graduationTagValueStep);
                OnGraduationTagValueStepChanged?.Invoke(this, args);
            }
        }

        /// <summary>
        /// 坐标基本物理单位
        /// </summary>
        public Size BasicSize
        {
            get => _basicSize;
            set
            {
                if (value.Equals(_basicSize))
                    return;
                var oldValue = _basicSize;
                _basicSize = value;
                // The cached sizes change before invalidating, so the next render spaces lines
                // with the new size.
                _height = _basicSize.Height;
                _width = _basicSize.Width;
                InvalidateVisual();
                ValueChangeEventArgs<Size> args = new ValueChangeEventArgs<Size>(oldValue, _basicSize);
                // Listeners receive the old and new sizes so they can rescale positions by their
                // ratio.
                OnBasicSizeChanged?.Invoke(this, args);


            }
        }
        /// <summary>
        /// 器件的边界
        /// </summary>
        public Rect VisualBounds
        {
            get => _visualBounds;
            // Only code in the same assembly can set this; the constructor routes its change event
            // to OnMeshVisualBoundsChanged.
            internal set
            {
                if (value.Equals(_visualBounds))
                    return;
                var oldValue = _visualBounds;
                _visualBounds = value;
                ValueChangeEventArgs<Rect> args = new ValueChangeEventArgs<Rect>(oldValue, _visualBounds);
                OnVisualBoundsChanged?.Invoke(this, args);



            }
        }

        /// <inheritdoc/>
        public FuncMeshSaveInfo GetSaveInfo()
        {
            // Sizes are converted to the storage Size type; LastGraduationTagValue is not stored
            // because SetSaveInfo derives it.
            return new FuncMeshSaveInfo()
            {
                BasicSize = (Sytazo.Storage.Standard.Size)BasicSize,
                GraduationTagScale = GraduationTagScale,
                XGraduation = XGraduationStep,
                YGraduation = YGraduationStep,
                GraduationTagStep = (Sytazo.Storage.Standard.Size)GraduationTagStep,
                GraduationTagValueStep = (Sytazo.Storage.Standard.Size)GraduationTagValueStep,
                ShowTypes = ShowTypes
            };
        }

        /// <inheritdoc/>
        public void SetSaveInfo(FuncMeshSaveInfo saveInfo)
        {
            // Each setter raises its own change event, so listeners rescale step by step in this
            // order: BasicSize first, then GraduationTagScale.
            BasicSize = (Size)saveInfo.BasicSize;
            GraduationTagScale = saveInfo.GraduationTagScale;
            XGraduationStep = saveInfo.XGraduation;
            YGraduationStep = saveInfo.YGraduation;
            // A Default ShowTypes means the saved info holds no display settings: the standard
            // layers and a 5 × 5 tag step are used, and GraduationTagValueStep keeps its current
            // value.
            if (saveInfo.ShowTypes == ShowTypes.Default)
            {
                this.ShowTypes = ShowTypes.GraduationTag | ShowTypes.CoordinateAxes | ShowTypes.Mesh;
                GraduationTagStep = new Size(5, 5);
            }
            else
            {
                this.ShowTypes = saveInfo.ShowTypes;
                GraduationTagStep = (Size)saveInfo.GraduationTagStep;
                GraduationTagValueStep = (Size)saveInfo.GraduationTagValueStep;
            }

            // Recomputed after both branches so it matches whichever value step is now in effect.
            LastGraduationTagValue = GraduationTagValueStep.Width;
        }


        /// <summary>
        /// These are public delegate fields rather than events, so any code can invoke them, and
        /// assigning with = replaces every handler already attached.
        /// </summary>
        public ValueChangedEventHandler<Rect> OnVisualBoundsChanged;
        /// <summary>
        /// 当<see cref="FuncMesh.BasicSize"/>属性变化时引发。
        /// </summary>
        public ValueChangedEventHandler<Size> OnBasicSizeChanged;
        /// <summary>
        /// 当<see cref="FuncMesh.GraduationTagValueStep"/>属性变化时引发。
        /// </summary>
        public ValueChangedEventHandler<Size> OnGraduationTagValueStepChanged;
        /// <summary>
        /// 当<see cref="FuncMesh.GraduationTagStep"/>属性变化时引发。
        /// </summary>
        public ValueChangedEventHandler<Size> OnGraduationTagStepChanged;
        /// <summary>
        /// 当<see cref="FuncMesh.GraduationTagScale"/>属性变化时引发。
        /// </summary>
        public ValueChangedEventHandler<double> OnGraduationTagScaleChanged;


        /// <summary>
        /// Pins the arrows and letters to the visible edges. Indices follow the constructor's list:
        /// 0 is the vertical arrow, 1 the horizontal arrow, 2 the y and 3 the x. Top is clamped at
        /// 0 and right at the board width, so they stay on the board.
        /// </summary>
        private void OnMeshVisualBoundsChanged(object sender, ValueChangeEventArgs<Rect> e)
        {
            var top = e.NewValue.Y;

            if (top < 0)
            {
                top = 0;
            }
            ((DrawingVisual)_visuals[0]).Transform = new TranslateTransform(BoardSize.Width / 2 - 5, top);
            ((DrawingVisual)_visuals[2]).Transform = new TranslateTransform(BoardSize.Width / 2 - 5 - 20, top - GraduationTagLineHeight);

            var right = e.NewValue.Right;

            if (right > BoardSize.Width)
            {
                right = BoardSize.Width;
            }
            ((DrawingVisual)_visuals[1]).Transform = new TranslateTransform(right - 5, BoardSize.Height / 2 - 5);
            ((DrawingVisual)_visuals[3]).Transform = new TranslateTransform(right - 5 - 3, BoardSize.Height / 2 - 5 - 20);

        }

        /// <summary>
        /// A filled triangle with its tip at (5, 0) and a 10 px base 5 px below, pointing up; the
        /// segments are unstroked and no pen is passed, so only the fill shows.
        /// </summary>
        DrawingVisual GenerateVerticalArrow()
        {

            DrawingVisual visual = new DrawingVisual();
            DrawingContext context = visual.RenderOpen();
            PathFigure segment = new PathFigure();
            segment.StartPoint = new Point(5, 0);
            segment.IsClosed = true;

            PathSegmentCollection segmentCollection = new PathSegmentCollection();
            segmentCollection.Add(new LineSegment(new Point(0, 5), false));
            segmentCollection.Add(new LineSegment(new Point(10, 5), false));
            segment.Segments = segmentCollection;
            PathFigureCollection collection = new PathFigureCollection();
            collection.Add(segment);
            PathGeometry geometry = new PathGeometry();
            geometry.Figures = collection;
            context.DrawGeometry(_coordinateAxesBrush, null, geometry);
            context.Close();
            return visual;
        }
        /// <summary>
        /// Built the same way but pointing right, with its tip at (5, 5).
        /// </summary>
        DrawingVisual GenerateHorizontalArrow()
        {
            DrawingVisual visual = new DrawingVisual();
            DrawingContext context = visual.RenderOpen();

            PathFigure segment = new PathFigure();
            segment.StartPoint = new Point(0, 0);
            segment.IsClosed = true;

            PathSegmentCollection segmentCollection = new PathSegmentCollection();
            segmentCollection.Add(new LineSegment(new Point(5, 5), false));
            segmentCollection.Add(new LineSegment(new Point(0, 10), false));
            segment.Segments = segmentCollection;
            PathFigureCollection collection = new PathFigureCollection();
            collection.Add(segment);
            PathGeometry geometry = new PathGeometry();
            geometry.Figures = collection;
            context.DrawGeometry(_coordinateAxesBrush, null, geometry);
            context.Close();
            return visual;
        }

        /// <summary>
        /// The letter becomes geometry filled with the axes brush, so the text's own black brush is
        /// unused; the brush is read once here, so later CoordinateAxesBrush changes do not
        /// recolour the letters.
        /// </summary>
        DrawingVisual GenerateX()
        {
            DrawingVisual visual = new DrawingVisual();
            DrawingContext context = visual.RenderOpen();
            var formattedText = BuildFormattedText("x");
            context.DrawGeometry(_coordinateAxesBrush, null,
                formattedText.BuildGeometry(new Point()));
            context.Close();
            return visual;
        }
        DrawingVisual GenerateY()
        {
            DrawingVisual visual = new DrawingVisual();
            DrawingContext context = visual.RenderOpen();
            var formattedText = BuildFormattedText("y");
            context.DrawGeometry(_coordinateAxesBrush, null,
                formattedText.BuildGeometry(new Point()));
            context.Close();
            return visual;
        }

        /// <summary>
        /// Layers are drawn as mesh, axes, ticks, then labels, each over the earlier ones, so the
        /// labels' white boxes cover lines beneath them. Ticks are not in the default ShowTypes.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            double centerX = BoardSize.Width / 2;
            double centerY = BoardSize.Height / 2;


            if (ShowTypes.HasFlag(ShowTypes.Mesh))
            {
                DrawVerticalLine(dc, centerX);
                DrawHorizontalLine(dc, centerY);
            }

            if (ShowTypes.HasFlag(ShowTypes.CoordinateAxes))
            {
                DrawCoordinateAxes(dc, centerX, centerY);
            }

            if (ShowTypes.HasFlag(ShowTypes.Graduation))
            {
                DrawGraduation(dc, centerX, centerY);
            }
            if (ShowTypes.HasFlag(ShowTypes.GraduationTag))
            {
                DrawGraduationTag(dc, centerX, centerY);
            }
        }

        /// <summary>
        /// Lines are drawn in pairs, one cell at a time outward, skipping the centre line itself.
        /// Since x is the board centre, the right line mirrors the left one, so the left-side test
        /// ends both sides.
        /// </summary>
        void DrawVerticalLine(DrawingContext dc, double x)
        {
            var leftX = x - _width;
            var rightX = x + _width;
            while (leftX > 0)
            {
                // The offset in cells divided by GraduationTagStep is whole on labelled lines,
                // which get the tag pen: with 20 px cells and step 5, 100 px gives 1 (tag pen) and
                // 40 px gives 0.4 (mesh pen).
                var value = Math.Abs((leftX - BoardSize.Width / 2) / BasicSize.Width / GraduationTagStep.Width);

                dc.DrawLine(Math.Abs(Math.Truncate(value) - value) < FuncContext.Epsilon ? _graduationTagLinePen : _meshPen, new Point(leftX, 0), new Point(leftX, BoardSize.Height));

                value = Math.Abs((rightX - BoardSize.Width / 2) / BasicSize.Width / GraduationTagStep.Width);
                dc.DrawLine(Math.Abs(Math.Truncate(value) - value) < FuncContext.Epsilon ? _graduationTagLinePen : _meshPen, new Point(rightX, 0), new Point(rightX, BoardSize.Height));


                leftX -= _width;
                rightX += _width;
            }

        }
        /// <summary>
        /// Same scheme for rows; the negated height has no effect once Math.Abs is taken.
        /// </summary>
        void DrawHorizontalLine(DrawingContext dc, double y)
        {
            var upY = y - _height;
            var downY = y + _height;

            while (upY > 0)
            {
                var value = Math.Abs((upY - BoardSize.Height / 2) / -BasicSize.Height / GraduationTagStep.Height);

                dc.DrawLine(Math.Abs(Math.Truncate(value) - value) < FuncContext.Epsilon ? _graduationTagLinePen : _meshPen, new Point(0, upY), new Point(BoardSize.Width, upY));

                value = Math.Abs((downY - BoardSize.Height / 2) / -BasicSize.Height / GraduationTagStep.Height);
                dc.DrawLine(Math.Abs(Math.Truncate(value) - value) < FuncContext.Epsilon ? _graduationTagLinePen : _meshPen, new Point(0, downY), new Point(BoardSize.Width, downY));


                upY -= _height;
                downY += _height;
            }
        }

        /// <summary>
        /// 绘制刻度
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="x">中心线横坐标</param>
        /// <param name="y">中心线纵坐标</param>
        void DrawGraduation(DrawingContext dc, double x, double y)
        {
            #region X轴
            // The left side starts at the centre and the right side one step out, so the origin
            // tick is drawn once; ticks hang 5 px below the x axis.
            var leftX = x;
            var rightX = x + _width * XGraduationStep;
            var top = y + GraduationTagLineHeight;

            var bottom = y;

            while (leftX > 0)
            {
                // For narrow cells, ticks are kept by their cell offset modulo
                // _graduationTagScale; wider cells draw every tick but skip a right tick at or
                // past the board edge.
                if (BasicSize.Width <= GraduationTagWidth)
                {
                    if (Math.Abs(((leftX - x) / BasicSize.Width) % _graduationTagScale) < FuncContext.Epsilon)
                    {
                        dc.DrawLine(_coordinateAxesPen, new Point(leftX, top), new Point(leftX, bottom));
                    }
                    if (Math.Abs(((rightX - x) / BasicSize.Width) % _graduationTagScale) < FuncContext.Epsilon)
                        dc.DrawLine(_coordinateAxesPen, new Point(rightX, top), new Point(rightX, bottom));

                }
                else
                {
                    dc.DrawLine(_coordinateAxesPen, new Point(leftX, top), new Point(leftX, bottom));

                    if (rightX < BoardSize.Width)
                        dc.DrawLine(_coordinateAxesPen, new Point(rightX, top), new Point(rightX, bottom));
                }
                leftX -= _width * XGraduationStep;
                rightX += _width * XGraduationStep;


            }

            #endregion

            #region Y轴
            var upY = y;
            var downY = y + _height * YGraduationStep;

            // Y-axis ticks stick out 5 px to the right of the vertical axis.
            var right = x + GraduationTagLineHeight;

            var left = x;
            while (upY > 0)
            {
                if (BasicSize.Height <= GraduationTagWidth)
                {
                    if (Math.Abs(((upY - y) / BasicSize.Height) % _graduationTagScale) < FuncContext.Epsilon)
                    {
                        dc.DrawLine(_coordinateAxesPen, new Point(right, upY), new Point(left, upY));
                    }
                    if (Math.Abs(((downY - y) / BasicSize.Height) % _graduationTagScale) < FuncContext.Epsilon)
                        if (downY < BoardSize.Height)
                            dc.DrawLine(_coordinateAxesPen, new Point(right, downY), new Point(left, downY));
                }
                else
                {
                    dc.DrawLine(_coordinateAxesPen, new Point(right, upY), new Point(left, upY));
                    if (downY < BoardSize.Height)
                        dc.DrawLine(_coordinateAxesPen, new Point(right,downY), new Point(left, downY));
                }

                upY -= (_height * YGraduationStep);
                downY += _height * YGraduationStep;
            }

            #endregion
        }

        /// <summary>
        /// 绘制刻度标记
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="x">中心线横坐标</param>
        /// <param name="y">中心线纵坐标</param>
        void DrawGraduationTag(DrawingContext dc, double x, double y)
        {
            #region X轴
            // Label spacing is the cell width times the cells per label: 20 px × 5 = 100 px by
            // default.
            var diff = _width * GraduationTagStep.Width;
            var leftX = x;
            var rightX = x + diff;
            var top = y + GraduationTagLineHeight;

            FormattedText text;
            while (leftX > 0)
            {
                // The value is cells from centre × GraduationTagScale / GraduationTagStep ×
                // GraduationTagValueStep; with defaults, 300 px left of centre is -15 cells,
                // giving -15 × 1 / 5 × 5 = -15.
                var value = (leftX - BoardSize.Width / 2) / (BasicSize.Width) * GraduationTagScale / GraduationTagStep.Width * GraduationTagValueStep.Width;
                var valueNext = (rightX - BoardSize.Width / 2) / (BasicSize.Width) * GraduationTagScale / GraduationTagStep.Width * GraduationTagValueStep.Width;

                // The invariant culture keeps '.' as the decimal separator whatever the user's
                // locale.
                text = BuildFormattedText((value).ToString(CultureInfo.InvariantCulture));

                // The origin label moves 1.5 text widths left to sit clear of the vertical axis;
                // the others are centred on their line.
                var x1 = Math.Abs(value) < FuncContext.Epsilon ? leftX - text.Width * 1.5 : leftX - text.Width / 2;

                // The white box behind each label hides the grid lines under the text.
                dc.DrawRectangle(Brushes.White, null, new Rect(x1, top, text.Width, text.Height));
                dc.DrawText(text, new Point(x1, top));

                if (rightX < BoardSize.Width)
                {
                    text = BuildFormattedText((valueNext).ToString(CultureInfo.InvariantCulture));
                    var x2 = rightX - text.Width / 2;
                    dc.DrawRectangle(Brushes.White, null, new Rect(x2, top, text.Width, text.Height));
                    dc.DrawText(text, new Point(x2, top));
                }
                leftX -= diff;
                rightX += diff;

            }

            #endregion

            #region Y轴

            diff = _height * GraduationTagStep.Height;
            var upY = y;
            var downY = y + diff;

            // Y labels end 5 px left of the vertical axis.
            var right = x - GraduationTagLineHeight;


            while (upY > 0)
            {
                // Dividing by the negated height makes positions above the centre positive: 100 px
                // up gives 5 with defaults.
                var value = (upY - BoardSize.Height / 2) / -BasicSize.Height * GraduationTagScale / GraduationTagStep.Height * GraduationTagValueStep.Height;
                var valueNext = (downY - BoardSize.Height / 2) / -BasicSize.Height * GraduationTagScale / GraduationTagStep.Height * GraduationTagValueStep.Height;

                var y1 = 0d;
                var left = 0d;
                // The zero label at the centre is skipped here, since the x axis already draws one
                // at the origin.
                if (Math.Abs(value) > 0)
                {
                    text = BuildFormattedText((value).ToString(CultureInfo.InvariantCulture));
                    left = right - text.Width;
                    y1 = upY - text.Height / 2;

                    // The box is padded by 2 px on each side of the text.
                    dc.DrawRectangle(Brushes.White, null, new Rect(left - 2, y1, text.Width + 4, text.Height));
                    dc.DrawText(text, new Point(left, y1));
                }

                if (downY < BoardSize.Height)
                {

                    text = BuildFormattedText((valueNext).ToString(CultureInfo.InvariantCulture));

                    left = right - text.Width;
                    y1 = downY - text.Height / 2;
                    dc.DrawRectangle(Brushes.White, null, new Rect(left - 2, y1, text.Width + 4, text.Height));
                    dc.DrawText(text, new Point(left, y1));

                }


                upY -= diff;
                downY += diff;
            }
            #endregion
        }
        /// <summary>
        /// 绘制原点辅助线
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="x">中心线横坐标</param>
        /// <param name="y">中心线纵坐标</param>
        void DrawCoordinateAxes(DrawingContext dc, double x, double y)
        {
            // Full-length lines through the centre, drawn with the 2 px axes pen.
            dc.DrawLine(_coordinateAxesPen, new Point(x, 0), new Point(x, BoardSize.Height));
            dc.DrawLine(_coordinateAxesPen, new Point(0, y), new Point(BoardSize.Width, y));
        }
        /// <summary>
        /// FontStretch 5 is the OpenType normal width; the black brush applies only when the text
        /// is drawn directly, not when it is turned into geometry.
        /// </summary>
        FormattedText BuildFormattedText(string text,int fontSize=15)
        {
            return new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(new FontFamily("微软雅黑"), FontStyles.Normal, FontWeights.Normal, FontStretch.FromOpenTypeStretch(5)),
                fontSize,
                Brushes.Black);
        }

        internal void HideArrow()
        {
            // Affects all four child visuals, the letters included.
            _visuals.ForEach(x => x.Opacity = 0);
        }
        internal void ShowArrow()
        {
            _visuals.ForEach(x => x.Opacity = 1);

        }
        /// <summary>
        /// These report the same list passed to AddVisualChild, which WPF walks to render the
        /// children.
        /// </summary>
        protected override int VisualChildrenCount => _visuals.Count;
        protected override Visual GetVisualChild(int index) { return _visuals[index]; }
        /// <summary>
        /// Returning null from both hit tests means the mesh and its arrows are never hit, so
        /// pointer input goes to elements beneath.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters) { return null; }

        protected override GeometryHitTestResult HitTestCore(GeometryHitTestParameters hitTestParameters) { return null; }
    }
}

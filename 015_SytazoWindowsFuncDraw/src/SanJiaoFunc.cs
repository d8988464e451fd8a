/*
 * Draws a function plot with two optional overlays. The range overlay is a pair of dashed
 * horizontal lines one Mesh.BasicSize.Height above and below the board's vertical centre. The
 * monotony overlay traces, in red, runs of AllPoints where the curve rises. Each flag's setter
 * stores the value and calls Show, OnRender reads the flags after the base drawing and draws
 * nothing when NeedShow is false, and saving keeps only the type and the function string.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Media;

namespace Sytazo.Windows.FuncDraw
{
    public class SanJiaoFunc : RichFunc
    {
        private readonly Brush _pathBrush = Brushes.Red;
        private bool _isShowRange = false;
        private bool _isShowMono = false;

        [Obsolete("请使用SanJiaoFunc(string funcString, FuncMesh mesh, AttachCanvas attachCanvas)重载", true)]
        public SanJiaoFunc(Func<double, double> func, FuncMesh mesh, AttachCanvas attachCanvas)
            : base(func, mesh, attachCanvas)
        {
            this.FunctionType = FunctionType.SanJiao;
        }

        public SanJiaoFunc(string funcString, FuncMesh mesh, AttachCanvas attachCanvas)
            : base(funcString, mesh, attachCanvas)
        {
            this.FunctionType = FunctionType.SanJiao;
        }

        //是否显示周期
        public bool IsShowRange
        {
            get { return _isShowRange; }

            // Every assignment calls Show, even when the value is unchanged; the same holds for
            // IsShowMonoTony.
            set { _isShowRange = value; Show(); }
        }

        //是否显示单调性
        public bool IsShowMonoTony
        {
            get { return _isShowMono; }

            set { _isShowMono = value; Show(); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!NeedShow)
            {
                return;
            }                

            base.OnRender(drawingContext);

            //显示上下界
            if (IsShowRange)
            {
                // The lines sit one BasicSize.Height above and below the centre across the full
                // width; e.g. height 600 and basic height 50 give Y = 250 and Y = 350.
                Point startPoint = new Point(0, (BoardSize.Height / 2 - Mesh.BasicSize.Height));
                Point endpoint = new Point((BoardSize.Width), (BoardSize.Height / 2 - Mesh.BasicSize.Height));
                Pen linePen = new Pen(FuncContext.FuncNormalBrush, 4);
                // WPF dash lengths and offset scale with pen thickness, so at thickness 4 this is
                // 4 pixels drawn, 8 pixels of gap and an offset of 12.
                linePen.DashStyle = new DashStyle(new List<double>() { 1, 2 }, 3);
                drawingContext.DrawLine(linePen, startPoint, endpoint);
                startPoint = new Point(0, (BoardSize.Height / 2 + Mesh.BasicSize.Height));
                endpoint = new Point(BoardSize.Width, (BoardSize.Height / 2 + Mesh.BasicSize.Height));
                drawingContext.DrawLine(linePen, startPoint, endpoint);
            }

            //显示单调属性
            if (_isShowMono)
            {
                var pts = new List<Point>();
                for (int i = 0; i < AllPoints.Count - 2; i++)
                {
                    // A pair is skipped when either point lies on or beyond the top or bottom
                    // edge.
                    if (AllPoints[i].Y <= 0
                        || AllPoints[i].Y >= BoardSize.Height
                        || AllPoints[i + 1].Y <= 0
                        || AllPoints[i + 1].Y >= BoardSize.Height)
                        continue;

                    // Pixel Y grows downward, so a falling pixel Y (a rising curve) is collected
                    // here. A run is flushed when pixel Y stops falling.
                    if (AllPoints[i].Y > AllPoints[i + 1].Y)
                    {
                        // Only the left point of each rising pair is added to the run.
                        pts.Add(AllPoints[i]);
                    }
                    else if (pts.Any())
                    {
                        // A non-rising pair ends the current run, which is drawn as one geometry
                        // with a 4-pixel red pen before the list starts again empty.
                        var g = GenerateGeometry(pts);
                        drawingContext.DrawGeometry(null, new Pen(_pathBrush, 4), g);
                        pts.Clear();
                    }
                }

                // Draws a run still open when the loop ends.
                if (pts.Any())
                {
                    var g = GenerateGeometry(pts);
                    drawingContext.DrawGeometry(null, new Pen(_pathBrush, 4), g);
                }
            }
        }

        public override FuncSaveInfo GetSaveInfo()
        {
            #region 请使用字符串

            // Only FunctionType and FuncString are stored; IsShowRange and IsShowMonoTony are not
            // part of the saved data.
            SanJiaoFuncSaveInfo saveInfo = new()
            {
                FunctionType = this.FunctionType,
                FunctionString = this.FuncString,
            };
            return saveInfo;

            #endregion
        }
    }
}

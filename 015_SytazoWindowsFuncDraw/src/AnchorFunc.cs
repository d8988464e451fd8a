/*
 * Keeps a draggable anchor in step with a function's coordinate mesh. InitFunc, called by both
 * constructors, attaches the anchor to the container and hooks its drag events and the mesh's
 * BasicSize and GraduationTagScale change events. A drag moves the anchor by the pointer delta and
 * can snap it to a grid crossing. A mesh change rescales the anchor's pixel offset from the board
 * centre, so it keeps its place relative to the axes.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Sytazo.Windows.FuncDraw
{
    public class AnchorFunc : RichFunc
    {
        public Anchor Anchor;
        /// <summary>
        /// True only between the anchor's DragStarted and DragCompleted, as set by the handlers in
        /// InitFunc.
        /// </summary>
        protected bool IsDragging;
        public event Action OnFuncMoved;
        /// <summary>
        /// An event can only be invoked from its declaring class, so derived classes raise
        /// OnFuncMoved through this helper.
        /// </summary>
        protected void RaiseFuncMoved() => OnFuncMoved?.Invoke();
        /// <summary>
        /// 初始化带锚点功能函数
        /// </summary>
        /// <param name="func">原生函数</param>
        /// <param name="mesh">坐标轴</param>
        /// <param name="anchor">锚点</param>
        /// <param name="attachCanvas">锚点附加容器</param>
        [Obsolete("请使用AnchorFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas)重载", true)]
        public AnchorFunc(Func<double, double> func, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas) : base(func, mesh, attachCanvas)
        {
            InitFunc(mesh, anchor);
        }

        /// <summary>
        /// 初始化带锚点功能函数
        /// </summary>
        /// <param name="funcString">原生函数</param>
        /// <param name="mesh">坐标轴</param>
        /// <param name="anchor">锚点</param>
        /// <param name="attachCanvas">锚点附加容器</param>
        public AnchorFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas) : base(funcString, mesh, attachCanvas)
        {
            InitFunc(mesh, anchor);
        }

        private void InitFunc(FuncMesh mesh, Anchor anchor)
        {
            AttachingContainer.AttachAnchor(anchor);
            Anchor = anchor;
            Anchor.DragDelta += AnchorOnDragDelta;

            // These handlers are anonymous lambdas, so they cannot later be detached with -=.
            Anchor.DragStarted += (sender, args) =>
            {
                IsDragging = true;
            };

            Anchor.DragCompleted += (sender, args) =>
            {
                IsDragging = false;
            };
            mesh.OnBasicSizeChanged += OnBasicSizeChanged;
            mesh.OnGraduationTagScaleChanged += OnGraduationTagScaleChanged;
        }

        /// <summary>
        /// Label values grow with the scale, so the offset from the centre is divided by new/old to
        /// keep the same labelled value: a scale change from 1 to 2 turns an offset of 40 px into
        /// 20 px.
        /// </summary>
        private void OnGraduationTagScaleChanged(object sender, ValueChangeEventArgs<double> e)
        {
            var x = (Anchor.Position.X - Mesh.BoardSize.Width / 2) / (e.NewValue / e.OldValue) + Mesh.BoardSize.Width / 2;
            var y = Mesh.BoardSize.Height / 2 - (Mesh.BoardSize.Height / 2 - Anchor.Position.Y) / (e.NewValue / e.OldValue);

            Anchor.Position = new Point(x, y);

        }

        /// <summary>
        /// The offset from the centre is multiplied by the new/old cell ratio on each axis: with
        /// cells going from 20 to 40 px on a 2000 px board, an anchor at x 1040 moves to 1080 and
        /// one at y 980 moves to 960.
        /// </summary>
        private void OnBasicSizeChanged(object sender, ValueChangeEventArgs<Size> e)
        {

            var x = (Anchor.Position.X - BoardSize.Width / 2) * (e.NewValue.Width / e.OldValue.Width) + BoardSize.Width / 2;
            var y = BoardSize.Height / 2 - (BoardSize.Height / 2 - Anchor.Position.Y) * (e.NewValue.Height / e.OldValue.Height);

            Anchor.Position = new Point(x, y);

        }

        /// <summary>
        /// 拖拽锚点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void AnchorOnDragDelta(object sender, DragDeltaEventArgs e)
        {
             // Snapping needs both axes within 10 px of a grid line; otherwise neither axis snaps
             // and the anchor follows the pointer.
             if (ApplyAdsorb)
            {
                Point newPoint = new Point(Anchor.Position.X + e.HorizontalChange, Anchor.Position.Y + e.VerticalChange);
                // Signed offset from the nearest grid line on either side; subtracting it always
                // moves onto that nearest line.
                var xShift = Math.IEEERemainder(newPoint.X - BoardSize.Width / 2, Mesh.BasicSize.Width);

                var yShift = Math.IEEERemainder(BoardSize.Height / 2 - newPoint.Y, Mesh.BasicSize.Height);

                // With 20 px cells on a 2000 px board, a drag to (1047, 985) gives offsets 47 and
                // 15 and remainders 7 and -5, so the anchor lands on (1040, 980).
                if (Math.Abs(xShift) < 10 && Math.Abs(yShift) < 10)
                {
                    var x = newPoint.X - xShift;
                    // This is the snapped height above the centre line; the next line turns it
                    // back into a screen coordinate.
                    var y = BoardSize.Height / 2 - newPoint.Y - yShift;


                    Anchor.Position = new Point(x, BoardSize.Height / 2 - y);
                }
                else
                {
                    Anchor.Position = new Point(Anchor.Position.X + e.HorizontalChange, Anchor.Position.Y + e.VerticalChange);
                }
            }
            else
            {
                Anchor.Position = new Point(Anchor.Position.X + e.HorizontalChange, Anchor.Position.Y + e.VerticalChange);
                
            }
        }

        private bool _applyAdsorb;
        /// <summary>
        /// 应用吸附
        /// </summary>
        public bool ApplyAdsorb
        {
            get => _applyAdsorb;
            set { _applyAdsorb = value; }
        }
    }
}

// Stand-in for HelixToolkit.Wpf (not served here): HelixViewport3D, reduced to a Viewport3D with default
// lights and a perspective camera that a drag of the rotate gesture's button turns.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// Shows <see cref="Children"/> in <see cref="Viewport"/>. Once laid out it has a <see cref="CameraController"/>
    /// and raises <see cref="TemplateApplyed"/>; from then on, dragging with the button of <see cref="RotateGesture"/>
    /// turns the camera.
    /// </summary>
    public class HelixViewport3D : ContentControl
    {
        private Point _lastPoint;

        public HelixViewport3D()
        {
            Viewport = new Viewport3D
            {
                Camera = new PerspectiveCamera(new Point3D(0, -20, 10), new Vector3D(0, 20, -10), new Vector3D(0, 0, 1), 45),
            };
            Viewport.Children.Add(new ModelVisual3D
            {
                Content = new Model3DGroup
                {
                    Children =
                    {
                        new AmbientLight(Color.FromRgb(0x60, 0x60, 0x60)),
                        new DirectionalLight(Colors.White, new Vector3D(-1, -1, -1)),
                        new DirectionalLight(Color.FromRgb(0x80, 0x80, 0x80), new Vector3D(1, 1, -1)),
                    },
                },
            });
            Content = Viewport;
            Background = Brushes.Transparent;
        }

        /// <summary>
        /// Raised once, when the viewport is first laid out.
        /// </summary>
        public event EventHandler? TemplateApplyed;

        public Viewport3D Viewport { get; }

        public Visual3DCollection Children => Viewport.Children;

        /// <summary>
        /// Null until the viewport is first laid out.
        /// </summary>
        public CameraController? CameraController { get; private set; }

        public MouseGesture RotateGesture { get; set; } = new MouseGesture(MouseAction.RightClick);

        public bool RotateAroundOrigin
        {
            get => CameraController?.RotateAroundOrigin ?? false;
            set
            {
                if (CameraController != null) CameraController.RotateAroundOrigin = value;
            }
        }

        /// <summary>
        /// The first arrange gives the viewport its size, so from then on callers can project their models to 2D:
        /// the camera controller is made and <see cref="TemplateApplyed"/> raised.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            var size = base.ArrangeOverride(arrangeBounds);
            if (CameraController == null)
            {
                CameraController = new CameraController((PerspectiveCamera) Viewport.Camera);
                TemplateApplyed?.Invoke(this, EventArgs.Empty);
            }

            return size;
        }

        /// <summary>
        /// The visual nearest to the viewer under <paramref name="position"/>, or null.
        /// </summary>
        public Visual3D? FindNearestVisual(Point position) => (HitTest(position) as RayHitTestResult)?.VisualHit as Visual3D;

        /// <summary>
        /// The point nearest to the viewer under <paramref name="position"/>, or null.
        /// </summary>
        public Point3D? FindNearestPoint(Point position) => (HitTest(position) as RayHitTestResult)?.PointHit;

        private HitTestResult HitTest(Point position) => VisualTreeHelper.HitTest(Viewport, TranslatePoint(position, Viewport));

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Handled || CameraController == null || e.ChangedButton != RotateButton || !CaptureMouse()) return;
            _lastPoint = e.GetPosition(this);
            e.Handled = true;
            CameraController.StartRotate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured || CameraController == null) return;
            var point = e.GetPosition(this);
            CameraController.Rotate(point - _lastPoint);
            _lastPoint = point;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (IsMouseCaptured) ReleaseMouseCapture();
        }

        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            CameraController?.CompleteRotate();
        }

        private MouseButton RotateButton => RotateGesture.MouseAction switch
        {
            MouseAction.LeftClick or MouseAction.LeftDoubleClick => MouseButton.Left,
            MouseAction.MiddleClick or MouseAction.MiddleDoubleClick => MouseButton.Middle,
            _ => MouseButton.Right,
        };
    }
}

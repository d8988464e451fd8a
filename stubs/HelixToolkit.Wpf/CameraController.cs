// Stand-in for HelixToolkit.Wpf (not served here): CameraController, reduced to the camera it moves, the
// rotation a drag in HelixViewport3D makes, its limits and its events.
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// Moves the camera of a <see cref="HelixViewport3D"/>. A drag turns the camera about the world Z axis and up or
    /// down, keeping its azimuth (from +Y towards +X) within ±<see cref="RotateMaxAngleWithZ"/> and its angle from +Z
    /// between <see cref="RotateMinAngleWithX"/> and <see cref="RotateMaxAngleWithX"/>, in degrees.
    /// </summary>
    public class CameraController
    {
        /// <summary>
        /// Degrees turned per pixel dragged.
        /// </summary>
        private const double DegreesPerPixel = 0.5;

        private readonly PerspectiveCamera _camera;

        internal CameraController(PerspectiveCamera camera)
        {
            _camera = camera;
        }

        public event EventHandler? RotateStarted;

        public event EventHandler? Rotating;

        public event EventHandler? RotateCompleted;

        public Point3D CameraPosition
        {
            get => _camera.Position;
            set => _camera.Position = value;
        }

        public Vector3D CameraLookDirection
        {
            get => _camera.LookDirection;
            set => _camera.LookDirection = value;
        }

        public Vector3D CameraUpDirection
        {
            get => _camera.UpDirection;
            set => _camera.UpDirection = value;
        }

        /// <summary>
        /// Turn about the origin rather than about the point the camera looks at.
        /// </summary>
        public bool RotateAroundOrigin { get; set; }

        // Kept for the callers; this stand-in always turns about Z, without a trackball and without inertia.
        public bool RotateWithZAxis { get; set; }

        public bool IsBall { get; set; }

        public double InertiaFactor { get; set; }

        public double RotateMaxAngleWithZ { get; set; } = 180;

        public double RotateMinAngleWithX { get; set; }

        public double RotateMaxAngleWithX { get; set; } = 180;

        internal void StartRotate() => RotateStarted?.Invoke(this, EventArgs.Empty);

        internal void CompleteRotate() => RotateCompleted?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Turns the camera for a drag of <paramref name="delta"/> pixels.
        /// </summary>
        internal void Rotate(Vector delta)
        {
            var target = _camera.Position + _camera.LookDirection;
            var pivot = RotateAroundOrigin ? new Point3D() : target;
            var offset = _camera.Position - pivot;
            var radius = offset.Length;
            if (radius < 1e-9) return;
            var azimuth = Math.Atan2(offset.X, offset.Y) * 180 / Math.PI - delta.X * DegreesPerPixel;
            var polar = Math.Acos(offset.Z / radius) * 180 / Math.PI - delta.Y * DegreesPerPixel;
            azimuth = Math.Clamp(azimuth, -RotateMaxAngleWithZ, RotateMaxAngleWithZ) * Math.PI / 180;
            polar = Math.Clamp(polar, RotateMinAngleWithX, RotateMaxAngleWithX) * Math.PI / 180;
            var newOffset = new Vector3D(Math.Sin(polar) * Math.Sin(azimuth), Math.Sin(polar) * Math.Cos(azimuth), Math.Cos(polar)) * radius;
            var axis = Vector3D.CrossProduct(offset, newOffset);
            if (axis.LengthSquared < 1e-12) return;
            var rotation = Matrix3D.Identity;
            rotation.Rotate(new Quaternion(axis, Vector3D.AngleBetween(offset, newOffset)));
            _camera.LookDirection = rotation.Transform(_camera.LookDirection);
            _camera.Position = pivot + newOffset;
            Rotating?.Invoke(this, EventArgs.Empty);
        }
    }
}

/*
 * Shows the photo for one slide and keeps it placed by the element's transform. On construction it
 * asks PhotosCache for the photo, which may start a download. It shows the file if it is already
 * there; otherwise it takes a 1600×1200 placeholder size. When the download completes, it reads
 * the real pixel size and refits itself to the slide, with the slide's other elements following.
 * Any change to position, size, rotation or render transform recomputes the inner image's render
 * transform.
 */
using Sytazo.Paint.Framework;
using Sytazo.Windows.Media;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 一页上的图片。<see cref="Element.Bounds"/> 是图片适合页面的位置和大小（未旋转），图片绕它的中心旋转
    /// <see cref="Element.Rotation"/>，再做以页面为原点的缩放平移 <see cref="Element.Transform"/>
    /// </summary>
    public class PhotoShowMainElement : Element
    {
        /// <summary>
        /// 还没有图片文件（在下载）时的大小
        /// </summary>
        private static readonly Size PlaceholderSize = new Size(1600, 1200);

        private readonly FlexibleImage _image = new FlexibleImage();

        public PhotoShowMainElement(string id)
        {
            Id = id;
            Content = _image;
            var photo = PhotosCache.GetPhotoByPhotoId(id);
            photo.DownloadCompleted += (_, _) => OnDownloadCompleted(photo.Path);
            // ShowPhoto returns null for a missing file and for an unreadable one, so both fall
            // back to the placeholder.
            Size = ShowPhoto(photo.Path) ?? PlaceholderSize;
        }

        /// <summary>
        /// 图片和它的页面的 Id
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// 显示的图片文件，还没有时为 null
        /// </summary>
        public FileInfo? PhotoFile { get; private set; }

        protected override bool IncludesTransformInBounds => false;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // These are the properties that can move the element's position, size, rotation or
            // transform, so the inner image is recomputed whenever any of them changes.
            if (e.Property == RenderTransformProperty || e.Property == RotationProperty || e.Property == Canvas.LeftProperty
                || e.Property == Canvas.TopProperty || e.Property == WidthProperty || e.Property == HeightProperty)
            {
                UpdatePhotoTransform();
            }
        }

        /// <summary>
        /// 下载完成时按图片的比例重新适合页面，页面上的其他元素（批注）跟随
        /// </summary>
        private void OnDownloadCompleted(string path)
        {
            // If the file can't be read or the element isn't on a slide, nothing happens, and the
            // element keeps its earlier size.
            if (ShowPhoto(path) is { } size && Parent is Slide slide)
            {
                slide.TransformMainElementWithAllOtherElementsFollowing(this, _ =>
                {
                    Size = size;
                    slide.FitElementToCenter(this, stretch: Stretch.Uniform);
                });
            }
        }

        /// <summary>
        /// 有图片文件时显示它，返回它的像素大小
        /// </summary>
        private Size? ShowPhoto(string path)
        {
            if (!File.Exists(path)) return null;
            try
            {
                using var stream = File.OpenRead(path);
                // DelayCreation plus the first frame gives the pixel size without holding a
                // decoded bitmap. The stream is disposed on return, so FlexibleImage is given the
                // path, not this stream.
                var frame = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None).Frames[0];
                var size = new Size(frame.PixelWidth, frame.PixelHeight);
                // PhotoFile and the image path change only after the size was read, so a failed
                // read leaves the previous file in place.
                PhotoFile = new FileInfo(path);
                _image.FilePath = path;
                return size;
            }
            catch (Exception ex) when (ex is NotSupportedException or FileFormatException or IOException)
            {
                Sytazo.IO.Log.Error($"[PhotoShows] 无法读取图片 {path}", ex);
                return null;
            }
        }

        /// <summary>
        /// 元素的 RenderTransform 以元素左上角为原点，而图片的 <see cref="Element.Transform"/> 以页面为原点：
        /// 图片在元素里绕中心旋转，再移动 L − L·M⁻¹（L 为位置，M 为变换的线性部分），画出来就是以页面为原点的变换
        /// </summary>
        private void UpdatePhotoTransform()
        {
            var size = Size;
            var matrix = Matrix.Identity;
            // The rotation is about the element's centre in its own units and comes before the
            // offset.
            matrix.RotateAt(Rotation, size.Width / 2, size.Height / 2);
            var inverse = Transform;
            // A transform with no inverse, such as a zero scale, skips the offset and leaves only
            // the rotation.
            if (inverse.HasInverse)
            {
                inverse.Invert();
                var location = (Vector)Location;
                // Example: with rotation 0, a transform scaling by 2 and Location (100, 50), the
                // inverse maps the location to (50, 25), so the offset is (50, 25). Scaling by 2
                // at the element's top-left then draws the image origin at (100, 50) + 2·(50, 25)
                // = (200, 100). That equals 2·(100, 50), as a slide-origin scale requires.
                var offset = location - inverse.Transform(location);
                matrix.Translate(offset.X, offset.Y);
            }

            _image.RenderTransform = new MatrixTransform(matrix);
        }
    }
}

/*
 * Builds a white, uniformly stretched vector icon brush for a media item, picking image, audio,
 * video or generic-file path markup by the path's lowercased extension.
 */
using System.Linq;
using System.Windows.Media;

namespace Sytazo.Mindly
{
    public partial class MediaItem
    {
        /// <summary>
        /// 按扩展名（<see cref="StandardData"/> 的图片、音频、视频类型）选媒体图标：图片画框、音符、播放三角，其余是文件
        /// </summary>
        private static Brush GetImageBrush(string path)
        {
            // The extension keeps its dot, e.g. "Song.MP3" gives ".mp3" for the lookups.
            var extension = System.IO.Path.GetExtension(path)?.ToLowerInvariant();
            var icon = StandardData.ImageType.Contains(extension) ? "M2,4 H22 V20 H2 Z M4,18 L9,11 L13,16 L16,13 L20,18 Z"
                : StandardData.AudioType.Contains(extension) ? "M9,3 H19 V16 A3,3 0 1 1 17,13.2 V7 H11 V18 A3,3 0 1 1 9,15.2 Z"
                : StandardData.VideoType.Contains(extension) ? "M6,3 L21,12 L6,21 Z"
                : "M5,2 H14 L19,7 V22 H5 Z";
            return new DrawingBrush(new GeometryDrawing(Brushes.White, null, Geometry.Parse(icon))) { Stretch = Stretch.Uniform };
        }
    }
}

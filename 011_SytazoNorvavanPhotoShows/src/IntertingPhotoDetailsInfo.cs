/*
 * Holds (path, rotation) pairs in insertion order. The list starts empty, and the setter lets a
 * caller replace it whole.
 */
using System.Collections.Generic;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 要插入的图片：文件路径（没有文件时为 null）和旋转角度
    /// </summary>
    public class IntertingPhotoDetailsInfo
    {
        public List<(string? path, double rotation)> PhotoPaths { get; set; } = new List<(string? path, double rotation)>();
    }
}

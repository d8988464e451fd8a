/*
 * Returns the placeholder image file under the application base directory's Resources folder, or
 * null when that file is absent. Existence is checked again on every call.
 */
using System;
using System.IO;

namespace Sytazo.EasiNote.Business.PictureElements
{
    /// <summary>
    /// 图片加载不出来时显示的占位图
    /// </summary>
    public static class PicturePlaceHolderManager
    {
        /// <summary>
        /// 占位图的文件（程序文件夹的 Resources/PicturePlaceHolder.png）；没有时为 null
        /// </summary>
        public static FileInfo? GetPicturePlaceHolderFile()
        {
            var file = new FileInfo(Path.Combine(AppContext.BaseDirectory, "Resources", "PicturePlaceHolder.png"));
            return file.Exists ? file : null;
        }
    }
}

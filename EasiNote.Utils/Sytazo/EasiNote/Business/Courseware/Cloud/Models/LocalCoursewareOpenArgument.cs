/*
 * Plain settable data passed to whatever opens a local courseware file: the file path, and a flag
 * with a folder for saving page screenshots.
 */
namespace Sytazo.EasiNote.Business.Courseware.Cloud.Models
{
    /// <summary>
    /// 打开本地课件文件（enbx、pptx、ppt）的参数
    /// </summary>
    public class LocalCoursewareOpenArgument
    {
        public string? FilePath { get; set; }

        /// <summary>
        /// 只为截图而打开：把各页截图保存到 <see cref="SlideTakeOutPath"/>
        /// </summary>
        public bool IsTakeSlide { get; set; }

        public string? SlideTakeOutPath { get; set; }
    }
}

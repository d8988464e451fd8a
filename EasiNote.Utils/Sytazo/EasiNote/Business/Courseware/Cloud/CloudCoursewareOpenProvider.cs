/*
 * Opens a local courseware file by starting a new Shell process in edit or display mode; no
 * running Shell is reused here.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud.Models;

namespace Sytazo.EasiNote.Business.Courseware.Cloud
{
    /// <summary>
    /// 在 Shell 中打开本地课件文件：编辑或授课
    /// </summary>
    public static class CloudCoursewareOpenProvider
    {
        public static Task ActiveOrNewEditor(LocalCoursewareOpenArgument? argument) => OpenAsync(AppMode.Edit, argument);

        public static Task ActiveOrNewDisplay(LocalCoursewareOpenArgument? argument) => OpenAsync(AppMode.Display, argument);

        /// <summary>
        /// A null argument means no file and no extra arguments. With IsTakeSlide set and an output
        /// path such as "out", the Shell also gets --ExtensionCommand TakeSlideOfEnbx
        /// --ExtensionCommandParams out.
        /// </summary>
        private static Task OpenAsync(AppMode mode, LocalCoursewareOpenArgument? argument) => Task.Run(() =>
            ClientCreator.StartShell(mode, string.Empty, false, argument?.FilePath,
                argument?.IsTakeSlide == true
                    ? new[] { "--ExtensionCommand", "TakeSlideOfEnbx", "--ExtensionCommandParams", argument.SlideTakeOutPath ?? string.Empty }
                    : new string[0]));
    }
}

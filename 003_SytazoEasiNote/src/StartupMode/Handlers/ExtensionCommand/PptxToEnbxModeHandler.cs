/*
 * When ExtensionCommand is exactly PptxToEnbx (a case-sensitive ==), hands the file being opened
 * (FilePath) and the ExtensionCommandParams value to CloudCoursewareService.ConvertPptxToEnbx;
 * startup then continues with StartupModeContext.Continue either way.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.ExtensionCommand
{
    /// <summary>
    /// --ExtensionCommand PptxToEnbx：把要打开的 PPTX 文件转换为 enbx，放到 --ExtensionCommandParams 的文件夹
    /// </summary>
    internal class PptxToEnbxModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.ExtensionCommand == "PptxToEnbx")
            {
                CloudCoursewareService.ConvertPptxToEnbx(options.FilePath, options.ExtensionCommandParams);
            }

            return StartupModeContext.Continue;
        }
    }
}

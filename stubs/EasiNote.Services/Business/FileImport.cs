// Part of the Office converter stand-in (see PptxToEnbxInitializer): a PowerPoint file cannot be imported here.
using System.Threading.Tasks;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 把文件导入当前白板
    /// </summary>
    public static class FileImport
    {
        /// <summary>
        /// 导入 PPT 或 PPTX：转换器不在此，只记录
        /// </summary>
        public static Task ImportPptOrPptxAsync(string filePath, bool fileImportNotifier = true)
        {
            Log.Info($"[FileImport] {filePath} cannot be imported: the PPTX converter is not available here.");
            return Task.CompletedTask;
        }
    }
}

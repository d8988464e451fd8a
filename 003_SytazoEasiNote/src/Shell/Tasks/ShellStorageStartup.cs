/*
 * Configures document storage at startup. It sets up the storage parser, points the text editor's
 * save-info manager at EasiNote's, then sets up paint and element storage parsers in that order.
 * The task finishes synchronously.
 */
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Tasks;
using System.Threading.Tasks;
using Sytazo.Windows.TextEditorPlus.Utils;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Categories = StartupCategory.Application,
        AfterTasks = "ENBasicInfoStartup",
        BeforeTasks = "LaunchStartup",
        CriticalLevel = StartupCriticalLevel.O2_420s)]
    internal sealed class ShellStorageStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            StorageStartup.SetupStorageParser();
            TextContext.SaveInfoManager = EasiNoteDocumentStorage.SaveInfoManager;
            StorageStartup.SetupPaintStorage();
            StorageStartup.SetupElementStorageParser();
            return CompletedTask;
        }
    }
}

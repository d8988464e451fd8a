/*
 * Startup task that creates the application data and data folders (no-op if they exist) and
 * installs the initial collectors: an EmptyInfoCollection for EN.Collection and an
 * EsDataCollection for EN.CollectionEs.
 */
using System.IO;
using System.Threading.Tasks;
using Sytazo.EasiNote.Account.Utils.DataCollection;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// EN 的基础信息：程序的数据文件夹，以及启动之初的数据收集（埋点先存下，等收集任务换上真正的收集）
/// </summary>
[StartupTask(Categories = StartupCategory.AssemblyApi, CriticalLevel = StartupCriticalLevel.High, BeforeTasks = "Foundation")]
internal sealed class ENBasicInfoStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        Directory.CreateDirectory(EN.Path.ApplicationDataFolder);
        Directory.CreateDirectory(EN.Path.DataFolder);
        EN.Collection = new EmptyInfoCollection();
        // Other tasks' EN.CollectionEs?. calls report nothing until this assignment has run.
        EN.CollectionEs = new EsDataCollection();
        return CompletedTask;
    }
}

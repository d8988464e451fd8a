/*
 * Lists the two startup tasks of this assembly, each with its category, ordering names and a
 * factory, for the startup manager to read.
 */
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Startup.Core;

namespace dotnetCampus.Telescope
{
    /// <summary>
    /// 此程序集的启动任务（插件的准备与加载），由启动管理器读取
    /// </summary>
    public class __AttributedTypesExport__ : ICompileTimeAttributedTypesExporter<StartupTask, StartupTaskAttribute>
    {
        /// <summary>
        /// The ordering names chain the two tasks. Preparation runs after Foundation and before
        /// EasiPluginCollectStartup; loading runs after EasiPluginCollectStartup and before UI.
        /// Each entry carries a lambda that creates a new task object.
        /// </summary>
        AttributedTypeMetadata<StartupTask, StartupTaskAttribute>[] ICompileTimeAttributedTypesExporter<StartupTask, StartupTaskAttribute>.ExportAttributeTypes() => new[]
        {
            new AttributedTypeMetadata<StartupTask, StartupTaskAttribute>(typeof(PrepareExtensionStartup), new StartupTaskAttribute
            {
                Categories = StartupCategory.AssemblyApi,
                AfterTasks = "Foundation",
                BeforeTasks = "EasiPluginCollectStartup",
            }, () => new PrepareExtensionStartup()),
            new AttributedTypeMetadata<StartupTask, StartupTaskAttribute>(typeof(LoadExtensionStartup), new StartupTaskAttribute
            {
                Categories = StartupCategory.AssemblyApi,
                AfterTasks = "EasiPluginCollectStartup",
                BeforeTasks = "UI",
            }, () => new LoadExtensionStartup()),
        };
    }
}

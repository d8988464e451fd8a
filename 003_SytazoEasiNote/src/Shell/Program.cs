/*
 * This is the entry point of the program. It starts monitoring and loads the file configuration.
 * It then runs the WPF App while a startup manager is built on a background task. The startup
 * graph puts the category from the command line (Edit by default) first: its tasks lead to a
 * critical node. The other category's tasks depend on that node and lead to a delayed node. The
 * configuration is saved when the app exits.
 */
using Sytazo.Configurations.Core;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.MobileLessons.Mobile;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI;
using Sytazo.EasiNote.Utils;
using System;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote.Activity;

namespace Sytazo.EasiNote.Shell {
    public static class Program {
        [STAThread]
        internal static int Main(string[] args) {
            AppMonitor.OnShellStartup();

            var configPath = ConfigUtils.GetConfigFilePath();
            var configRepo = ConfigurationFactory.FromFile(configPath);
            // BuildStartupManager runs on the thread pool. The App is constructed, initialised and
            // run on this STA thread and receives the unfinished task.
            var app = new App(Task.Run(() => BuildStartupManager(args, configRepo)));
            // The Exit handler blocks until the configuration save task completes.
            app.Exit += (_, _) => configRepo.SaveAsync(10).Wait();
            app.InitializeComponent();
            app.Run();
            // The return value is 0 however the app ended.
            return 0;
        }

        private static StartupManager BuildStartupManager(string[] args, FileConfigurationRepo configRepo) {
            var assemblies = new[] {
                typeof(Program).Assembly,
                typeof(BusinessContainerExporter).Assembly,
                typeof(UIContainerExporter).Assembly,
                typeof(ExtensionContainerExporter).Assembly,
                typeof(ActivityContainerExporter).Assembly,
                typeof(MobileLessonsContainerExporter).Assembly
            };
            var currentCategory = EN.CommandOptions.GetStartupCategory(defaultValue: StartupCategory.Edit);
            var isDisplayStart = currentCategory == StartupCategory.Display;
            // This is the category opposite the started one.
            var currentCategoryNew = isDisplayStart ? StartupCategory.Edit : StartupCategory.Display;
            // Example: when started as Display, criticalNode is "Display", delayedNode is "Edit"
            // and currentCategoryNew is Edit. With the default Edit, the three values are
            // reversed.
            var criticalNode = isDisplayStart ? "Display" : "Edit";
            const string mainWindowNode = "MainWindow";
            const string uiNode = "UI";
            var delayedNode = isDisplayStart ? "Edit" : "Display";
            // The started category's tasks are followed by criticalNode. The other category's
            // tasks depend on criticalNode and are followed by delayedNode, so the second mode's
            // startup waits on the first.
            return new StartupManager(new StartupLogger(), configRepo, AppMonitor.HandleShutdownError)
                .ConfigAssemblies(assemblies)
                .UseCriticalNodes("Foundation", "CoreUI", uiNode, "StartupCompleted")
                .AddCriticalNodes(criticalNode, mainWindowNode, uiNode)
                .AddCriticalNodes(delayedNode, "StartupCompleted", mainWindowNode)
                .ForStartupTasksOfCategory(
                    currentCategory,
                    builder => builder.AddFollowTasks(criticalNode))
                .ForStartupTasksOfCategory(
                    currentCategoryNew,
                    builder => builder
                        .AddDependencies(criticalNode)
                        .AddFollowTasks(delayedNode))
                .SelectNodes(StartupCategory.Display | StartupCategory.Edit);
        }
    }
}

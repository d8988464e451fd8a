using Sytazo.Configurations.Core;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;
using System;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Cloud {
    /// <summary>
    /// Entry point of the cloud (tray) process: shows the splash, loads configuration, builds the
    /// startup manager off the UI thread and runs the single-instance WPF app.
    /// </summary>
    public static class Program {
        [STAThread]
        internal static int Main(string[] args) {
            AppMonitor.OnCloudStartup();
            SplashWindowHelper.ShowSplashWindow();

            var configPath = ConfigUtils.GetConfigFilePath();
            var configRepo = ConfigurationFactory.FromFile(configPath);
            var app = new App(Task.Run(() => BuildStartupManager(configRepo)));
            app.Exit += (_, _) => configRepo.SaveAsync(10).Wait();
            app.InitializeComponent();
            app.Run();
            return 0;
        }

        /// <summary>
        /// Builds the startup graph of the cloud tasks (category Api, and AssemblyApi shared with the
        /// shell) along the critical nodes.
        /// </summary>
        private static StartupManager BuildStartupManager(FileConfigurationRepo configRepo) {
            return new StartupManager(new StartupLogger(), configRepo, AppMonitor.HandleShutdownError)
                .ConfigAssemblies(typeof(Program).Assembly, typeof(BusinessContainerExporter).Assembly)
                .UseCriticalNodes("Foundation", "CoreUI", "UI", "StartupCompleted")
                .SelectNodes(StartupCategory.Api);
        }
    }
}

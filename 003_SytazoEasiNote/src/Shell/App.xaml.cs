/*
 * Holds the WPF startup sequence until the injected startup manager has finished running. The
 * constructor starts that work in the background and records it in a completion source, and
 * OnStartup waits on that source before base startup runs.
 */
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.Shell
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App
    {
        private readonly TaskCompletionSource<object?> _startupCompletionSource;

        public App(Task<StartupManager> startupManagerTask)
        {
            AppMonitor.OnConstructing();
            _startupCompletionSource = new TaskCompletionSource<object?>();
            // Started before InitializeComponent and not awaited: it awaits the manager off the UI
            // thread, runs it on the thread pool, then completes the source that OnStartup is
            // waiting on.
            OnStartupManagerInit(startupManagerTask);
            InitializeComponent();
            AppResourceHelper.SetLoaded();
            AppMonitor.OnConstructed();
        }

        private async void OnStartupManagerInit(Task<StartupManager> startupManagerTask)
        {
            var startupManager = await startupManagerTask.ConfigureAwait(false);
            await Task.Run(startupManager.Run);
            _startupCompletionSource.SetResult(null);
        }


        protected override async void OnStartup(StartupEventArgs e)
        {
            await _startupCompletionSource.Task;
            base.OnStartup(e);
        }


        protected override void OnExit(ExitEventArgs e)
        {
            AppMonitor.OnExited();
            base.OnExit(e);
        }

    }
}

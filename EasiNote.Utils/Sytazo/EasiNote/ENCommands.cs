/*
 * Defines program-wide commands as fixed ICommand instances that wrap delegates: one shuts
 * everything down through the container's notify provider, and the other logs and then minimizes
 * the main window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Sytazo.Composition;
using Sytazo.EasiNote.UI.Tray;
using Sytazo.IO;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序的全局命令
    /// </summary>
    public static class ENCommands
    {
        /// <summary>
        /// 退出整个程序（Cloud 与各 Shell）
        /// </summary>
        public static ICommand ExitWholeApplication { get; } = new ENCommand(_ => Container.Current.Get<INotifyProvider>().ShutdownAll());

        /// <summary>
        /// 把主窗口缩小到桌面（桌面模式），参数为桌面子模式
        /// </summary>
        public static ICommand MiniSizeWindow { get; } = new ENCommand(desktopSubMode =>
        {
            Log.Info($"[ENCommands] MiniSizeWindow {desktopSubMode}");
            // The desktop submode argument is only logged; the window is minimized whatever its
            // value.
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        });

        /// <summary>
        /// Minimal ICommand that runs its delegate with the given parameter.
        /// </summary>
        private sealed class ENCommand : ICommand
        {
            private readonly Action<object?> _execute;

            public ENCommand(Action<object?> execute) => _execute = execute;

            public event EventHandler? CanExecuteChanged
            {
                // Handlers are discarded because CanExecute never changes from true.
                add { }
                remove { }
            }

            public bool CanExecute(object? parameter) => true;

            public void Execute(object? parameter) => _execute(parameter);
        }
    }
}

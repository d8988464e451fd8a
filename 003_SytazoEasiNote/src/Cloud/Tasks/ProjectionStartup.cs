/*
 * Restores two projection flags from the startup cache, registers the projection API in the
 * container, and listens for USB key connections. After a connection it waits five seconds,
 * refreshes the projection cache and, on a projection device, registers raw HID input on the UI
 * thread through a hidden window. The static flag and lock make registration run only once until
 * it is undone. Recognized key presses reach OnProjectionKeyDown and are forwarded as JSON over
 * IPC to the newest client.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Sytazo.Composition;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Hardware.USB;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;
using Sytazo.EasiNote.Utils;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 投影USBKey启动任务
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        AfterTasks = "ContainerStartup;ENApiStartup",
        CriticalLevel = StartupCriticalLevel.Critical)]
    public class ProjectionStartup : StartupTask
    {
        private const int WM_INPUT = 0xff; // 255
        /// <summary>
        /// Delay in milliseconds between a USB connection and the device check, giving the system
        /// time to recognize the key.
        /// </summary>
        private const int WaitingUSBRecognizeTime = 5000;

        /// <inheritdoc/>
        protected override async Task RunAsync(IStartupContext context)
        {
            // Only "true" or "false", in any letter case, updates the cached flag. For example,
            // "TRUE" sets it to true, while an empty string or "yes" leaves the current value
            // untouched.
            string isProjectionCacheString = await context.ReadCacheAsync("ProjectionCache.IsProjection", "");
            if (!string.IsNullOrWhiteSpace(isProjectionCacheString))
            {
                if ("true".Equals(isProjectionCacheString, StringComparison.InvariantCultureIgnoreCase))
                {
                    ProjectionApi.UpdateIsProjectionCache(true);
                }
                else if ("false".Equals(isProjectionCacheString, StringComparison.InvariantCultureIgnoreCase))
                {
                    ProjectionApi.UpdateIsProjectionCache(false);
                }
            }
            string isLegacyProjectionCacheString = await context.ReadCacheAsync("ProjectionCache.IsLegacyProjection", "");
            if (!string.IsNullOrWhiteSpace(isLegacyProjectionCacheString))
            {
                if ("true".Equals(isLegacyProjectionCacheString, StringComparison.InvariantCultureIgnoreCase))
                {
                    ProjectionApi.UpdateIsLegacyProjectionCache(true);
                }
                else if ("false".Equals(isLegacyProjectionCacheString, StringComparison.InvariantCultureIgnoreCase))
                {
                    ProjectionApi.UpdateIsLegacyProjectionCache(false);
                }
            }

            // A factory that creates a new ProjectionApi on each resolve.
            Container.Current.Set<IProjection>(() => new ProjectionApi());
            var usbKeyer = Container.Current.Get<IUSBKey>();
            usbKeyer.UniversalConnectStateChanged += UsbKeyer_OnUniversalConnectStateChanged;
        }

        /// <summary>
        /// Shared by Register and Antiregister under _registerLocker. It is set even when HID
        /// registration fails, so no later call retries.
        /// </summary>
        private static bool _isRegister = false;
        private static readonly object _registerLocker = new object();

        internal static void Register(Window window)
        {
            lock (_registerLocker)
            {
                if (_isRegister)
                {
                    return;
                }
                // EnsureHandle creates the native window handle without showing the window, which
                // the raw input registration and the message hook both need.
                IntPtr handle = new WindowInteropHelper(window).EnsureHandle();
                if (InternalApi.Projection.RegistHIDInput(handle))
                {
                    var mainWindow = HwndSource.FromHwnd(handle);
                    mainWindow?.AddHook(WndProc);
                }
                InternalApi.Projection.ProjectionKeyDownEvent += OnProjectionKeyDown;

                _isRegister = true;
            }
        }

        private static void Antiregister(Window window)
        {
            lock (_registerLocker)
            {
                if (!_isRegister)
                {
                    return;
                }
                InternalApi.Projection.ProjectionKeyDownEvent -= OnProjectionKeyDown;
                IntPtr handle = new WindowInteropHelper(window).EnsureHandle();
                var mainWindow = HwndSource.FromHwnd(handle);
                mainWindow?.RemoveHook(WndProc);
                InternalApi.Projection.AntiRegistHIDInput(handle);

                _isRegister = false;
            }
        }

        /// <summary>
        /// Only connections trigger a check; disconnections are logged and otherwise ignored.
        /// </summary>
        private static void UsbKeyer_OnUniversalConnectStateChanged(object sender, USBStateChangedEventArgs e)
        {
            Log.Info($"[{nameof(ProjectionStartup)}] UniversalConnectStateChanged");
            if (e.IsConnect)
            {
                TryConnectProjectionDevice();
            }
        }

        /// <summary>
        /// This is an async void method, so exceptions from the check are caught and reported here
        /// instead of escaping. The delay comes before the try block.
        /// </summary>
        private static async void TryConnectProjectionDevice()
        {
            await Task.Delay(WaitingUSBRecognizeTime).ConfigureAwait(false);
            try
            {
                CheckAndConnectProjectionDevice();
            }
            catch (Exception e)
            {
                EN.CollectionEs.UnhandledReporter.ReportAsyncVoidException(e, nameof(TryConnectProjectionDevice));
            }
        }

        private static void CheckAndConnectProjectionDevice()
        {
            Log.Info($"[{nameof(ProjectionStartup)}] UsbKeyer Start check ProjectionDevice");
            // The cache is refreshed before asking IsProjectionDevice, so the answer reflects the
            // device that was just plugged in.
            ProjectionApi.UpdateProjectionCache();
            if (ProjectionApi.IsProjectionDevice())
            {
                Log.Info($"[{nameof(ProjectionStartup)}] UsbKeyer Connect IsProjectionDevice");
                // Register must run on the UI thread because it creates a window and hooks its
                // message loop.
                Application.Current.Dispatcher
                    .InvokeAsync(() => { Register(new Window()); });
            }
            else
            {
                Log.Info($"[{nameof(ProjectionStartup)}] UsbKeyer is not ProjectionDevice");
            }
        }

        /// <summary>
        /// Sends the command only to the newest connected client; with no client, the key press is
        /// logged and dropped.
        /// </summary>
        private static void OnProjectionKeyDown(object sender, ProjectionEventArgs e)
        {
            if (ClientManager.Instance.NewestClient != null)
            {
                string commandString = JsonConvert.SerializeObject(e.Command);
                Log.Info($"[{nameof(ProjectionStartup)}] SendIpcNotify " + commandString);
                ServerProxy.Instance.Notify(ClientManager.Instance.NewestClient, "ProjectionCommand", commandString);
            }
            else
            {
                Log.Info($"[{nameof(ProjectionStartup)}] OnProjectionKeyDown ClientManager.Instance.NewestClient is null");
            }
        }

        /// <summary>
        /// 处理HIDInput消息
        /// </summary>
        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_INPUT)
            {
                List<byte> hidInputEventArgs = InternalApi.Projection.GetRawInput(lParam);
                if (InternalApi.Projection.TryGetCommand(hidInputEventArgs, out var command, out var isKeyDown))
                {
                    Log.Info($"[{nameof(ProjectionStartup)}] {command}||{nameof(isKeyDown)}={isKeyDown}");
                    handled = true;
                }
            }

            return IntPtr.Zero;
        }
    }
}

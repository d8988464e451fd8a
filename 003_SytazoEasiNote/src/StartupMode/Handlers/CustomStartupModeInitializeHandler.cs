/*
 * Runs first in the startup handler chain and decides whether startup may go on. It records the
 * requested custom mode, or clears it when none is given, and returns false when the request
 * clashes with the mode already running. It also returns false when the app is older than a
 * requested minimum version, which stops every later handler. In the mode case it shows a modal
 * notice and leaves the current mode unchanged. In the version case it shows a notice and then
 * exits the whole application.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Business.Shell.StateManager.StableState;
using static Sytazo.EasiNote.Cloud.CloudApi;
using Sytazo.EasiNote.Customs.FeatureControllers.EvidenceData;
using Sytazo.EasiNote.Customs.Properties;
using Sytazo.GurnetUI.Controls;
using Sytazo.GurnetUI.EasiNote;
using Sytazo.IO;
using Sytazo.Windows.Localization;

namespace Sytazo.EasiNote.StartupMode.Handlers
{
    /// <summary>
    /// 配置模式 StartupModeHandler 初始化
    /// </summary>
    internal class CustomStartupModeInitializeHandler : IStartupModeHandler
    {
        /// <summary>
        /// Returning false here ends StartupModeHandlerChain.Handle, so the two rejection branches
        /// also block all mode and extension-command handlers that follow.
        /// </summary>
        public async Task<bool> Handler(StartupModeContext context)
        {
            if (string.IsNullOrEmpty(context.Options.CustomMode))
            {
                CustomStartupModeData.CustomStartupMode = string.Empty;
            }
            else
            {
                // The clash check uses the untrimmed mode string, while the value stored below is
                // trimmed.
                if (IsMutexWithCurrent(context.Options.CustomMode))
                {
                    Log.Warn($"当前正在其它模式，不支持另外的启动方式。" +
                             $"当前模式:{CustomStartupModeData.CustomStartupMode}; " +
                             $"启动模式：{context.Options.CustomMode}");

                    var messageViewModel = new GurnetMessageViewModel
                    {
                        Title = Lang.Get("Lang.Notification.CustomModeNotMatch"),
                        Layout = PromptBoxLayout.VerticalSingle
                    };
                    await EN.Notification.ShowMessageModalWindowAsync(messageViewModel);
                    return false;
                }

                CustomStartupModeData.CustomStartupMode = context.Options.CustomMode.Trim();

                if (!string.IsNullOrWhiteSpace(CustomStartupModeData.CustomStartupMode))
                {
                    ServerProxy.Instance.Broadcast("StableProgressInfo", ProcessStableState.GetProcessStableState());
                }
            }

            if (!string.IsNullOrEmpty(context.Options.MinVersion))
            {
                var currentVersion = AppInfoExtension.GetAppVersionKey();
                // A MinVersion that is not an integer is ignored and startup goes on. For example,
                // with MinVersion "20" and a current key of 19, the notice is shown and false is
                // returned.
                if (int.TryParse(context.Options.MinVersion, out var requestMinVersion) && currentVersion < requestMinVersion)
                {
                    try
                    {
                        Log.Warn($"当前版本过低，要求的最低版本 {requestMinVersion}; 当前版本：{currentVersion}");
                        SplashWindowHelper.HideSplashWindow();
                        var messageViewModel = new GurnetMessageViewModel
                        {
                            Title = Lang.Get("Lang.Notification.RequestHigherVersion"),
                            Layout = PromptBoxLayout.VerticalSingle
                        };
                        await EN.Notification.ShowMessageModalWindowAsync(messageViewModel);
                    }
                    finally
                    {
                        // Scheduled in finally so the exit still happens if showing the modal
                        // window throws. The loop polls every 100 ms until the tray icon reports
                        // it is initialized, and only then runs the exit command; the task is not
                        // awaited.
                        _ = Task.Run(async () =>
                        {
                            // 等待通知托盘初始化工作结束
                            while (!NotifyIconProvider.IsDelayInitialized)
                            {
                                await Task.Delay(100);
                            }
                            ENCommands.ExitWholeApplication.Execute(null);
                        });
                    }
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only the Bravalio mode excludes other modes.
        /// </summary>
        private bool IsMutexCustomMode()
        {
            return CustomStartupModeData.IsBravalioMode;
        }

        /// <summary>
        /// 判断新打开的模式与 当前的 CustomMode 是否会互斥
        /// </summary>
        /// <param name="newMode">新打开的模式</param>
        /// <returns>true 表示 互斥；false 表示互不影响。</returns>
        private bool IsMutexWithCurrent(string newMode)
        {
            // 没有打开任何的模式，则肯定不互斥
            if (string.IsNullOrWhiteSpace(CustomStartupModeData.CustomStartupMode))
            {
                return false;
            }

            // 如果先后打开的模式是一样的，则不互斥
            if (newMode.IsEqualIgnoreCase(CustomStartupModeData.CustomStartupMode))
            {
                return false;
            }

            // With no current mode, or the same mode again in any case, there is no clash.
            // Otherwise, when IsCompatible has an answer the result is its negation. Example:
            // current "BravalioDisplay" with IsBravalioMode true and new "Login" gives
            // IsCompatible false, so this returns true. When IsCompatible returns null, only a new
            // mode from the three Bravalio names clashes.
            var ret = IsCompatible(newMode);
            if (ret != null)
            {
                return !ret.Value;
            }

            // 如果之前打开的模式不在 互斥名单里面，则判断当前模式是否在互斥名单里面
            return newMode.IsEqualIgnoreCase("BravalioEditing")
                   || newMode.IsEqualIgnoreCase("BravalioCourseEditing")
                   || newMode.IsEqualIgnoreCase("BravalioDisplay");
        }

        /// <summary>
        /// 是否存在兼容性情况
        /// 只能存在2中模式中有意义
        /// </summary>
        /// <param name="newMode">新打开的模式</param>
        /// <returns>null 表示无意义; true 表示兼容; false 表示不兼容</returns>
        private bool? IsCompatible(string newMode)
        {
            // While in Bravalio mode, only the three Bravalio modes are accepted, compared ignoring
            // case.
            if (CustomStartupModeData.IsBravalioMode)
            {
                // Returns null outside Bravalio mode so that the caller falls back to its own name
                // check.
                return newMode.IsEqualIgnoreCase("BravalioEditing")
                       || newMode.IsEqualIgnoreCase("BravalioCourseEditing")
                       || newMode.IsEqualIgnoreCase("BravalioDisplay");
            }

            return null;
        }
    }
}

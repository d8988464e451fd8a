/*
 * Shows the startup splash image and later closes it. ShowSplashWindow uses a banner from the
 * user's application-data folder when the activity-image feature allows it and the file exists;
 * otherwise it uses the default image beside the application. HideSplashWindow closes the splash
 * on the UI dispatcher. The two share _splashScreen and _requestClose, so if a hide request
 * arrives before the show, the show closes the new screen at once instead of displaying it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.Windows.Media;
using SplashScreen = Sytazo.Windows.Media.SplashScreen;

namespace Sytazo.EasiNote;

/// <summary>
/// SplashWindow的帮助类
/// </summary>
static class SplashWindowHelper
{
    /// <summary>
    /// 展示归畴窗体
    /// </summary>
    public static void ShowSplashWindow()
    {
        // Any exception here is swallowed, and startup continues without a splash.
        try
        {
            var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var setupInformationPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            var bannerImagePath = Path.Combine(appDataPath, @"velsatec\EasiNote5\Resources\Banner\Banner.png");
            var defaultCustomSplashPath = Path.Combine(setupInformationPath, @"Resources\Startup\SplashScreen.png");
            if (FeatureEntryControllerFactory.OperationsFeatureEntryController.IsActivityStartupImageAvailable &&
                File.Exists(bannerImagePath))
            {
                defaultCustomSplashPath = bannerImagePath;
            }

            _splashScreen = new SplashScreen(new FileInfo(defaultCustomSplashPath));
            if (_requestClose) _splashScreen.Close();
            else _splashScreen.Show();
        }
        catch (Exception)
        {
            // ignore
        }
    }

    /// <summary>
    /// 隐藏归畴窗体
    /// </summary>
    public static void HideSplashWindow()
    {
        // Does nothing when no Application exists yet. The main window is activated before the
        // splash closes so it comes to the front.
        Application.Current?.Dispatcher.InvokeAsync(() =>
        {
            if (_splashScreen != null)
            {
                var mainWindow = Application.Current.MainWindow;
                if (mainWindow?.Visibility == Visibility.Visible)
                {
                    mainWindow.Activate();
                }

                _splashScreen?.Close();
                _splashScreen = null;
            }

            // This is set even when no splash exists yet, which is what makes a later show close
            // at once.
            _requestClose = true;
        });
    }

    [Conditional("禁止输出")]
    private static void Log(string str)
    {
        Sytazo.IO.Log.Info("[SplashWindow] " + str);
    }

    private static SplashScreen _splashScreen;
    private static bool _requestClose;
}

/*
 * Starts the WPF app only when command-line arguments are given. It loads YAML text from the
 * Locations folder under the application base and picks English or Chinese from a feature flag. On
 * exit it launches DeleteSelf.bat from the assembly directory as a hidden process.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Sytazo.BrineNex;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.Windows.Localization;

namespace NsisHelper
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            if (!e.Args.Any())
            {
                // Environment.Exit ends the process here, so with no arguments neither the
                // language setup nor base startup runs.
                Environment.Exit(0);
            }

            InitLanguage();

            base.OnStartup(e);
        }

        private static void InitLanguage()
        {
            ILanguageSource source = new YamlLanguageSource(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Locations"));
            Lang.Sources.Add(source);

            bool isEnglish = FeatureEntryControllerFactory.OperationsFeatureEntryController.IsEnglishUninstallView;
            Lang.Default = isEnglish ? new CultureInfo("en-US") : new CultureInfo("zh-CHS");
            Lang.Current = isEnglish ? new CultureInfo("en-US") : new CultureInfo("zh-CHS");

            // When a key is missing from the default language, the key text itself is shown
            // instead.
            Lang.DefaultLanguageKeyNotFound += (sender, args) => args.Key;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            var processDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var batFilePath = Path.Combine(processDirectory, "DeleteSelf.bat");
            var process = new ProcessStartInfo
            {
                FileName = batFilePath,
                WindowStyle = ProcessWindowStyle.Hidden,
                UseShellExecute = true,
                CreateNoWindow = true
            };
            // The process is not waited on, so the app can finish exiting while the script runs.
            Process.Start(process);
            base.OnExit(e);
        }
    }
}

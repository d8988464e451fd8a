/*
 * Initializes the Myou service with an app key chosen by hardware type and installs a getter that
 * summarizes the current user, document and version for error reports. Crash events are forwarded
 * to the diagnosis reporter. Cached data is posted twenty seconds later through a fire-and-forget
 * continuation, so RunAsync does not wait for it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Sytazo.DotNet.DataCollection.Model;
using Sytazo.EasiNote.Customs;
using Sytazo.EasiNote.EsReporter;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.Essential | StartupCategory.MyouAndAnalytics,
    BeforeTasks = StartupTask.TaskNames_StartupCompleted, AfterTasks = "ENApiStartup",
        CriticalLevel = StartupCriticalLevel.Exception)]
    internal sealed class MyouStartup : StartupTask
    {
        public const string MyouMonitorKey = "<MYOU_MONITOR_KEY>";

        protected override Task RunAsync(IStartupContext context)
        {
            // IWB hardware passes the IWB app key; all other hardware passes the regular app key.
            if (HardwareRecognizer.IsIwb)
            {
                string iwbAppKey = CustomEdition.Current.Info.MyouIwbAppKey;
                Myou.MyouService.Init(EN.Info.ProductName, EN.Info.Version, iwbAppKey, MyouMonitorKey, true);
            }
            else
            {
                string debugAppKey = CustomEdition.Current.Info.MyouDebugAppKey;
                string appKey = CustomEdition.Current.Info.MyouAppKey;
                Myou.MyouService.Init(EN.Info.ProductName, EN.Info.Version, appKey, MyouMonitorKey, true);
            }

            Func<string> summaryGetter = BuildErrorSummaryGetter();
            Myou.MyouService.SetErrorSummaryGetter(summaryGetter);

            Myou.MyouService.Crashed += MyouService_Crashed;
            _ = Task.Delay(TimeSpan.FromSeconds(20)).ContinueWith(_ => Myou.MyouService.PostCacheDataAsync());

            return base.RunAsync(context);
        }

        private static Func<string> BuildErrorSummaryGetter()
        {
            // Evaluated on each invocation, not at startup, so it reads the account and document
            // at that moment. It yields text shaped like
            // user=<id>(<nickname>);document=<name>;version=<version>(<git>);, and any exception
            // while reading returns the fixed failure text.
            return () =>
            {
                // 获取运行时的上下文。
                try
                {
                    string user = $"user={EN.Account.CurrentUserResourceId}({EN.Account.CurrentUserNickname});";
                    string document = "document=" + EN.Document.DocumentName + ";";
                    string version = $"version={EN.Info.Version}({EN.Info["Git"]});";
                    return user + document + version;
                }
                catch (Exception)
                {
                    return "failed to get summary";
                }
            };
        }

        private static void MyouService_Crashed(object sender, Myou.CrashEventArgs e)
        {
            // A null CrashInfoList becomes an empty message; a list holding "a" and "b" becomes
            // "a; b".
            string crashInfos = string.Join("; ", e.CrashInfoList ?? new List<string>());
            EN.CollectionEs.Diagnosis.Report(new LogData()
            {
                DataType1 = "Myou",
                DataType2 = $"{nameof(MyouService_Crashed)}",
                Message = crashInfos,
            });
        }
    }
}

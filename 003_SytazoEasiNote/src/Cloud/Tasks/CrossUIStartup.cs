/*
 * Overrides the default Language metadata of FrameworkElement with the current culture's IETF tag.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Markup;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// 在 UI 线程上让 Cloud 的所有界面按系统的区域格式显示数字与日期（WPF 默认为 en-US）
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, Scheduler = StartupScheduler.YieldLast,
    AfterTasks = "Foundation", BeforeTasks = "CoreUI")]
public sealed class CrossUIStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // OverrideMetadata for the same type may run only once per process; a second call throws.
        // With a zh-CN culture, the tag passed is "zh-CN".
        FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
            new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        return CompletedTask;
    }
}

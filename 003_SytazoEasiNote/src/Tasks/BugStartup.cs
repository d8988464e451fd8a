/*
 * Runs before the UI tasks and touches two WPF types. Reading ContentPresenter.ContentProperty
 * forces ContentPresenter's static initialization, and creating a RadioButton initializes that
 * type too; IsChecked is set only in design mode.
 */
using Sytazo.EasiNote.Startup.Core;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 没有关系的项目，一些临时用来处理BUG的代码
/// </summary>
[StartupTask(Categories = StartupCategory.UI,
    BeforeTaskList = new[] { "UI", nameof(StartupTaskInfo.CefBrowserAsyncStartup) },
    CriticalLevel = StartupCriticalLevel.Lowest,
    Scheduler = StartupScheduler.BeforeTasksStarted)]
internal sealed class BugStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        HandleContentPresenterBug();
        HandleRadioButtonBug();

        return CompletedTask;
    }

    static void HandleContentPresenterBug()
    {
        RefersObject(ContentPresenter.ContentProperty);
    }

    // NoInlining keeps this empty method as a real call, so the field read used for its argument
    // stays in place.
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void RefersObject(object c)
    {
    }

    static void HandleRadioButtonBug()
    {
        var dummy = new RadioButton();
        if (DesignerProperties.GetIsInDesignMode(dummy))
        {
            dummy.IsChecked = true;
        }
    }
}

/*
 * Closes every running Display client whose sub-mode differs from the requested one; clients in
 * the matching sub-mode keep running.
 */
using Sytazo.EasiNote.Business;

namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// 多屏时 Cloud 只在后台运行（CloudOnly）的子模式切换：另一个子模式的授课 Shell 先关闭，再由新的子模式启动
/// </summary>
internal static class MultiScreensCloudStartup
{
    public static void HandleSubMode(string subMode)
    {
        foreach (var (process, runningSubMode) in ClientCreator.GetRunningClients(AppMode.Display))
        {
            if (runningSubMode != subMode)
            {
                // Only asks the process to close and does not wait for it to exit.
                process.CloseMainWindow();
            }
        }
    }
}

namespace Sytazo.EasiNote.Extensions.EasiNote5C
{
    /// <summary>
    /// Cloud 只在后台运行（CloudOnly）时的子模式：有子模式时在指定的显示器上启动该子模式的授课 Shell
    /// </summary>
    public static class EasiNote5CCloudModeHandler
    {
        public static void HandleSubmode(string subMode, string? displayWindowInitMonitorInfo)
        {
            if (!string.IsNullOrEmpty(subMode))
            {
                Business.ClientCreator.StartShell(AppMode.Display, subMode, false, null,
                    string.IsNullOrEmpty(displayWindowInitMonitorInfo) ? new string[0] : new[] { "--DisplayWindowInitMonitorInfo", displayWindowInitMonitorInfo });
            }
        }
    }
}

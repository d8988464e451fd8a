/*
 * Forwards a cloud-only submode to the duplex server to activate or start a display shell.
 */
namespace Sytazo.EasiNote.Extensions.EasiNote5C
{
    /// <summary>
    /// Cloud 只在后台运行（CloudOnly）时的子模式：有子模式时用该子模式运行中（或预先启动）的授课 Shell，没有时在指定的显示器上启动一个
    /// </summary>
    public static class EasiNote5CCloudModeHandler
    {
        public static async Task HandleSubmode(string subMode, string? displayWindowInitMonitorInfo)
        {
            // An empty or null submode does nothing.
            if (!string.IsNullOrEmpty(subMode))
            {
                // With monitor info "X", the extra arguments become
                // ["--DisplayWindowInitMonitorInfo", "X"]; without it, an empty array is passed.
                await Business.DuplexInstance.Server.ServerOperator.ActiveOrNewDisplay(subMode,
                    string.IsNullOrEmpty(displayWindowInitMonitorInfo) ? new string[0] : new[] { "--DisplayWindowInitMonitorInfo", displayWindowInitMonitorInfo });
            }
        }
    }
}

namespace Sytazo.Net.WebServices.Monitors
{
    /// <summary>
    /// 向接口监控提供响应体中的业务码与消息；业务失败时由 <see cref="WebService"/> 记录到日志
    /// </summary>
    public interface IApiMonitorResponse
    {
        int MonitorCode { get; }

        string? MonitorMsg { get; }
    }
}

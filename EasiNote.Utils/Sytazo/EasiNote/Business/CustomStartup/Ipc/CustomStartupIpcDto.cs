namespace Sytazo.EasiNote.Business.CustomStartup.Ipc
{
    /// <summary>
    /// Shell 向 Cloud 要的定制启动信息（Cloud 的启动参数）
    /// </summary>
    public class CustomStartupIpcDto
    {
        /// <summary>
        /// Shell 向 Cloud 要定制启动信息的请求 Id
        /// </summary>
        public const string AskCustomStartupInfoKey = "CustomStartupIpcKeys_AskCustomStartupInfo";

        /// <summary>
        /// 第三方平台启动 Cloud 时给的令牌（--ThirdToken）
        /// </summary>
        public string? ThirdToken { get; set; }
    }
}

namespace Sytazo.EasiNote.Business.DuplexInstance.EasiServerIpc.ClientManage
{
    /// <summary>
    /// 本进程在进程间连接中的客户端信息
    /// </summary>
    public class EasiClientInfoBuilder
    {
        /// <summary>
        /// 客户端 Id；Shell 中为其到 Cloud 的连接的 Id
        /// </summary>
        public string? ClientId { get; set; }
    }
}

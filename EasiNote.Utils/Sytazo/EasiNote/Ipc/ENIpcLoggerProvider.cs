namespace Sytazo.EasiNote.Ipc
{
    /// <summary>
    /// 进程间通讯的日志，启动时登记到容器
    /// </summary>
    public interface IENIpcLoggerProvider
    {
    }

    /// <summary>
    /// 进程间通讯写到程序日志（<see cref="Sytazo.IO.Log"/>）中
    /// </summary>
    public class ENIpcLoggerProvider : IENIpcLoggerProvider
    {
    }
}

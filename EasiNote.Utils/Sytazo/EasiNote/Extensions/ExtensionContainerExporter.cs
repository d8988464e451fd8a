namespace Sytazo.EasiNote.Extensions
{
    /// <summary>
    /// 把扩展模块的服务导出到容器；它所在的程序集由 Shell 的启动管理器读取启动任务
    /// </summary>
    public class ExtensionContainerExporter
    {
    }
}

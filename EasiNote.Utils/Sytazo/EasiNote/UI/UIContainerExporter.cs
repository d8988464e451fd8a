namespace Sytazo.EasiNote.UI
{
    /// <summary>
    /// 把界面模块的服务导出到容器；它所在的程序集由 Shell 的启动管理器读取启动任务
    /// </summary>
    public class UIContainerExporter
    {
    }
}

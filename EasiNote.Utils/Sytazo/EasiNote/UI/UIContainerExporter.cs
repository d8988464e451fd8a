namespace Sytazo.EasiNote.UI
{
    /// <summary>
    /// 把界面模块的服务导出到容器；它所在的程序集由 Shell 的启动管理器读取启动任务
    /// </summary>
    public class UIContainerExporter
    {
        /// <summary>
        /// 导出此模块的服务：它们都由 EN API 的启动任务登记，这里没有另外要导出的
        /// </summary>
        public void ExportDependencies()
        {
        }
    }
}

using System;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序的生命周期：主窗口就绪与当前模式
    /// </summary>
    public interface IAppLifeCycle
    {
        /// <summary>
        /// 第一个主窗口显示完成之后
        /// </summary>
        event EventHandler Ready;

        /// <summary>
        /// 是否已引发 <see cref="Ready"/>
        /// </summary>
        bool IsReady { get; }

        /// <summary>
        /// 当前的模式（编辑或授课）
        /// </summary>
        AppMode CurrentMode { get; }
    }

    /// <summary>
    /// 程序的启动流程
    /// </summary>
    public interface IAppWorkflow
    {
        /// <summary>
        /// 按启动参数显示主窗口
        /// </summary>
        void Launch();
    }

    /// <summary>
    /// 授课结束的事件参数
    /// </summary>
    public class DisplayStopEventArgs : EventArgs
    {
        public DisplayStopEventArgs(bool isExiting)
        {
            IsExiting = isExiting;
        }

        /// <summary>
        /// 是否因为程序退出而结束授课
        /// </summary>
        public bool IsExiting { get; }
    }
}

using System;
using System.Collections.Generic;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 投影设备（旧款会议平板上的 HID 设备）：其按键以原始输入发给窗口
    /// </summary>
    public interface IProjection
    {
        /// <summary>
        /// 投影设备的按键按下
        /// </summary>
        event EventHandler<ProjectionEventArgs> ProjectionKeyDownEvent;

        /// <summary>
        /// 让窗口接收投影设备的原始输入；没有设备时返回 false
        /// </summary>
        bool RegistHIDInput(IntPtr windowHandle);

        void AntiRegistHIDInput(IntPtr windowHandle);

        /// <summary>
        /// 读取一条原始输入（WM_INPUT 的 lParam）的数据
        /// </summary>
        List<byte> GetRawInput(IntPtr lParam);

        /// <summary>
        /// 从原始输入中读出投影命令
        /// </summary>
        bool TryGetCommand(List<byte> input, out ProjectionCommand command, out bool isKeyDown);
    }

    /// <summary>
    /// 投影设备的命令
    /// </summary>
    public enum ProjectionCommand
    {
        None,
        PageUp,
        PageDown,
        Start,
        Stop,
    }

    public class ProjectionEventArgs : EventArgs
    {
        public ProjectionEventArgs(ProjectionCommand command)
        {
            Command = command;
        }

        public ProjectionCommand Command { get; }
    }
}

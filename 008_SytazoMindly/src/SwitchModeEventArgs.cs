/*
 * Event data carrying one node index, fixed when the args are created.
 */
using System;

namespace Sytazo.Mindly;
/// <summary>
/// 切换模式事件参数
/// </summary>
public class SwitchModeEventArgs : EventArgs
{
    /// <summary>
    /// 节点索引
    /// </summary>
    private readonly int nodeIndex;
    public int NodeIndex => nodeIndex;
    public SwitchModeEventArgs(int index)
    {
        nodeIndex = index;
    }
}

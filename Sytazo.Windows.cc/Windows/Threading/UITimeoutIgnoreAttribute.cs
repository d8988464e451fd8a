using System;

namespace Sytazo.Windows.Threading
{
    /// <summary>
    /// 标记一个方法在 UI 线程上可以长时间运行，卡顿检测不把它当作界面卡死
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class UITimeoutIgnoreAttribute : Attribute
    {
    }
}

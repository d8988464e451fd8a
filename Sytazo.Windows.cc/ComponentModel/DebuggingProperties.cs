/*
 * A process-wide flag that stays false until SetIsDebug is called; only that method can change it.
 */
namespace Sytazo.ComponentModel
{
    /// <summary>
    /// 程序是否以调试方式运行；入口在启动时设置
    /// </summary>
    public static class DebuggingProperties
    {
        public static bool IsDebug { get; private set; }

        public static void SetIsDebug(bool isDebug) => IsDebug = isDebug;
    }
}

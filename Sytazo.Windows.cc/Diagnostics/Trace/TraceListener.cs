/*
 * Holds one listener in a static field. Assigning a non-null listener first calls Changing on the
 * current one, even if it is the same instance. Assigning null clears it without any notice.
 */
namespace Sytazo.Diagnostics.Trace
{
    /// <summary>
    /// 程序当前的追踪接收者
    /// </summary>
    public static class TraceListener
    {
        private static ITracerListener? _instance;

        /// <summary>
        /// 替换时先通知原来的接收者
        /// </summary>
        public static ITracerListener? Instance
        {
            get => _instance;
            set
            {
                if (value != null)
                {
                    _instance?.Changing(value);
                }

                _instance = value;
            }
        }
    }
}

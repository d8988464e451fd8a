/*
 * Off is 0 and is therefore the default value; Debug is the largest.
 */
namespace Sytazo.Diagnostics.Trace
{
    /// <summary>
    /// 追踪的级别，越小越严重
    /// </summary>
    public enum TraceLevel
    {
        Off,
        Error,
        Warning,
        Info,
        Debug,
    }
}

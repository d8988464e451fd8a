/*
 * Error levels for reports; their underlying values run 0 to 3 in declared order.
 */
namespace Sytazo.EasiNote
{
    /// <summary>
    /// 上报的错误的级别
    /// </summary>
    public enum ErrorLevel
    {
        Business,
        Error,
        Major,
        Fatal,
    }
}

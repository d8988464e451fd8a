using System;

namespace Calnelio.Live.Api;

/// <summary>
/// 处理直播中的时间
/// </summary>
public class LiveTimeHelper
{
    /// <summary>
    /// The Unspecified-kind epoch is treated as UTC and converted, so the local epoch already
    /// carries the machine's UTC offset.
    /// </summary>
    private static DateTime _localTime1970 = new DateTime(1970, 1, 1).ToLocalTime();
    
    /// <summary>
    /// 获取当前时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetTimeStamp()
    {
        DateTime time = DateTime.Now;
        time = time.ToLocalTime();
        // Both values are local, so the offset cancels and the result is Unix milliseconds; 10,000
        // ticks make one millisecond, so 15,000,000 ticks give 1,500 ms.
        return (time.Ticks - _localTime1970.Ticks) / 10000;
    }

    /// <summary>
    /// Expects a local-time DateTime; a UTC value comes out shifted by the machine's offset.
    /// </summary>
    public static long GetTimeStamp(DateTime dateTime)
    {
        return (dateTime.Ticks - _localTime1970.Ticks) / 10000;
    }
}

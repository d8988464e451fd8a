using System;

namespace Calnelio.Live.Api;

/// <summary>
/// 处理直播中的时间
/// </summary>
public class LiveTimeHelper
{
    /// <summary>
    /// 获取当前时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetTimeStamp()
    {
        DateTime time = DateTime.Now;
        time = time.ToUniversalTime();
        // Both values are UTC, so no offset enters and the result is Unix milliseconds; 10,000
        // ticks make one millisecond, so 15,000,000 ticks give 1,500 ms.
        return (time.Ticks - DateTime.UnixEpoch.Ticks) / 10000;
    }

    /// <summary>
    /// A DateTime of Unspecified kind is taken as local time.
    /// </summary>
    public static long GetTimeStamp(DateTime dateTime)
    {
        return (dateTime.ToUniversalTime().Ticks - DateTime.UnixEpoch.Ticks) / 10000;
    }
}

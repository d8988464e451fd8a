namespace Sytazo.EasiNote
{
    /// <summary>
    /// 触发课件同步的原因
    /// </summary>
    public enum SyncTrigger
    {
        Unknown,
    }
}

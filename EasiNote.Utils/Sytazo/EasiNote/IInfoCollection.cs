namespace Sytazo.EasiNote
{
    /// <summary>
    /// 数据收集（统计上报），实现在启动时设置到 <see cref="EN.Collection"/>
    /// </summary>
    public interface IInfoCollection
    {
    }
}

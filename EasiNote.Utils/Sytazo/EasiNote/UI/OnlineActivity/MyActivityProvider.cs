namespace Sytazo.EasiNote.UI.OnlineActivity
{
    /// <summary>
    /// 我的在线活动，启动时登记到容器
    /// </summary>
    public interface IMyActivityProvider
    {
    }

    /// <summary>
    /// Has no members, because the interface declares none.
    /// </summary>
    public class MyActivityProvider : IMyActivityProvider
    {
    }
}

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片展示发给宿主的进程间通知；宿主实现它并登记到 <see cref="Sytazo.Composition.Container.Current"/>
    /// </summary>
    public interface IPhotoShowsNotify
    {
        /// <summary>
        /// 从图片展示发出通知的一端
        /// </summary>
        IPhotoShowsNotifier NotifyFromPhotoShows { get; }
    }

    /// <summary>
    /// 发出进程间通知
    /// </summary>
    public interface IPhotoShowsNotifier
    {
        /// <summary>
        /// 发出名为 <paramref name="name"/> 的通知，带上 <paramref name="data"/>
        /// </summary>
        void Notify(string name, object data);
    }
}

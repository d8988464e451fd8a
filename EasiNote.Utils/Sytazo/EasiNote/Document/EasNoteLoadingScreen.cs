namespace Sytazo.EasiNote.Document
{
    /// <summary>
    /// 打开课件时的加载页
    /// </summary>
    public interface IENLoadingScreen
    {
    }

    /// <summary>
    /// 加载页的进度
    /// </summary>
    public interface IENLoadingScreenProgress
    {
    }

    /// <summary>
    /// 黑板模式的加载页：显示与进度由同一个对象提供
    /// </summary>
    public class EasNoteLoadingScreen : IENLoadingScreen, IENLoadingScreenProgress
    {
    }
}

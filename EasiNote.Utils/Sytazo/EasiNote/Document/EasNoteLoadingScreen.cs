namespace Sytazo.EasiNote.Document
{
    /// <summary>
    /// 打开课件时的加载页
    /// </summary>
    public interface IENLoadingScreen
    {
        bool IsShowing { get; }
    }

    /// <summary>
    /// 加载页的进度
    /// </summary>
    public interface IENLoadingScreenProgress
    {
        double Progress { get; }
    }

    /// <summary>
    /// 黑板模式的加载页：显示与进度由同一个对象提供
    /// </summary>
    public class EasNoteLoadingScreen : IENLoadingScreen, IENLoadingScreenProgress
    {
        public bool IsShowing { get; private set; }

        public double Progress { get; private set; }

        public void Show() => IsShowing = true;

        public void Report(double progress) => Progress = progress;

        public void Hide()
        {
            IsShowing = false;
            Progress = 0;
        }
    }
}

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 白板的剪贴板（复制、粘贴元素），启动时登记到容器
    /// </summary>
    public interface IClipboard
    {
    }
}

using System.Windows.Forms;

namespace Sytazo.EasiNote.Utils;

/// <summary>
/// 文件相关的辅助方法
/// </summary>
public static partial class FileUtil
{
    /// <summary>
    /// 选择图片文件的对话框
    /// </summary>
    public static OpenFileDialog GetOpenBitmapImageDialog() => new()
    {
        Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif",
        CheckFileExists = true,
    };
}

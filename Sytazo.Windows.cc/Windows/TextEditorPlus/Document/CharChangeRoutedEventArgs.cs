using System.Windows;

namespace Sytazo.Windows.TextEditorPlus.Document
{
    /// <summary>
    /// 文档中的字符改变的事件参数
    /// </summary>
    public class CharChangeRoutedEventArgs : RoutedEventArgs
    {
    }
}

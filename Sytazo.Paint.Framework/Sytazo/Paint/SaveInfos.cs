// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Paint
{
    [SaveInfoContract("SlideLayout", Description = "页面布局")]
    public class SlideLayoutSaveInfo : SaveInfo { }

    [SaveInfoContract("Layout", Description = "布局")]
    public class LayoutSaveInfo : SaveInfo { }

    /// <summary>
    /// Unlike its neighbours, this class has no SaveInfo suffix; files still know it only as
    /// "PlaceholderMap".
    /// </summary>
    [SaveInfoContract("PlaceholderMap")]
    public class PlaceholderMap : SaveInfo { }
}

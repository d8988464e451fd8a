namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// 网页请求切换云课堂标签页的信息，原样交给云课堂的实现
/// </summary>
public class SwitchTabItemInfo
{
}

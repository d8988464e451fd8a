namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// 云课堂的客户端能力，由程序在启动时登记到容器
/// </summary>
public interface IClassroomCloudProvider
{
    /// <summary>
    /// 保存课堂二维码图片
    /// </summary>
    /// <param name="base64">图片的 base64 文本</param>
    void SaveQrImage(string base64);

    /// <summary>
    /// 切换网页的标签
    /// </summary>
    void SwitchTabItem(SwitchTabItemInfo switchTabItemInfo);
}

/*
 * Cloud classroom provider that forwards tab switches to the web provider and saves classroom QR
 * codes as PNG files; a static hook opens live windows when the web page requests one.
 */
using System;
using System.IO;
using Calnelio.Live.Api;
using Sytazo.Composition;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.UI.CloudClassroom.Web;

namespace Sytazo.EasiNote.UI.CloudClassroom;

/// <summary>
/// Cloud 中的云课堂：网页要开课时以直播管理打开音频或视频课堂窗口，课堂的请求转给网页
/// </summary>
public sealed class CalnelioCloudProvider : IClassroomCloudProvider
{
    private readonly IWebClassroomProvider _webClassroomProvider;

    public CalnelioCloudProvider(IWebClassroomProvider webClassroomProvider, ILiveRoomManager liveRoomManager)
    {
        _webClassroomProvider = webClassroomProvider;
    }

    /// <summary>
    /// 网页每次请求开课，以容器中的直播管理打开一个音频或视频课堂窗口。只订阅一次，与获取了几个云课堂无关
    /// </summary>
    public static void OpenLiveRoomsOnRequest(IWebClassroomProvider webClassroomProvider)
    {
        webClassroomProvider.LiveRoomRequested += (_, e) =>
        {
            // Resolved per request, so ILiveRoomManager need only be registered when a request
            // arrives; each call of this method adds one more handler.
            var liveRoomManager = Container.Current.Get<ILiveRoomManager>();
            if (e.IsVideo)
            {
                liveRoomManager.OpenVideoLiveWindow(e.ClassId, e.ExtensionInfo);
            }
            else
            {
                liveRoomManager.OpenAudioLiveWindow(e.ClassId, e.ExtensionInfo);
            }
        };
    }

    /// <summary>
    /// 课堂的二维码保存到“图片”文件夹
    /// </summary>
    public void SaveQrImage(string base64)
    {
        var folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        Directory.CreateDirectory(folder);
        // Names carry the time to the second, so two saves in one second overwrite each other;
        // invalid base64 throws FormatException before any file is written.
        File.WriteAllBytes(Path.Combine(folder, $"Classroom QR {DateTime.Now:yyyyMMdd-HHmmss}.png"), Convert.FromBase64String(base64));
    }

    public void SwitchTabItem(SwitchTabItemInfo switchTabItemInfo) => _webClassroomProvider.SwitchTabItem(switchTabItemInfo);
}

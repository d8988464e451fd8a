/*
 * Passes requests between the classroom web page and the app. RequestLiveRoom turns a page
 * callback into a LiveRoomRequested event carrying the class id, the video flag and extension
 * info. SwitchTabItem only records the latest tab for CurrentTabItem.
 */
using System;
using Sytazo.EasiNote.Cloud;

namespace Sytazo.EasiNote.UI.CloudClassroom.Web
{
    /// <summary>
    /// 云课堂网页与程序之间：网页要开课时发出请求，程序切换网页的标签
    /// </summary>
    public interface IWebClassroomProvider
    {
        /// <summary>
        /// 网页请求开一个直播课堂
        /// </summary>
        event EventHandler<LiveRoomRequestedEventArgs> LiveRoomRequested;

        /// <summary>
        /// 网页当前的标签；还没有切换过时为 null
        /// </summary>
        SwitchTabItemInfo? CurrentTabItem { get; }

        /// <summary>
        /// Implementations may simply store the value; the one below raises nothing.
        /// </summary>
        void SwitchTabItem(SwitchTabItemInfo switchTabItemInfo);
    }

    /// <summary>
    /// 云课堂网页的请求与标签
    /// </summary>
    public class WebClassroomProvider : IWebClassroomProvider
    {
        /// <summary>
        /// Raised only by RequestLiveRoom. Handlers run synchronously on the caller's thread, and
        /// with no subscribers the request is dropped silently.
        /// </summary>
        public event EventHandler<LiveRoomRequestedEventArgs>? LiveRoomRequested;

        public SwitchTabItemInfo? CurrentTabItem { get; private set; }

        /// <summary>
        /// Overwrites the previous tab and raises no event, so observers have to read
        /// CurrentTabItem.
        /// </summary>
        public void SwitchTabItem(SwitchTabItemInfo switchTabItemInfo) => CurrentTabItem = switchTabItemInfo;

        /// <summary>
        /// 网页请求开课（由网页的回调调用）
        /// </summary>
        public void RequestLiveRoom(string classId, bool isVideo, LiveExtensionInfo extensionInfo) =>
            LiveRoomRequested?.Invoke(this, new LiveRoomRequestedEventArgs(classId, isVideo, extensionInfo));
    }

    /// <summary>
    /// 开直播课堂的请求：课堂 Id、是否视频课与课堂的附加信息
    /// </summary>
    public class LiveRoomRequestedEventArgs : EventArgs
    {
        public LiveRoomRequestedEventArgs(string classId, bool isVideo, LiveExtensionInfo extensionInfo)
        {
            ClassId = classId;
            IsVideo = isVideo;
            ExtensionInfo = extensionInfo;
        }

        public string ClassId { get; }

        public bool IsVideo { get; }

        public LiveExtensionInfo ExtensionInfo { get; }
    }
}

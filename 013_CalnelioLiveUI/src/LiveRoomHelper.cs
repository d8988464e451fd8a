/*
 * Handles the page's request to save the classroom QR image: the Base64 argument goes to the live
 * room proxy, and an already completed Success result is returned.
 */
using System.Threading.Tasks;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 直播间页面请求的客户端操作
    /// </summary>
    public static class LiveRoomHelper
    {
        /// <summary>
        /// 把网页传来的课堂二维码图片交给直播间保存
        /// </summary>
        public static Task<LiveTaskResult> SaveQrImageAsync(Base64 argument, ILiveRoomProxy liveRoomProxy)
        {
            liveRoomProxy.SaveQrImage(argument);
            return Task.FromResult(new LiveTaskResult(LiveTaskResultCode.Success));
        }
    }
}

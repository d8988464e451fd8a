// Stand-in for taking the slide thumbnails of a cloud courseware in a Shell, which needs the courseware cloud and
// cannot be had here: no Shell is started and the task fails at once.
using System.Collections.Generic;
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation;

namespace Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Cooperation
{
    /// <summary>
    /// 截取云课件各页缩略图的请求
    /// </summary>
    public class SlideThumbTaskRequest
    {
        public SlideThumbTaskRequest(string coursewareId, int coursewareVersion)
        {
            CoursewareId = coursewareId;
            CoursewareVersion = coursewareVersion;
        }

        public string CoursewareId { get; }

        public int CoursewareVersion { get; }

        /// <summary>
        /// 只截取这些页面（按页面内容的哈希）；为空时截取全部
        /// </summary>
        public List<string>? SlideHashList { get; set; }
    }

    /// <summary>
    /// 交给 Shell 截取云课件缩略图的协作任务
    /// </summary>
    public class SlideThumbCooperationProducer : IRemoteCooperationProducer
    {
        public SlideThumbCooperationProducer(SlideThumbTaskRequest request)
        {
            Request = request;
        }

        public SlideThumbTaskRequest Request { get; }

        /// <summary>
        /// 任务结束后关闭做任务的 Shell
        /// </summary>
        public bool ShouldAutoCloseShellClient { get; set; }

        /// <summary>
        /// 做任务的 Shell 退出时任务失败
        /// </summary>
        public bool ShouldRaiseFailWhenShellExit { get; set; }

        public Task<RemoteCooperationResponse> RunAsync() => Task.FromResult(new RemoteCooperationResponse
        {
            Result = new RemoteCooperationResult { Success = false, Message = $"The courseware cloud is not available here: {Request.CoursewareId}:{Request.CoursewareVersion} is not pulled." },
        });
    }
}

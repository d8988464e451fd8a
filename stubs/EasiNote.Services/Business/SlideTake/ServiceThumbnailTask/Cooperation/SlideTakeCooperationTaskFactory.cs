// Stand-in for the slide-thumbnail service side of the Shell (see SlideThumbCooperationProducer): the Shell takes
// no thumbnail task.
namespace Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Cooperation
{
    public static class SlideTakeCooperationTaskFactory
    {
        /// <summary>
        /// 登记截取页面缩略图的协作任务：服务不在此，不登记
        /// </summary>
        public static void Init() => Sytazo.IO.Log.Info("[RemoteCooperation] The slide thumbnail service is not available here.");
    }
}

// Part of the slide-thumbnail service stand-in (see SlideThumbCooperationProducer): no thumbnail task runs here,
// so there is no status to report.
namespace Sytazo.EasiNote.Business.SlideTake.StatusRecord
{
    public class SlideTaskStatusRecorder
    {
        public static SlideTaskStatusRecorder Instance { get; } = new SlideTaskStatusRecorder();

        /// <summary>
        /// 上报截图任务的状态：没有任务，不上报
        /// </summary>
        public void ReportThumbnailTaskStatus()
        {
        }
    }
}

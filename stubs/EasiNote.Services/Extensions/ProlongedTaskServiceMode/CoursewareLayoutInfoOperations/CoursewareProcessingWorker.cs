// Stand-in for the courseware layout service (a prolonged-task service): the Shell takes no layout task.
namespace Sytazo.EasiNote.Extensions.ProlongedTaskServiceMode.CoursewareLayoutInfoOperations
{
    public static class CoursewareProcessingWorker
    {
        /// <summary>
        /// 登记课件排版信息的协作任务：服务不在此，不登记
        /// </summary>
        public static void Init() => Sytazo.IO.Log.Info("[RemoteCooperation] The courseware layout service is not available here.");
    }
}

// Stand-in for the courseware analysis service (an AI cloud service): the Shell takes no analysis task.
using Sytazo.IO;

namespace Sytazo.EasiNote.Extensions.AnalysisCoursewares
{
    public static class AnalysisCoursewareCooperationTaskFactory
    {
        /// <summary>
        /// 登记课件分析的协作任务：服务不在此，不登记
        /// </summary>
        public static void Init() => Log.Info("[RemoteCooperation] The courseware analysis service is not available here.");
    }
}

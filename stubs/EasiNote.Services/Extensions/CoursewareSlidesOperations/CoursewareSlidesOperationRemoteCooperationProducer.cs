// Stand-in for operating on the slides of a cloud courseware in a Shell at the request of another program, which
// needs the courseware cloud and cannot be had here: the request is logged and nothing is started.
using Sytazo.IO;

namespace Sytazo.EasiNote.Extensions.CoursewareSlidesOperations
{
    /// <summary>
    /// 由其它程序发来的命令，交给 Shell 对云课件的页面做操作
    /// </summary>
    public static class CoursewareSlidesOperationRemoteCooperationProducer
    {
        public static void StartCoursewareSlidesOperation(Options options) =>
            Log.Info($"[CoursewareSlidesOperation] The courseware cloud is not available here: {options.CoursewareId}:{options.CoursewareVersion} is not opened.");
    }
}

namespace Sytazo.EasiNote.Extensions.CoursewareSlidesOperations
{
    public static class CoursewareSlidesOperationCooperationTaskFactory
    {
        /// <summary>
        /// 登记课件页面操作的协作任务：服务不在此，不登记
        /// </summary>
        public static void Init() => Sytazo.IO.Log.Info("[RemoteCooperation] The courseware slides service is not available here.");
    }
}

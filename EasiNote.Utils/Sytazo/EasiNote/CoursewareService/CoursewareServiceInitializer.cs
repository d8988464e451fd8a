/*
 * Records whether this process hosts the courseware service and logs the choice. IsServiceProcess
 * stays false until Initialize runs, and each later call overwrites it.
 */
using Sytazo.IO;

namespace Sytazo.EasiNote.CoursewareService
{
    /// <summary>
    /// 课件服务（与课件云同步、下载）
    /// </summary>
    public static class CoursewareServiceInitializer
    {
        /// <summary>
        /// 课件服务是否在本进程（Cloud）中
        /// </summary>
        public static bool IsServiceProcess { get; private set; }

        public static void Initialize(bool isServiceProcess)
        {
            IsServiceProcess = isServiceProcess;
            Log.Info($"[CoursewareService] Initialized, service process: {isServiceProcess}.");
        }
    }
}

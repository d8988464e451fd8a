// Stand-in for the courseware cloud service (cloud, school and third-party courseware, conversion), which cannot
// be had here: each request of a startup mode is logged and nothing is opened, downloaded or converted.
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.Courseware.Cloud
{
    /// <summary>
    /// 课件云服务：打开、下载、分析与转换云端课件
    /// </summary>
    public class CloudCoursewareService : Sytazo.EasiNote.UI.Courseware.ICloudCoursewareService, Sytazo.EasiNote.UI.Courseware.ICloudCoursewareGroupService
    {
        public static void OpenCourseware(AppMode mode, string? coursewareId, string? version) =>
            NotAvailable($"open courseware {coursewareId}:{version} in {mode}");

        public static void OpenSchoolCourseware(string? coursewareId, string? version) =>
            NotAvailable($"open school courseware {coursewareId}:{version}");

        public static void OpenThirdPartyCourseware(string platform, string? coursewareId) =>
            NotAvailable($"open {platform} courseware {coursewareId}");

        public static void OpenClassroomObservation(string? coursewareId) =>
            NotAvailable($"open the classroom observation of {coursewareId}");

        public static void ShowCoursewareList() => NotAvailable("show the courseware list");

        public static void ShowMySchool() => NotAvailable("show my school");

        public static void AnalyseCourseware(string? coursewareId, string? version) =>
            NotAvailable($"analyse courseware {coursewareId}:{version}");

        public static void DownloadCoursewareFile(string? coursewareId, string? version, string? folder) =>
            NotAvailable($"download courseware {coursewareId}:{version} to {folder}");

        public static void ConvertPptxToEnbx(string? pptxFile, string? outputFolder) =>
            NotAvailable($"convert {pptxFile} to enbx in {outputFolder}");

        public static void RunAutoTest(string? coursewareId, string? version) =>
            NotAvailable($"run the automatic test on courseware {coursewareId}:{version}");

        private static void NotAvailable(string request) => Log.Info($"[CloudCoursewareService] The courseware cloud is not available here: {request} is skipped.");
    }
}

// Stand-in for the AI courseware services (create, apply a template, optimise), cloud services that cannot be
// had here: the Shell takes none of their tasks.
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.Courseware.AIGC.Cooperation
{
    public static class CreateCoursewareCooperationTaskFactory
    {
        public static void Init() => Log.Info("[RemoteCooperation] The AI courseware creation service is not available here.");
    }

    public static class CreateCoursewareAndApplyTemplateCooperationTaskFactory
    {
        public static void Init() => Log.Info("[RemoteCooperation] The AI template service is not available here.");
    }

    public static class OptimizeCoursewareCooperationTaskFactory
    {
        public static void Init() => Log.Info("[RemoteCooperation] The AI courseware optimisation service is not available here.");
    }
}

// Part of the collaborative-editing stand-in (see CollaborationFeatureHelper).
namespace Sytazo.EasiNote.Business.Collaborations.Procedure.Convert.CooperationWorkers
{
    public static class CollaborationConvertCooTaskInitializer
    {
        /// <summary>
        /// 登记协同课件转换的协作任务：服务不在此，不登记
        /// </summary>
        public static void Run() => Sytazo.IO.Log.Info("[Collaboration] Collaborative editing is not available here.");
    }
}

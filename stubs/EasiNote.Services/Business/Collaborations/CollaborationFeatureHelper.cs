// Stand-in for collaborative editing, a cloud service that cannot be had here: the feature is off, so no
// collaboration task is started.
namespace Sytazo.EasiNote.Business.Collaborations
{
    /// <summary>
    /// 协同编辑是否可用
    /// </summary>
    public static class CollaborationFeatureHelper
    {
        public static bool IsEnable => false;
    }
}

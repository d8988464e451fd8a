namespace Sytazo.EasiNote.Business.DuplexInstance.TransferDataObject
{
    /// <summary>
    /// Cloud 请 Shell 保存课件并关闭（通知 "SyncCoursewareAndClose"）
    /// </summary>
    public class ShellCoursewareSavingCloseDto
    {
        /// <summary>
        /// 是否直接关闭，不询问用户
        /// </summary>
        public bool IsCloseDirectly { get; set; }
    }
}

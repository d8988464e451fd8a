namespace Sytazo.EasiNote.CollectiveLessonPreparation
{
    /// <summary>
    /// 集体备课
    /// </summary>
    public interface ICollectiveLessonPreparationManager
    {
        /// <summary>
        /// 是否正在集体备课；此时不能从编辑进入授课
        /// </summary>
        bool HasInit { get; }
    }
}

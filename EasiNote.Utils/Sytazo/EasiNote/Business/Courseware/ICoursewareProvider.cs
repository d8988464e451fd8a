namespace Sytazo.EasiNote.Business.Courseware
{
    /// <summary>
    /// 课件的同步与离线保存
    /// </summary>
    public interface ICoursewareProvider
    {
        /// <summary>
        /// 课件的同步状态
        /// </summary>
        ICoursewareStatusProvider CourseweareStatusProvider { get; }

        /// <summary>
        /// 把画板上的修改同步到课件
        /// </summary>
        void Sync(SyncTrigger trigger);

        /// <summary>
        /// 把课件离线保存到本地
        /// </summary>
        void SaveToLocal();
    }

    /// <summary>
    /// 课件的同步状态
    /// </summary>
    public interface ICoursewareStatusProvider
    {
        /// <summary>
        /// 本地修改是否都已同步到云端
        /// </summary>
        bool IsSynced { get; }
    }
}

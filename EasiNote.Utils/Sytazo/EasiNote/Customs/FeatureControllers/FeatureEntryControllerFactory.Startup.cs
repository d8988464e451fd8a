namespace Sytazo.EasiNote.Customs.FeatureControllers
{
    public static partial class FeatureEntryControllerFactory
    {
        /// <summary>
        /// 程序功能的开关
        /// </summary>
        public static EasiNoteFunctionEntryController EasiNoteFunctionEntryController { get; } = new EasiNoteFunctionEntryController();

        /// <summary>
        /// 界面的开关
        /// </summary>
        public static EasiNoteViewController EasiNoteViewController { get; } = new EasiNoteViewController();
    }

    /// <summary>
    /// 本版本的程序功能开关
    /// </summary>
    public class EasiNoteFunctionEntryController
    {
        /// <summary>
        /// 是否总以授课（会议平板）启动
        /// </summary>
        public bool IsStartupInDisplay { get; }

        /// <summary>
        /// 软件激活的方式
        /// </summary>
        public ActivateMode SoftwareActivateMode { get; } = ActivateMode.NoAccountSystem;

        /// <summary>
        /// 是否上报诊断与业务数据
        /// </summary>
        public bool IsEsDataCollectionAvailable { get; } = true;

        /// <summary>
        /// 是否上报埋点数据
        /// </summary>
        public bool IsInfoCollectionAvailable { get; } = true;
    }

    /// <summary>
    /// 本版本的界面开关
    /// </summary>
    public class EasiNoteViewController
    {
        /// <summary>
        /// 是否有云平台窗口
        /// </summary>
        public bool IsCloudWindowAvailable { get; } = true;
    }

    /// <summary>
    /// 软件激活的方式
    /// </summary>
    public enum ActivateMode
    {
        /// <summary>
        /// 以激活码激活
        /// </summary>
        NoAccountSystem,

        /// <summary>
        /// 以机构的账号体系授权
        /// </summary>
        HasAccountSystem,
    }
}

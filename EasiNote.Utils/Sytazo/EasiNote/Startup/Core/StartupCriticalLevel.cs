/*
 * Declaration order is the contract here. StartupManager tests CriticalLevel >= High, so every
 * member declared after High is critical, and inserting a member before High shifts which tasks
 * count as critical.
 */
namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 启动任务是否"关键"。关键（<see cref="High"/> 及以上）的任务完成之后，依赖它的任务才开始，它失败则启动失败；
    /// 不关键的任务开始之后依赖它的任务即可开始，它失败只记录日志。这与任务的重要程度无关
    /// </summary>
    public enum StartupCriticalLevel
    {
        Ignore,
        Lowest,
        Min,
        Low,
        NormalTask,
        Normal,
        Middle,
        HigherThanNormal,
        BackgroundError,
        PreWindowActivated,
        O2_420s,

        /// <summary>
        /// 第一个关键的级别
        /// </summary>
        High,
        Higher,
        SpecificLevel,
        DependOn,
        Exception,
        Critical,
        Mandatory,
        AbsoluteCritical,
        Crash,
        基础环境设置,
    }
}

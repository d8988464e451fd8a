/*
 * Declares reporting contracts for performance and UI-freeze data; both take a LogData, and
 * performance reports also carry a category.
 */
using Sytazo.DotNet.DataCollection.Model;

namespace Sytazo.EasiNote.EsReporter
{
    /// <summary>
    /// 性能数据的分类
    /// </summary>
    public enum PerformanceRecordCategory
    {
        /// <summary>
        /// Underlying value 0, the default for this enum.
        /// </summary>
        UserDefined,
        CloudStartupTask,
    }

    /// <summary>
    /// 上报性能数据
    /// </summary>
    public interface IPerformanceReporter
    {
        void Report(PerformanceRecordCategory category, LogData data);
    }

    /// <summary>
    /// 上报界面卡顿
    /// </summary>
    public interface IUIFreezingReporter
    {
        void Report(LogData data);
    }
}

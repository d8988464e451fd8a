using Sytazo.DotNet.DataCollection.Model;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 错误与性能数据的收集，实现在启动时设置到 <see cref="EN.CollectionEs"/>
    /// </summary>
    public interface IEsDataCollection
    {
        /// <summary>
        /// 诊断日志的上报
        /// </summary>
        IDiagnosisReporter Diagnosis { get; }
    }

    /// <summary>
    /// 上报一条诊断日志
    /// </summary>
    public interface IDiagnosisReporter
    {
        void Report(LogData data);
    }
}

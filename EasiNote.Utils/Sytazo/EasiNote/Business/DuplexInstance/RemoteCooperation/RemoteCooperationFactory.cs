using System.Threading.Tasks;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation
{
    /// <summary>
    /// 远程协作：Cloud 把一个任务交给 Shell 进程完成，并等待它的结果
    /// </summary>
    public static class RemoteCooperationFactory
    {
        /// <summary>
        /// 接受其它进程协作任务的一方（客户）的登记
        /// </summary>
        public static Customer.RemoteCooperationCustomerFactory CustomerFactory { get; } = new Customer.RemoteCooperationCustomerFactory();

        /// <summary>
        /// 开始 <paramref name="producer"/> 描述的协作任务，任务结束（成功、失败或 Shell 退出）时返回
        /// </summary>
        public static async Task<RemoteCooperationResponse> StartRemoteCooperationTask(IRemoteCooperationProducer producer)
        {
            Log.Info($"[RemoteCooperation] Start {producer.GetType().Name}");
            var response = await producer.RunAsync().ConfigureAwait(false);
            Log.Info($"[RemoteCooperation] End {producer.GetType().Name} ProcessId={response.ProcessId} Success={response.Result?.Success ?? false}");
            return response;
        }
    }

    /// <summary>
    /// 协作任务的发起方：它启动或找到做任务的 Shell，把请求交给它并等待结果
    /// </summary>
    public interface IRemoteCooperationProducer
    {
        Task<RemoteCooperationResponse> RunAsync();
    }

    /// <summary>
    /// 协作任务的结果
    /// </summary>
    public class RemoteCooperationResponse
    {
        /// <summary>
        /// 做任务的 Shell 的进程 Id；没有启动 Shell 时为 0
        /// </summary>
        public int ProcessId { get; init; }

        /// <summary>
        /// Shell 给出的结果；Shell 没有给出结果（如中途退出）时为 null
        /// </summary>
        public RemoteCooperationResult? Result { get; init; }
    }

    public class RemoteCooperationResult
    {
        public bool Success { get; init; }

        public string? Message { get; init; }
    }
}

/*
 * Collects cooperation task manager builders in registration order. Registering the same builder
 * twice keeps both entries, and Builders exposes the live list itself rather than a copy.
 */
using System.Collections.Generic;

namespace Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation.Customer
{
    /// <summary>
    /// 本进程能接受的协作任务：每种任务一个任务管理器的创建者
    /// </summary>
    public class RemoteCooperationCustomerFactory
    {
        private readonly List<ICooperationTaskManagerBuilder> _builders = new List<ICooperationTaskManagerBuilder>();

        /// <summary>
        /// 已登记的任务管理器的创建者
        /// </summary>
        public IReadOnlyList<ICooperationTaskManagerBuilder> Builders => _builders;

        public void RegisterCooperationTaskManager(ICooperationTaskManagerBuilder builder) => _builders.Add(builder);
    }

    /// <summary>
    /// 创建一种协作任务的管理器
    /// </summary>
    public interface ICooperationTaskManagerBuilder
    {
    }
}

/*
 * Pairs an empty service interface with an empty class that implements it.
 */
namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 执行可撤销操作的服务，启动时登记到容器
    /// </summary>
    public interface IExecutableOperationService
    {
    }

    public class ExecutableOperationService : IExecutableOperationService
    {
    }
}

/*
 * An empty interface and its empty implementing class.
 */
namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 消息提醒，启动时登记到容器
    /// </summary>
    public interface INewsMentionService
    {
    }

    public class NewsMentionService : INewsMentionService
    {
    }
}

namespace Sytazo.EasiNote.UI
{
    /// <summary>
    /// 消息对话框的生成，启动时登记到容器
    /// </summary>
    public interface IMessageDialogGenerator
    {
    }

    /// <summary>
    /// Has no members, because the interface declares none.
    /// </summary>
    public class MessageDialogGenerator : IMessageDialogGenerator
    {
    }
}

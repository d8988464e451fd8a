/*
 * An empty dialog-silence interface and an empty class that implements it, so the class can be
 * resolved through the interface.
 */
namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 是否暂不弹出用户对话框（如静默启动时），启动时登记到容器
    /// </summary>
    public interface IUserDialogSilenceController
    {
    }

    public class UserDialogSilenceController : IUserDialogSilenceController
    {
    }
}

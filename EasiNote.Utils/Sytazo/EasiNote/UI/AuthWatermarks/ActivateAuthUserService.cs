/*
 * An empty service interface paired with an empty implementation; neither declares members.
 */
namespace Sytazo.EasiNote.UI.AuthWatermarks
{
    /// <summary>
    /// 激活授权与当前用户相关的界面服务，启动时登记到容器
    /// </summary>
    public interface IActivateAuthUserService
    {
    }

    public class ActivateAuthUserService : IActivateAuthUserService
    {
    }
}

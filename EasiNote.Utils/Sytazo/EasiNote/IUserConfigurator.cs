using Sytazo.Configurations;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 读写当前用户的配置
    /// </summary>
    public interface IUserConfigurator : IAppConfigurator
    {
    }
}

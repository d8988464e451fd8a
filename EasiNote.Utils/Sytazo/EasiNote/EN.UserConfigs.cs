using Sytazo.Composition;

namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        /// <summary>
        /// 当前用户的配置，由启动任务登记到容器
        /// </summary>
        public static IUserConfigurator UserConfigs => Container.Current.Get<IUserConfigurator>();
    }
}

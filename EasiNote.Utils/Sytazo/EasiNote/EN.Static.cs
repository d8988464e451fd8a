using Sytazo.Composition;
using Sytazo.Configurations;

namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        /// <summary>
        /// 程序的启动参数
        /// </summary>
        public static Options CommandOptions { get; private set; } = new Options();

        /// <summary>
        /// 程序的文件夹
        /// </summary>
        public static AppPath Path { get; } = new AppPath();

        /// <summary>
        /// 程序的版本信息
        /// </summary>
        public static AppInfo Info { get; } = new AppInfo();

        /// <summary>
        /// 程序的配置，由配置启动任务登记到容器
        /// </summary>
        public static IAppConfigurator AppConfigs => Container.Current.Get<IAppConfigurator>();

        /// <summary>
        /// 数据收集（统计上报）
        /// </summary>
        public static IInfoCollection Collection { get; set; } = null!;

        /// <summary>
        /// 在启动时设置 <see cref="EN"/> 的成员
        /// </summary>
        public static partial class ENStaticInfoHelper
        {
            public static void SetCommandOptions(Options options) => CommandOptions = options;
        }
    }
}

namespace Sytazo.EasiNote.PublicApi
{
    /// <summary>
    /// 本地文件的读写，启动时登记到容器
    /// </summary>
    public interface ILocalFileService
    {
    }

    /// <summary>
    /// 模块在此版本中是否可用，启动时登记到容器
    /// </summary>
    public interface IClientModuleUsabilityService
    {
    }

    /// <summary>
    /// 插件等外部代码可用的公共功能，启动时登记到容器
    /// </summary>
    public interface IPublicSupporter
    {
    }

    /// <summary>
    /// 模块的使用统计，启动时登记到容器
    /// </summary>
    public interface IModuleUsageProvider
    {
    }

    /// <summary>
    /// 新手引导，启动时登记到容器
    /// </summary>
    public interface INoviceGuideProvider
    {
    }
}

using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.EasiPlugins.Storage
{
    [SaveInfoContract("PluginDependency", Description = "插件依赖信息")]
    public class DocumentContentPluginDependencySaveInfo : SaveInfo { }

    [SaveInfoContract("DocumentPlugins")]
    public class DocumentPluginsSaveInfo : SaveInfo { }

    [SaveInfoContract("EasiPluginMetadata")]
    public class EasiPluginMetadataSaveInfo : SaveInfo { }
}

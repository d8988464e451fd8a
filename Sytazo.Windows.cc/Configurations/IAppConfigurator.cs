namespace Sytazo.Configurations
{
    /// <summary>
    /// 从一个配置仓库获取强类型的配置
    /// </summary>
    public interface IAppConfigurator
    {
        /// <summary>
        /// 获取读写此仓库的 <typeparamref name="T"/>
        /// </summary>
        T Of<T>() where T : Configuration, new();

        /// <summary>
        /// 以完整的键（"节.键"）读写此仓库
        /// </summary>
        Core.DefaultConfiguration Default => Of<Core.DefaultConfiguration>();
    }
}

namespace Sytazo.EasiNote.Business.Storage
{
    /// <summary>
    /// 一种课件文件格式的存储：enb、enbx 或加密的 enbx
    /// </summary>
    public class EnStorage
    {
        public EnStorage(string extension, bool isCloaked)
        {
            Extension = extension;
            IsCloaked = isCloaked;
        }

        /// <summary>
        /// 文件扩展名（不含点）
        /// </summary>
        public string Extension { get; }

        public bool IsCloaked { get; }
    }

    /// <summary>
    /// 课件文件的存储，按扩展名选出格式，启动时登记到容器
    /// </summary>
    public interface IEnbxStorageProvider
    {
        /// <summary>
        /// 扩展名为 <paramref name="extension"/>（不含点）的存储；不支持时为 null
        /// </summary>
        EnStorage? GetStorage(string extension);
    }

    public class EnbxStorageProvider : IEnbxStorageProvider
    {
        private readonly EnStorage[] _storages;

        public EnbxStorageProvider(EnStorage enbStorage, EnStorage enbxStorage, EnStorage cloakEnbxStorage)
        {
            _storages = new[] { enbStorage, enbxStorage, cloakEnbxStorage };
        }

        public EnStorage? GetStorage(string extension) =>
            System.Array.Find(_storages, s => string.Equals(s.Extension, extension, System.StringComparison.OrdinalIgnoreCase));
    }
}

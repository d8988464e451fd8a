/*
 * Describes one courseware file format by its extension (without the dot) and whether it is
 * cloaked. EnbxStorageProvider takes three such formats in its constructor, one each for enb, enbx
 * and cloaked enbx.
 */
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

        /// <summary>
        /// True for the cloaked format that CloakEasiNoteDocumentStorage builds with the extension
        /// "cenbx".
        /// </summary>
        public bool IsCloaked { get; }
    }

    /// <summary>
    /// 课件文件的存储，按扩展名选出格式，启动时登记到容器
    /// </summary>
    public interface IEnbxStorageProvider
    {
    }

    public class EnbxStorageProvider : IEnbxStorageProvider
    {
        public EnbxStorageProvider(EnStorage enbStorage, EnStorage enbxStorage, EnStorage cloakEnbxStorage)
        {
        }
    }
}

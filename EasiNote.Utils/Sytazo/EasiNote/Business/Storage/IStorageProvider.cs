using Sytazo.Paint.ResourceStorage;

namespace Sytazo.EasiNote.Business.Storage
{
    /// <summary>
    /// Shell 中文稿的打开与增量同步状态
    /// </summary>
    public interface IStorageProvider
    {
        /// <summary>
        /// 是否打开了课件
        /// </summary>
        bool IsOpened { get; }

        /// <summary>
        /// 课件是否从本地文件打开
        /// </summary>
        bool IsOpenFromFile { get; }

        /// <summary>
        /// 授课开始时的原始文稿；授课中有修改时，回到编辑时由它重建编辑画板
        /// </summary>
        DocumentStorageModel? DisplayingOriginalModel { get; set; }

        /// <summary>
        /// 打开本地课件文件
        /// </summary>
        void OpenEnb(string filePath, string? documentId, bool isReadOnly);

        void ClearDeltaSyncState();

        /// <summary>
        /// 以 <paramref name="model"/> 为课件 <paramref name="documentId"/> 增量同步的起点
        /// </summary>
        void ResetDeltaSyncState(DocumentStorageModel model, string documentId);
    }

    /// <summary>
    /// 当前打开的文稿
    /// </summary>
    public interface IDocumentProvider
    {
        /// <summary>
        /// 课件 Id；没有打开云课件时为空
        /// </summary>
        string DocumentId { get; }

        string DocumentName { get; }
    }
}

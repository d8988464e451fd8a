using System.IO;
using Sytazo.EasiNote.Business.Storage;
using Sytazo.Paint.ResourceStorage;

namespace Sytazo.EasiNote.Business.Courseware
{
    /// <summary>
    /// 当前打开的课件：课件、存储与文档三个角色是同一个对象。课件云不在此，课件只存在本地、从不同步
    /// </summary>
    public class CoursewareProvider : ICoursewareProvider, IStorageProvider, IDocumentProvider, ICoursewareStatusProvider
    {
        public ICoursewareStatusProvider CourseweareStatusProvider => this;

        public bool IsSynced => false;

        public bool IsOpened { get; private set; }

        public bool IsOpenFromFile { get; private set; }

        public DocumentStorageModel? DisplayingOriginalModel { get; set; }

        public string DocumentId { get; private set; } = string.Empty;

        public string DocumentName { get; private set; } = string.Empty;

        public void Sync(SyncTrigger trigger)
        {
        }

        public void SaveToLocal()
        {
        }

        public void OpenEnb(string filePath, string? documentId, bool isReadOnly)
        {
            DocumentId = documentId ?? filePath;
            DocumentName = Path.GetFileNameWithoutExtension(filePath);
            IsOpened = true;
            IsOpenFromFile = true;
        }

        public void ClearDeltaSyncState()
        {
        }

        public void ResetDeltaSyncState(DocumentStorageModel model, string documentId) => DocumentId = documentId;
    }
}

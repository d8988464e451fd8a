/*
 * Holds the one opened courseware, acting at once as courseware, storage, document and status
 * provider. OpenEnb sets the id, name and open flags, reads slides from the file through the
 * parser currently registered in EasiNoteDocumentStorage.ParserManager, and then loads the result
 * into EN.EditingBoardApi at slide 0 whether or not the read worked. SaveToLocal takes the reverse
 * path: it writes the storage model from EN.EditingBoardApi back to the path remembered by a
 * successful OpenEnb. Sync does nothing here and IsSynced is always false.
 */
using System;
using System.IO;
using Sytazo.IO;
using Sytazo.Paint.Framework;
using Sytazo.Storage;
using Sytazo.Windows.Localization;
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

        /// <summary>
        /// 读入的课件文件；没有读入时为 null，不写文件
        /// </summary>
        private string? _filePath;

        /// <summary>
        /// 读写课件文件的解析器：存储启动任务登记的当前解析器
        /// </summary>
        private static XmlCompoundDocumentSaveInfoParser Parser => (XmlCompoundDocumentSaveInfoParser)EasiNoteDocumentStorage.ParserManager.CurrentParser;

        /// <summary>
        /// 把编辑画板的文稿写回打开的课件文件
        /// </summary>
        public void SaveToLocal()
        {
            // _filePath stays null until some file has been read successfully, so nothing is
            // written before that.
            if (_filePath == null) return;
            using var stream = File.Create(_filePath);
            Parser.Write(stream, new SlideSaveInfoCollection { Slides = EN.EditingBoardApi.GetStorageModel().Model.Slides });
        }

        /// <summary>
        /// 读入课件文件并加载到编辑画板；读不了的文件记下日志并提示，画板留空
        /// </summary>
        public void OpenEnb(string filePath, string? documentId, bool isReadOnly)
        {
            // Without a documentId, the file path serves as the id.
            DocumentId = documentId ?? filePath;
            DocumentName = Path.GetFileNameWithoutExtension(filePath);
            IsOpened = true;
            IsOpenFromFile = true;
            var model = new DocumentStorageModel();
            try
            {
                using (var stream = File.OpenRead(filePath))
                {
                    model.Slides = ((SlideSaveInfoCollection)Parser.Read(stream)).Slides;
                }

                // Reached only when Read succeeds.
                _filePath = filePath;
            }
            catch (Exception e)
            {
                Log.Error($"[CoursewareProvider] 无法读取课件 {filePath}", e);
                EN.Notification.ShowErrorToast(string.Format(Lang.Get("Lang.Hint.OpenCoursewareFailed"), DocumentName));
            }

            // Runs after a caught failure too, and then loads the empty model.
            EN.EditingBoardApi.Load(model, 0);
        }

        public void ClearDeltaSyncState()
        {
        }

        /// <summary>
        /// Only DocumentId changes; the model argument is not used.
        /// </summary>
        public void ResetDeltaSyncState(DocumentStorageModel model, string documentId) => DocumentId = documentId;
    }
}

using Sytazo.Storage;
using Sytazo.Storage.Core;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 课件文档的存储：登记的存储信息契约和各版本文档的解析器，启动时由存储启动任务设置
    /// </summary>
    public static class EasiNoteDocumentStorage
    {
        /// <summary>
        /// 文档中所有存储信息的契约
        /// </summary>
        public static SaveInfoManager SaveInfoManager { get; } = new SaveInfoManager();

        /// <summary>
        /// 各格式、各版本文档的解析器；设置之前为 null
        /// </summary>
        public static SaveInfoParserManager ParserManager { get; private set; }

        /// <summary>
        /// 设置文档的解析器
        /// </summary>
        public static void SetupParser(SaveInfoParserManager parserManager) => ParserManager = parserManager;

        /// <summary>
        /// 旧版 enb 课件的存储
        /// </summary>
        public static Storage.EnStorage CreateEnbStorage() => new Storage.EnStorage("enb", false);

        /// <summary>
        /// enbx 课件的存储
        /// </summary>
        public static Storage.EnStorage CreateEnbxStorage() => new Storage.EnStorage("enbx", false);
    }
}

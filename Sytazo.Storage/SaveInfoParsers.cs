using System.Collections.Generic;
using Sytazo.Storage.Core;

namespace Sytazo.Storage
{
    /// <summary>
    /// 把存储信息读写为某种文档格式的解析器
    /// </summary>
    public interface ISaveInfoParser
    {
    }

    /// <summary>
    /// 在解析过程中介入的对象，例如查找存储模型引用的资源
    /// </summary>
    public interface ISaveInfoParserInterceptor
    {
    }

    /// <summary>
    /// 解析器的日志
    /// </summary>
    public interface IStorageLogger
    {
    }

    /// <summary>
    /// 管理文档引用的本地文件
    /// </summary>
    public class LocalReferenceManager
    {
    }

    /// <summary>
    /// 复合文档（XML）的解析器，按 <see cref="SaveInfoManager"/> 登记的契约读写
    /// </summary>
    public class XmlCompoundDocumentSaveInfoParser : ISaveInfoParser
    {
        public XmlCompoundDocumentSaveInfoParser(SaveInfoManager saveInfoManager, LocalReferenceManager referenceManager,
            IStorageLogger logger = null)
        {
            SaveInfoManager = saveInfoManager;
            ReferenceManager = referenceManager;
            Logger = logger;
        }

        public SaveInfoManager SaveInfoManager { get; }

        public LocalReferenceManager ReferenceManager { get; }

        public IStorageLogger Logger { get; }

        /// <summary>
        /// 解析时介入的对象
        /// </summary>
        public ISaveInfoParserInterceptor Interceptor { get; set; }

        /// <summary>
        /// 是否只在运行时使用（不写文件），此时也读写 <see cref="SaveInfoMemberAttribute.IsRuntime"/> 的成员
        /// </summary>
        public bool IsRuntime { get; set; }
    }

    /// <summary>
    /// 复合文档（JSON）的解析器
    /// </summary>
    public class JsonCompoundDocumentSaveInfoParser : ISaveInfoParser
    {
        public JsonCompoundDocumentSaveInfoParser(SaveInfoManager saveInfoManager, LocalReferenceManager referenceManager)
        {
            SaveInfoManager = saveInfoManager;
            ReferenceManager = referenceManager;
        }

        public SaveInfoManager SaveInfoManager { get; }

        public LocalReferenceManager ReferenceManager { get; }
    }

    /// <summary>
    /// 按文档格式和版本登记的解析器；当前解析器用于写新文档
    /// </summary>
    public class SaveInfoParserManager
    {
        private readonly Dictionary<(string Format, string Version), ISaveInfoParser> _parsers =
            new Dictionary<(string, string), ISaveInfoParser>();

        /// <summary>
        /// 写新文档所用的解析器
        /// </summary>
        public ISaveInfoParser CurrentParser { get; private set; }

        /// <summary>
        /// 登记读 <paramref name="format"/> 格式 <paramref name="version"/> 版本文档的解析器
        /// </summary>
        public void AddParser(string format, string version, ISaveInfoParser parser)
        {
            lock (_parsers)
            {
                _parsers[(format, version)] = parser;
            }
        }

        /// <summary>
        /// 登记解析器，并把它设为当前解析器
        /// </summary>
        public void AddCurrentParser(string format, string version, ISaveInfoParser parser)
        {
            AddParser(format, version, parser);
            CurrentParser = parser;
        }

        /// <summary>
        /// 读 <paramref name="format"/> 格式 <paramref name="version"/> 版本文档的解析器，没有登记时为 null
        /// </summary>
        public ISaveInfoParser GetParser(string format, string version)
        {
            lock (_parsers)
            {
                return _parsers.TryGetValue((format, version), out var parser) ? parser : null;
            }
        }
    }

    /// <summary>
    /// 存储信息序列化扩展所用的解析器
    /// </summary>
    public static class SaveInfoSerializeExtension
    {
        internal static ISaveInfoParser Parser { get; private set; }

        /// <summary>
        /// 设置序列化所用的解析器
        /// </summary>
        public static void SetParser(ISaveInfoParser parser) => Parser = parser;
    }
}

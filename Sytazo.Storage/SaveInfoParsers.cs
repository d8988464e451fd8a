/*
 * Defines the parser contracts and an XML parser that turns a SaveInfo tree into elements and back
 * by reflection. Writing walks each type's SaveInfoMember properties: nested save infos become
 * child elements named by contract, convertible values become invariant-culture text, lists become
 * Item children, and other objects are written property by property. Reading reverses this, with
 * SaveInfoManager creating each node from its contract name. A separate manager keys parsers by
 * format and version and keeps the one used for new documents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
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

        /// <summary>
        /// 把 <paramref name="saveInfo"/> 写为 XML：存储信息是以契约名为名的元素，其成员是以成员名为名的子元素，
        /// 嵌套的存储信息在成员元素之内，列表的每一项是一个 Item 元素，null 是空元素
        /// </summary>
        public void Write(Stream stream, SaveInfo saveInfo) => new XDocument(ToElement(saveInfo)).Save(stream);

        /// <summary>
        /// 读回 <see cref="Write"/> 写的存储信息，每个节点按契约名由 <see cref="SaveInfoManager"/> 创建。
        /// 没有登记的契约名不猜测，抛出 <see cref="InvalidDataException"/>
        /// </summary>
        public SaveInfo Read(Stream stream) => ReadSaveInfo(XDocument.Load(stream).Root!);

        /// <summary>
        /// Only a contract declared on the exact runtime type counts, since inheritance is off, so
        /// a subclass without its own attribute throws here even if its base has one.
        /// </summary>
        private XElement ToElement(SaveInfo saveInfo)
        {
            var type = saveInfo.GetType();
            var element = new XElement(type.GetCustomAttribute<SaveInfoContractAttribute>(false)?.Name
                                       ?? throw new InvalidOperationException($"{type.FullName} 没有存储信息契约"));
            // Every selected member gets an element even when its value is null; a null value
            // becomes an empty element, which ReadValue turns back into null.
            foreach (var (property, name) in GetMembers(type))
            {
                element.Add(new XElement(name, ToContent(property.GetValue(saveInfo), property.PropertyType)));
            }

            return element;
        }

        private object ToContent(object value, Type declaredType)
        {
            // SaveInfo is matched before IConvertible and IList, so a save info that implements
            // either still nests as an element; strings land in the IConvertible case.
            switch (value)
            {
                case null:
                    return null;
                case SaveInfo saveInfo:
                    return ToElement(saveInfo);
                case IConvertible convertible:
                    // Enums are written by name and read back with Enum.Parse; other values use
                    // the invariant culture, so 1.5 becomes "1.5" under any machine locale.
                    return convertible is Enum ? value.ToString() : convertible.ToString(CultureInfo.InvariantCulture);
                case IList list:
                    var itemType = GetItemType(declaredType);
                    // 空列表写为空文本而不是空元素，读回时仍是列表
                    return list.Count == 0 ? string.Empty : list.Cast<object>().Select(item => new XElement("Item", ToContent(item, itemType)));
                default:
                    // 不是存储信息的值（如 Standard 中的点、画刷）写出其可读写的属性，具体类型与声明的不同时记下类型名
                    var type = value.GetType();
                    // Only public instance properties with a getter, a setter and no index
                    // parameters are written, each under its own property name.
                    var content = GetValueProperties(type).Select(p => new XElement(p.Name, ToContent(p.GetValue(value), p.PropertyType)));
                    // Nullable<T> is unwrapped first, so a Point stored in a Point? property needs
                    // no Type attribute, while a derived object in a base-typed property gets one,
                    // placed before the property elements.
                    return type == (Nullable.GetUnderlyingType(declaredType) ?? declaredType)
                        ? content
                        : content.Prepend<object>(new XAttribute("Type", type.FullName!));
            }
        }

        private SaveInfo ReadSaveInfo(XElement element)
        {
            var contractName = element.Name.LocalName;
            // A name unknown to both the registered factories and SaveInfoProvider stops the whole
            // read instead of skipping that node.
            var saveInfo = SaveInfoManager.Create(contractName)
                           ?? throw new InvalidDataException($"文件中的存储信息契约 {contractName} 没有登记，无法读取");
            // ToDictionary throws on duplicate keys, so two properties of one type must not share
            // a member name.
            var members = GetMembers(saveInfo.GetType()).ToDictionary(member => member.Name, member => member.Property);
            foreach (var child in element.Elements())
            {
                // 没有对应成员的数据（较新版本写的）略过
                if (members.TryGetValue(child.Name.LocalName, out var property))
                {
                    // Members with no element keep whatever the creator set, such as property
                    // initializers.
                    property.SetValue(saveInfo, ReadValue(child, property.PropertyType));
                }
            }

            return saveInfo;
        }

        private object ReadValue(XElement element, Type declaredType)
        {
            var type = Nullable.GetUnderlyingType(declaredType) ?? declaredType;
            // Null was written as an empty element. An empty list was written as empty text, which
            // is not IsEmpty, so it passes this check and comes back as an empty list.
            if (element.IsEmpty)
            {
                return null;
            }

            if (typeof(SaveInfo).IsAssignableFrom(type))
            {
                // The child's contract name, not the declared type, decides which save info is
                // created; Single requires exactly one child.
                return ReadSaveInfo(element.Elements().Single());
            }

            // Must come before the IConvertible branch: enum types are IConvertible too, but
            // Convert.ChangeType cannot turn text into an enum.
            if (type.IsEnum)
            {
                return Enum.Parse(type, element.Value);
            }

            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                return Convert.ChangeType(element.Value, type, CultureInfo.InvariantCulture);
            }

            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type)!;
                // Each Item child is read with the list's item type; for example, List<int> items
                // become ints through ChangeType.
                var itemType = GetItemType(type);
                foreach (var item in element.Elements())
                {
                    list.Add(ReadValue(item, itemType));
                }

                return list;
            }

            if (element.Attribute("Type") is { } typeName)
            {
                // The named type is looked up only in the declared type's assembly and must be
                // that type or derive from it; otherwise the read fails.
                type = type.Assembly.GetType(typeName.Value) is { } named && type.IsAssignableFrom(named)
                    ? named
                    : throw new InvalidDataException($"文件中的类型 {typeName.Value} 不是 {type.FullName}");
            }

            // Uses the parameterless constructor; properties that have no child element keep the
            // values it sets.
            var value = Activator.CreateInstance(type)!;
            foreach (var property in GetValueProperties(type))
            {
                if (element.Element(property.Name) is { } child)
                {
                    property.SetValue(value, ReadValue(child, property.PropertyType));
                }
            }

            return value;
        }

        /// <summary>
        /// Pairs each property with its file member name rather than its own name; runtime-only
        /// members are included only when IsRuntime is set.
        /// </summary>
        private IEnumerable<(PropertyInfo Property, string Name)> GetMembers(Type type) =>
            from property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            let member = property.GetCustomAttribute<SaveInfoMemberAttribute>()
            where member != null && (IsRuntime || !member.IsRuntime)
            select (property, member.Name);

        /// <summary>
        /// No attribute is needed here: every public, readable, writable, non-indexed property is
        /// part of a plain value.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetValueProperties(Type type) =>
            type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0);

        /// <summary>
        /// Uses the first generic argument, so List&lt;T&gt; gives T; non-generic lists and arrays
        /// give object.
        /// </summary>
        private static Type GetItemType(Type listType) => listType.IsGenericType ? listType.GetGenericArguments()[0] : typeof(object);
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
        /// <summary>
        /// Keyed by format and version together; adding a parser for a pair that already exists
        /// replaces the old one.
        /// </summary>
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
            // Set after registering and outside the lock, so GetParser with the same format and
            // version returns it too until that pair is replaced.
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

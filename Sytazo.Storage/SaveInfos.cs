// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Storage
{
    /// <summary>
    /// None of these classes adds members to SaveInfo. Each is told apart only by the contract
    /// string in its attribute, so renaming a class keeps what is written to the file, while
    /// editing the string changes it.
    /// </summary>
    [SaveInfoContract("Document")]
    public class CompoundDocumentSaveInfo : SaveInfo { }

    [SaveInfoContract("SaveInfoMetadataFile", Description = "存储元数据的描述")]
    public class MetadataFileSaveInfo : SaveInfo { }

    [SaveInfoContract("MetadataContract")]
    public class MetadataSaveInfo : SaveInfo { }

    [SaveInfoContract("Reference")]
    public class ReferenceSaveInfo : SaveInfo { }

    [SaveInfoContract("Relationship")]
    public class RelationshipSaveInfo : SaveInfo { }

    [SaveInfoContract("StorableTypeItem")]
    public class ItemSaveInfo : SaveInfo { }

    [SaveInfoContract("ContentParser", Description = "文档转换信息的描述")]
    public class FileContentParserSaveInfo : SaveInfo { }
}

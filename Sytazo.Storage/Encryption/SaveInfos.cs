// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Storage.Encryption
{
    /// <summary>
    /// Recorded in files as "AesFileContentParser" rather than by class name.
    /// </summary>
    [SaveInfoContract("AesFileContentParser")]
    public class AesFileContentParserSaveInfo : SaveInfo { }
}

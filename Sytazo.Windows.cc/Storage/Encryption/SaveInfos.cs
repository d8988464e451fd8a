using Sytazo.Storage;

namespace Sytazo.Storage.Encryption
{
    [SaveInfoContract("AesFileContentParser")]
    public class AesFileContentParserSaveInfo : SaveInfo { }
}

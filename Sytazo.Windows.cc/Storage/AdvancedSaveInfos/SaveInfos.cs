using Sytazo.Storage;

namespace Sytazo.Storage.AdvancedSaveInfos
{
    [SaveInfoContract("SaveInfoMetadata")]
    public class AdvancedSaveInfoMetadata : SaveInfo { }
}

using Sytazo.Storage;

namespace Sytazo.Storage.Standard
{
    [SaveInfoContract("Adjust")]
    public class AdjustSaveInfo : SaveInfo { }
}

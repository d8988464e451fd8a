using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Subject.OralEnglishTesting
{
    [SaveInfoContract("OralEnglishTesting", Description = "口语测评")]
    public class OralEnglishTestingSaveInfo : SaveInfo { }
}

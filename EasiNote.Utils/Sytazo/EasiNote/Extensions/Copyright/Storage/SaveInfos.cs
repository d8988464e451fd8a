using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Copyright.Storage
{
    [SaveInfoContract("CopyrightExtension")]
    public class CopyrightBoardExtensionSaveInfo : SaveInfo { }

    [SaveInfoContract("Copyright")]
    public class CopyrightSaveInfo : SaveInfo { }
}

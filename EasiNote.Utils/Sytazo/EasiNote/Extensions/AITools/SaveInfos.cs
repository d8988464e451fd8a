using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.AITools
{
    [SaveInfoContract("AIToolButton")]
    public class AIToolButtonSaveInfo : SaveInfo { }

    [SaveInfoContract("AIToolCard")]
    public class AIToolCardSaveInfo : SaveInfo { }

    [SaveInfoContract("AITool")]
    public class AIToolSaveInfo : SaveInfo { }
}

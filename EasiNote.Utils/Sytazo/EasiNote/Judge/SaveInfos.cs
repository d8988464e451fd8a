using Sytazo.Storage;

namespace Sytazo.EasiNote.Judge
{
    [SaveInfoContract("JudgeBeAttackedResource")]
    public class JudgeBeAttackedResourceItem : SaveInfo { }

    [SaveInfoContract("JudgeCustomHead")]
    public class JudgeCustomHead : SaveInfo { }

    [SaveInfoContract("JudgeResourcesExtension")]
    public class JudgeResourcesExtension : SaveInfo { }

    [SaveInfoContract("JudgeRole")]
    public class JudgeRoleSaveInfo : SaveInfo { }
}

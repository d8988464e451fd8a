using Sytazo.Storage;

namespace Sytazo.Paint.Inks.InkEffectModule
{
    [SaveInfoContract("VisualEffectInkElement", Description = "特效笔迹的存储信息")]
    public class VisualEffectInkElementSaveInfo : SaveInfo { }
}

using Sytazo.Storage;

namespace Sytazo.Paint.Inks.Storage
{
    [SaveInfoContract("BeautifiedInk", Description = "美化笔")]
    public class BeautifiedInkSaveInfo : SaveInfo { }

    [SaveInfoContract("Ink")]
    public class HardPenInkSaveInfo : SaveInfo { }

    [SaveInfoContract("ImageInk", Description = "图案笔")]
    public class ImageInkSaveInfo : SaveInfo { }

    [SaveInfoContract("RoadInk", Description = "图案笔")]
    public class RoadInkSaveInfo : SaveInfo { }
}

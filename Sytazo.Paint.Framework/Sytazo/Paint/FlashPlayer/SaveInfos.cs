using Sytazo.Storage;

namespace Sytazo.Paint.FlashPlayer
{
    [SaveInfoContract("Flash", Description = "Flash")]
    public class FlashSaveInfo : SaveInfo { }
}

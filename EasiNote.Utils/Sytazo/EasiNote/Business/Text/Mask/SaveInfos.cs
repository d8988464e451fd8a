using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Text.Mask
{
    [SaveInfoContract("TextMask")]
    public class TextMaskSaveInfo : SaveInfo { }

    [SaveInfoContract("MaskSegmentSaveInfo")]
    public class MaskSegmentSaveInfo : SaveInfo { }
}

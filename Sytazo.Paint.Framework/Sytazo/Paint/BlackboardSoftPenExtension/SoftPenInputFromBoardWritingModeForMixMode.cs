using Sytazo.Paint.Inks;

namespace Sytazo.Paint.BlackboardSoftPenExtension
{
    /// <summary>
    /// 放在混合模式（笔和擦除手势，见 EraserMixModeExtension）里使用的笔
    /// </summary>
    public class SoftPenInputFromBoardWritingModeForMixMode : SoftPenInputFromBoardWritingMode
    {
    }
}

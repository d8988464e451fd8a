using Sytazo.Paint.Inks;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 在图片上批注的笔：笔迹的颜色、粗细和倍数取画板的墨迹设置，每一笔可以撤销
    /// </summary>
    public class PhotoShowsWritingMode : SoftPenMode
    {
    }
}

/*
 * Side a touch report belongs to; NONE is zero, the default.
 */
namespace BoardService.FourSidesInfraredBlackboard
{
    /// <summary>
    /// 上报触摸的区间
    /// </summary>
    public enum TouchRegion
    {
        NONE = 0,
        LEFT = 1,
        RIGHT = 2,
    }
}

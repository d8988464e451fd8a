/*
 * A record's state byte 1, 2 or 3 maps to DOWN, MOVE or UP; 0 is NONE.
 */
namespace BoardService.FourSidesInfraredBlackboard
{
    /// <summary>
    /// 触摸点的状态。报文里每个触摸记录以一个字节的状态开头，所以它占一个字节
    /// </summary>
    public enum TouchStatus : byte
    {
        NONE = 0,
        DOWN = 1,
        MOVE = 2,
        UP = 3,
    }
}

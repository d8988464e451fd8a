// Stand-in for the infrared blackboard frame's SDK: the touch data it reports.
namespace Sytazo.Paint.FourSidesInfraredBlackboardSDK;

/// <summary>
/// The state of a touch point in a report.
/// </summary>
public enum TouchStatus : byte
{
    NONE = 0,
    DOWN = 1,
    MOVE = 2,
    UP = 3,
}

/// <summary>
/// The part of the frame that reported the touch.
/// </summary>
public enum TouchRegion
{
    NONE = 0,
    LEFT = 1,
    RIGHT = 2,
}

/// <summary>
/// One touch: position, raw contact size, region, id and state.
/// </summary>
public class TouchEventArgs : EventArgs
{
    public TouchEventArgs(double x, double y, ushort w, ushort h, TouchRegion region, int id, TouchStatus touchStatus)
    {
        X = x;
        Y = y;
        W = w;
        H = h;
        Region = region;
        ID = id;
        TouchStatus = touchStatus;
    }

    public double X { get; }

    public double Y { get; }

    public ushort W { get; }

    public ushort H { get; }

    public int ID { get; }

    public TouchStatus TouchStatus { get; }

    public TouchRegion Region { get; }
}

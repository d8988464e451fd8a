// Stand-in for the infrared blackboard frame's SDK: the connection to the frame's MCU. The frame
// cannot be had here; a started connector reports the touches that DebugInputConnector fakes.
namespace Sytazo.Paint.FourSidesInfraredBlackboardSDK;

/// <summary>
/// The protocol version of the frame's MCU.
/// </summary>
public enum MCUVersion
{
    Ver4 = 4,
}

public class MCUConnector
{
    internal static readonly List<MCUConnector> Started = new();

    /// <summary>
    /// A touch reported by the frame.
    /// </summary>
    public event EventHandler<TouchEventArgs>? Touch;

    /// <summary>
    /// Connects to the frame; touches are reported from now on.
    /// </summary>
    public void Start(MCUVersion version)
    {
        lock (Started)
        {
            Started.Add(this);
        }
    }

    internal void OnTouch(TouchEventArgs e) => Touch?.Invoke(this, e);
}

/// <summary>
/// Feeds touches to every started <see cref="MCUConnector"/>, as if the frame reported them.
/// </summary>
public static class DebugInputConnector
{
    public static void FakeInput(TouchEventArgs e)
    {
        MCUConnector[] connectors;
        lock (MCUConnector.Started)
        {
            connectors = MCUConnector.Started.ToArray();
        }

        foreach (var connector in connectors)
        {
            connector.OnTouch(e);
        }
    }
}

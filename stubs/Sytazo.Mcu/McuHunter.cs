// Stand-in for the touch-frame MCU library's device search (a device that cannot be had here): the
// "detected" MCU is the one named by the environment variable SYTAZO_MCU as "vid:pid" (decimal,
// e.g. 8183:3920); without it no MCU is found.
namespace Sytazo.Mcu;

public static class McuHunter
{
    /// <summary>
    /// The MCU found by the last search, or null.
    /// </summary>
    public static UsbId? DetectedMcu { get; private set; }

    /// <summary>
    /// Searches for the MCU; true when one is found.
    /// </summary>
    public static bool FindMcu()
    {
        var parts = Environment.GetEnvironmentVariable("SYTAZO_MCU")?.Split(':');
        DetectedMcu = parts is { Length: 2 } && int.TryParse(parts[0], out var vid) && int.TryParse(parts[1], out var pid)
            ? new UsbId(vid, pid)
            : null;
        return DetectedMcu != null;
    }

    /// <summary>
    /// The MCU already found, else the result of a new search.
    /// </summary>
    public static UsbId? GetOrFindMcu()
    {
        if (DetectedMcu == null)
        {
            FindMcu();
        }

        return DetectedMcu;
    }
}

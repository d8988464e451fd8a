// Stand-in for the touch-frame MCU library's HID device enumeration (a device that cannot be had
// here): the device paths are those listed, separated by ';', in the environment variable
// SYTAZO_HID_DEVICES; without it there are none.
namespace Sytazo.Mcu.MCBoard;

public static class HidDevices
{
    /// <summary>
    /// The paths of the HID collections of the given MCU.
    /// </summary>
    public static IEnumerable<string> GetDevicePaths(UsbId mcu) =>
        Environment.GetEnvironmentVariable("SYTAZO_HID_DEVICES")?.Split(';', StringSplitOptions.RemoveEmptyEntries)
        ?? Array.Empty<string>();
}

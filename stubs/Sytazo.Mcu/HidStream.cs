// Stand-in for the touch-frame MCU library's HID stream: opens the device path (or, here, any file
// that replays reports) for asynchronous reading.
namespace Sytazo.Mcu;

public class HidStream : FileStream
{
    public HidStream(string devicePath)
        : base(devicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 64, useAsync: true)
    {
    }
}

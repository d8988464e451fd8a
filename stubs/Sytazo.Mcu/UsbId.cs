// Stand-in for the touch-frame MCU library: the USB vendor and product id of a detected MCU.
namespace Sytazo.Mcu;

public class UsbId
{
    public UsbId(int vid, int pid)
    {
        Vid = vid;
        Pid = pid;
    }

    public int Vid { get; }

    public int Pid { get; }

    public override string ToString() => $"{Vid}:{Pid}";
}

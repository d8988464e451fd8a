/*
 * Declares an empty class that implements IComputingDeviceDetector.
 */
using Sytazo.EasiNote.Hardware.ComputingDevice;

namespace Sytazo.EasiNote.Business.Hardware.ComputingDevice
{
    public class ComputingDeviceDetector : IComputingDeviceDetector
    {
    }
}

// Stand-in for the touch-frame MCU library: tells a seventh-generation touch frame (the maker's
// list of them cannot be had here): the MCU is one when the environment variable
// SYTAZO_MCU_GENERATION is 7.
namespace Sytazo.Mcu;

public static class Generation7Helper
{
    public static bool IsGeneration7Device(UsbId mcu) => Environment.GetEnvironmentVariable("SYTAZO_MCU_GENERATION") == "7";
}

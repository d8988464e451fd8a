/*
 * Result codes for reports: 0 is success, uint.MaxValue is unknown.
 */
namespace Sytazo.EasiPlugins.Models;

public enum ErrorCode : uint
{
    Success = 0,
    OsVersionTooOld = 0x00010001,
    DriveNotCompatible = 0x00010010,
    Unknown = uint.MaxValue,
}

/*
 * A configuration section whose Type is compared against the fixed Iwb and PC identifiers to
 * decide the device kind.
 */
using Sytazo.Configurations;

namespace Sytazo.EasiNote.Tasks;

internal class DeviceInfoConfiguration : Configuration
{
    public const string Iwb = "228756AD-0620-497E-94FB-4022DB99C853";

    public const string PC = "07BFE486-A99E-430C-8CCE-8A9955417614";

    public string Type
    {
        get => GetString();
        set => SetValue(value);
    }
}

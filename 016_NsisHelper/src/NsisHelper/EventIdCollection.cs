/*
 * Event key strings kept as static readonly fields so callers share one definition; each value is
 * its field name in underscore form, ready to pass to EventReporter.ReportEvent.
 */
namespace NsisHelper;

internal class EventIdCollection
{
    public static readonly string SoftwareUninstallStart = "Software_Uninstall_Start";
    public static readonly string SoftwareUninstallComplete = "Software_Uninstall_Complete";
    public static readonly string SoftwareUninstallDirect = "Software_Uninstall_Direct";
    public static readonly string SoftwareUninstallSubmint = "Software_Uninstall_Submint";
    public static readonly string SoftwareUninstallUpgrade = "Software_Uninstall_Upgrade";
}

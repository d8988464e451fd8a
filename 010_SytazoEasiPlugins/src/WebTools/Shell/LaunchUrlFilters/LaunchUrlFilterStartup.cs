/*
 * Registers the three launch URL filters with the shared factory; this order is the order in which
 * matching filters later run.
 */
using Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters.UrlFilters;

namespace Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters;

internal static class LaunchUrlFilterStartup
{
    public static void RegisterLaunchFilter()
    {
        LaunchUrlFilterFactory.RegisterFilter(new BravalioUrlFilter());
        LaunchUrlFilterFactory.RegisterFilter(new ThirdContentUrlFilter());
        LaunchUrlFilterFactory.RegisterFilter(new ManagedWebToolUrlFilter());
    }
}

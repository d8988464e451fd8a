/*
 * Contract for filters that test whether a UI item's launch URL matches and then transform a
 * LaunchUrlFilterContext.
 */
using Sytazo.EasiPlugins.WebTools.Models;


namespace Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters;

public interface ILaunchUrlFilter
{
    string FilterKey { get; }

    bool IsMatch(ExtensionUIItem uiItem, string url);

    LaunchUrlFilterContext Filter(ExtensionUIItem uiItem, LaunchUrlFilterContext context);
}

/*
 * Passes the launch URLs of managed web tools through a shared redirect handler, matched by the
 * tool's key. Tools that open in the outer browser keep their URL.
 */
using Sytazo.EasiNote.AppCenterCore.ManagedTools.Management.WebFE;
using Sytazo.EasiPlugins.WebTools.Models;
using Sytazo.IO;

namespace Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters.UrlFilters;

class ManagedWebToolUrlFilter : ILaunchUrlFilter
{
    public string FilterKey { get; } = nameof(ManagedWebToolUrlFilter);

    public bool IsMatch(ExtensionUIItem uiItem, string url)
    {
        if (ManageWebToolUrlRedirectHandler.Handler == null)
        {
            Log.Warn($"[{nameof(ManagedWebToolUrlFilter)}][Match] Handler is null. {uiItem.Name} {uiItem.Key}");
            return false;
        }
        return ManageWebToolUrlRedirectHandler.Handler.Match(uiItem.Key);
    }

    public LaunchUrlFilterContext Filter(ExtensionUIItem uiItem, LaunchUrlFilterContext context)
    {
        if (ManageWebToolUrlRedirectHandler.Handler == null)
        {
            Log.Warn($"[{nameof(ManagedWebToolUrlFilter)}] Handler is null. {uiItem.Name} {uiItem.Key}");
            // An empty context has every field null, which ApplyFilter treats as no change.
            return new LaunchUrlFilterContext();
        }

        if (context.Url == null || string.IsNullOrWhiteSpace(context.Url))
        {
            Log.Warn($"[{nameof(ManagedWebToolUrlFilter)}] Url is empty. {uiItem.Name} {uiItem.Key}");
            return context;
        }

        // Tools opened in the outer browser are returned as they came, without asking the handler.
        if (uiItem.WindowType == WindowType.OuterBrowser)
        {
            return context;
        }

        // The handler's result replaces the URL as it is; if that result is null, ApplyFilter
        // keeps the previous URL.
        var redirectedUrl = ManageWebToolUrlRedirectHandler.Handler.Filter(uiItem.Key, context.Url);
        context.Url = redirectedUrl;
        return context;
    }
}

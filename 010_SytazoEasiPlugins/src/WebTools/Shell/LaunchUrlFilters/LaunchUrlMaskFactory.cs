/*
 * Holds a process-wide list of launch URL filters and picks those that match a tool and URL. It
 * then runs them in sequence, so each filter sees the context left by the ones before it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Sytazo.EasiPlugins.WebTools.Models;

namespace Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters;

public class LaunchUrlFilterContext
{
    public string Url { get; set; }

    public string Title { get; set; }

    public ImageSource Icon { get; set; }
}

public static class LaunchUrlFilterFactory
{
    private static IList<ILaunchUrlFilter> LaunchUrlFilters { get; } = new List<ILaunchUrlFilter>();

    public static void RegisterFilter(ILaunchUrlFilter filter)
    {
        // A filter whose key is already registered is ignored, so registering again keeps the
        // first instance.
        if (LaunchUrlFilters.Any(f => f.FilterKey == filter.FilterKey))
        {
            return;
        }

        LaunchUrlFilters.Add(filter);
    }

    public static IList<ILaunchUrlFilter> GetFilter(ExtensionUIItem webItem, string url)
    {
        return LaunchUrlFilters.Where(f => f.IsMatch(webItem, url)).ToList();
    }

    public static LaunchUrlFilterContext ApplyFilter(
        IList<ILaunchUrlFilter> filters, ExtensionUIItem webItem, string url)
    {
        var context = new LaunchUrlFilterContext()
        {
            Url = url
        };
        foreach (var filter in filters)
        {
            var newContext = filter.Filter(webItem, context);

            // A null field in a filter's result keeps the earlier value, so a filter that returns
            // an empty context changes nothing.
            context.Icon = newContext.Icon ?? context.Icon;
            context.Title = newContext.Title ?? context.Title;
            context.Url = newContext.Url ?? context.Url;
        }
        return context;
    }
}

/*
 * Adds a token query parameter to launch URLs for the two partner portal hosts. In cloud mode the
 * token comes from the command options; otherwise it is requested from the shell over IPC. URLs
 * that already carry a token are left unchanged.
 */
using System;
using System.Linq;
using Sytazo.EasiNote.Business.CustomStartup.Ipc;
using static Sytazo.EasiNote.EN;
using Sytazo.EasiNote.IPCLinks;
using Sytazo.EasiNote.Utils.Browsers;
using Sytazo.EasiPlugins.WebTools.Models;
using Sytazo.IO;

namespace Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters.UrlFilters;

class BravalioUrlFilter : ILaunchUrlFilter
{
    public string FilterKey { get; } = nameof(BravalioUrlFilter);

    public bool IsMatch(ExtensionUIItem uiItem, string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }
        // The match ignores case because the URL is lowered first, and a hit anywhere in the
        // string counts, including in the path or query.
        if (url.ToLower().Contains("portal.partner.example") || url.ToLower().Contains("portal.partner-test.example"))
        {
            return true;
        }
        return false;
    }

    public LaunchUrlFilterContext Filter(ExtensionUIItem uiItem, LaunchUrlFilterContext context)
    {
        var url = context.Url;
        if (url == null || string.IsNullOrWhiteSpace(url))
        {
            return context;
        }
        Log.Info($"[{nameof(BravalioUrlFilter)}] " + url);

        // Returning here keeps the existing token and avoids adding a second one.
        if (url.ToLower().Contains("token="))
        {
            return context;
        }

        var thirdToken = GetBravalioThirdToken();
        Log.Info($"[{nameof(BravalioUrlFilter)}] thirdToken: " + (string.IsNullOrWhiteSpace(thirdToken) ? "<empty>" : "<hidden>"));
        url = AppendTokenQuery(url, thirdToken);
        // Logs the URL rebuilt with a placeholder in place of the real token, so the token value
        // is not written to the log.
        Log.Info($"[{nameof(BravalioUrlFilter)}] New Url: " + AppendTokenQuery(context.Url, "<hidden>"));

        context.Url = url;

        return context;
    }

    private static string AppendTokenQuery(string url, string thirdToken)
    {
        return UrlUtils.AppendQuery(url, "token", thirdToken);
    }

    private string GetBravalioThirdToken()
    {
        if (CommandOptions.IsCloud)
        {
            return CommandOptions.ThirdToken;
        }
        else
        {
            var (done, result) =
                IPCLinkProviderFactory.ShellLinkProvider.ClientRequestHandler.RequestValue<CustomStartupIpcDto>("CustomStartupIpcKeys_AskCustomStartupInfo");
            if (!done || string.IsNullOrWhiteSpace(result.ThirdToken))
            {
                Log.Error("没有从 cloud 端获取到 ThirdToken");
            }

            return result?.ThirdToken;
        }
    }
}

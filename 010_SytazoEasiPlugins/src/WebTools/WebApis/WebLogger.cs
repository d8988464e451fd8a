/*
 * Shared static logger, settable by any caller, with its getter annotated as non-null.
 */
using System.Diagnostics.CodeAnalysis;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.WebTools.WebApis
{
    public static class WebLogger
    {
        public static ILogger Current { [return: NotNull] get; set; }
    }
}

/*
 * Static wrappers for reading configuration files and for reporting results as events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sytazo.Configurations;
using Sytazo.Configurations.Core;
using Sytazo.EasiPlugins.Models;
using Sytazo.Net.WebServices.EventReport;

namespace dotnetCampus.EasiPlugins;

internal static class SafeEN
{
    public static class Config
    {
        public static IAppConfigurator FromFile(string fileName)
        {
            return ConfigurationFactory.FromFile(fileName).CreateAppConfigurator();
        }

        /// <summary>
        /// Awaits a reload of external changes before creating the configurator, so values changed
        /// outside this process are picked up.
        /// </summary>
        public static async Task<IAppConfigurator> FromFileWithReload(string fileName)
        {
            var repo = ConfigurationFactory.FromFile(fileName);
            await repo.ReloadExternalChangesAsync();
            return repo.CreateAppConfigurator();
        }
    }

    public static class Collection
    {
        /// <summary>
        /// Reports through EN.Collection cast to IEventReporter, with keys compared without regard
        /// to case. result_type holds the enum name, such as "Success", or the number when the
        /// value is undefined.
        /// </summary>
        public static void ReportResult(string key, ErrorCode result, string message)
        {
            ((IEventReporter)Sytazo.EasiNote.EN.Collection).ReportEvent(key, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                ["result_type"] = result.ToString(),
                ["message"] = message,
            });
        }
    }
}

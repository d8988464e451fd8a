/*
 * Static helpers that load an app configurator from a file and report a result event carrying an
 * error code.
 */
using Sytazo.Configurations;
using Sytazo.EasiPlugins.Models;
using Sytazo.Net.WebServices.EventReport;

namespace dotnetCampus.EasiPlugins;

static class SafeEN
{
    public static class Config
    {
        public static IAppConfigurator FromFile(string fileName)
        {
            return Sytazo.Configurations.Core.ConfigurationFactory.FromFile(fileName).CreateAppConfigurator();
        }

        /// <summary>
        /// Unlike FromFile, this reloads external changes to the file before creating the
        /// configurator.
        /// </summary>
        public static async Task<IAppConfigurator> FromFileWithReload(string fileName)
        {
            var repo = Sytazo.Configurations.Core.ConfigurationFactory.FromFile(fileName);
            await repo.ReloadExternalChangesAsync();
            return repo.CreateAppConfigurator();
        }
    }

    public static class Collection
    {
        /// <summary>
        /// Reports under the given key a property map with the code's enum name as result_type, for
        /// example "Unknown", along with the message; property keys compare case-insensitively.
        /// </summary>
        public static void ReportResult(string key, ErrorCode result, string message)
        {
            ((IEventReporter)Sytazo.EasiNote.EN.Collection).ReportEvent(key, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                {"result_type", result.ToString()},
                {"message", message},
            });
        }
    }
}

/*
 * Launches the shell for the three Bravalio custom startup modes. For other modes it does nothing.
 * For a Bravalio mode it resumes the foreground, then starts a BravalioEditingStartupProvider in
 * Edit mode for the two editing spellings or Display mode for BravalioDisplay, passing the
 * courseware id and user token from the options. Provider exceptions are logged, and the handler
 * reports true on every path.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.CustomStartup;
using Sytazo.EasiNote.Customs.FeatureControllers.EvidenceData;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    internal class BravalioCustomModeHandler : IStartupModeHandler
    {
        public async Task<bool> Handler(StartupModeContext context)
        {
            // Modes other than the three Bravalio values are left to other handlers; returning true
            // here only marks this handler as done, it does not claim the launch.
            if (!(CustomStartupModeData.CustomStartupMode.IsEqualIgnoreCase("BravalioEditing")
                  || CustomStartupModeData.CustomStartupMode.IsEqualIgnoreCase("BravalioCourseEditing")
                  || CustomStartupModeData.CustomStartupMode.IsEqualIgnoreCase("BravalioDisplay")))
                return true;

            // The foreground is resumed before the provider starts, and only for Bravalio modes.
            await context.ResumeForegroundAsync();

            var options = context.Options;

            try
            {
                // Both editing spellings open in edit mode; only BravalioDisplay reaches the
                // display branch.
                if (CustomStartupModeData.CustomStartupMode.IsEqualIgnoreCase("BravalioEditing")
                    || CustomStartupModeData.CustomStartupMode.IsEqualIgnoreCase("BravalioCourseEditing"))
                {
                    HandleBravalioEditing(options);
                }
                else
                {
                    HandleBravalioDisplay(options);
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the handler still returns true.
                Log.Error("BravalioEditingStartupProvider", e);
            }

            return true;
        }

        private void HandleBravalioEditing(Options options)
        {
            Log.Info($"[StartupModeDispatcher] {CustomStartupModeData.CustomStartupMode} cid:{options.CoursewareId}");
            var provider = new BravalioEditingStartupProvider(AppMode.Edit, options.CoursewareId, options.UserToken);
            provider.Start();
        }

        private void HandleBravalioDisplay(Options options)
        {
            Log.Info($"[StartupModeDispatcher] {CustomStartupModeData.CustomStartupMode} cid:{options.CoursewareId}");
            // Same provider class as the editing case; only the AppMode argument differs.
            var provider = new BravalioEditingStartupProvider(AppMode.Display, options.CoursewareId, options.UserToken);
            provider.Start();
        }
    }
}

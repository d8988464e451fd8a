/*
 * In shell mode, registers a BravalioResourceFeatureEntryController into the shell list, using the
 * same controller type as the cloud initializer.
 */
using Rennorex.Logging;
using Sytazo.EasiPlugins.WebTools.FeatureEntry.FeatureEntryControllers;

namespace Sytazo.EasiPlugins.WebTools.FeatureEntry.Initialize
{
    internal class ShellFeatureEntryInitializer : FeatureEntryInitializer
    {
        public ShellFeatureEntryInitializer(ILogger logger, IList<IPluginFeatureEntryController> controllerCollection) : base(logger, controllerCollection)
        {
        }

        public override void CollectPluginFeatureEntryController()
        {
            // Each call appends another controller to the shared list.
            ControllerCollection.Add(new BravalioResourceFeatureEntryController(Logger));
        }
    }
}

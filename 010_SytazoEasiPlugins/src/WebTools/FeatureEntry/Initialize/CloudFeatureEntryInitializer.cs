/*
 * In cloud mode, registers a BravalioResourceFeatureEntryController into the list that
 * FeatureEntryFactory passes in, sharing the initializer's logger.
 */
using Rennorex.Logging;
using Sytazo.EasiPlugins.WebTools.FeatureEntry.FeatureEntryControllers;

namespace Sytazo.EasiPlugins.WebTools.FeatureEntry.Initialize
{
    internal class CloudFeatureEntryInitializer : FeatureEntryInitializer
    {
        public CloudFeatureEntryInitializer(ILogger logger, IList<IPluginFeatureEntryController> controllerCollection) : base(logger, controllerCollection)
        {
        }

        public override void CollectPluginFeatureEntryController()
        {
            // Each call appends another controller to the shared list.
            ControllerCollection.Add(new BravalioResourceFeatureEntryController(Logger));
        }
    }
}

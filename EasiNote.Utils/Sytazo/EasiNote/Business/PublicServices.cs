/*
 * Declares four empty classes, each implementing one of four public API service interfaces.
 */
using Sytazo.EasiNote.PublicApi;

namespace Sytazo.EasiNote.Business
{
    public class ClientModuleUsabilityService : IClientModuleUsabilityService
    {
    }

    public class PublicSupporter : IPublicSupporter
    {
    }

    public class ModuleUsageProvider : IModuleUsageProvider
    {
    }

    public class NoviceGuideProvider : INoviceGuideProvider
    {
    }
}

using Sytazo.EasiNote.Business.Cloud;

namespace Sytazo.EasiNote.UI.TeachingPlan.Export
{
    /// <summary>
    /// Declares no members of its own.
    /// </summary>
    public class TeachingPlanExportProvider : ITeachingPlanExportProvider
    {
    }
}

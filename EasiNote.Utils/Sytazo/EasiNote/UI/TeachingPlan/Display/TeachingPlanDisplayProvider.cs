using Sytazo.EasiNote.Business.Cloud;

namespace Sytazo.EasiNote.UI.TeachingPlan.Display
{
    /// <summary>
    /// Declares no members of its own.
    /// </summary>
    public class TeachingPlanDisplayProvider : ITeachingPlanDisplayProvider
    {
    }
}

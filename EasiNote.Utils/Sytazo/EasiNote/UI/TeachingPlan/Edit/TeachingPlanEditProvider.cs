using Sytazo.EasiNote.Business.Cloud;

namespace Sytazo.EasiNote.UI.TeachingPlan.Edit
{
    /// <summary>
    /// Declares no members of its own.
    /// </summary>
    public class TeachingPlanEditProvider : ITeachingPlanEditProvider
    {
    }
}

// Stand-in for the collaborative editing server, which cannot be had here: no courseware is opened collaboratively,
// so going back to editing has nothing to rejoin.
using System.Threading.Tasks;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.Collaborations.Procedure.Opening
{
    /// <summary>
    /// 从授课回到编辑时，重新加入协同编辑的课件
    /// </summary>
    public class CollaborationDocumentBackToEditHandler
    {
        public Task OnBackToEdit()
        {
            Log.Info("[Collaboration] The collaborative editing server is not available here: nothing to rejoin.");
            return Task.CompletedTask;
        }
    }
}

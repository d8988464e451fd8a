// Stand-in for the membership (VIP) task service, part of the sign-in and billing services that cannot be had
// here: no task module is started.
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Business.Cloud
{
    public class VipTaskCloudProviderProxy : IVipTaskCloudProvider
    {
        public void InitialVipTaskModule()
        {
        }

        public Task ExitVipTaskModule() => Task.CompletedTask;
    }
}

using System.IO;
using Sytazo.Composition;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.CloudClassroom;
using Sytazo.EasiNote.UI.CloudClassroom.Web;
using Sytazo.EasiNote.Web;
using Sytazo.EasiNote.Web.Filters;
using Sytazo.IO;
using Calnelio.Live.Api;
using Calnelio.Live.Core;
using EasiNote.IndependentUpload;
using Sytazo.Paint.Media;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 初始化迷你直播间模块相关配置
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        Scheduler = StartupScheduler.Background,
        BeforeTasks = "LaunchStartup",
        AfterTasks = "CoreUI",
        CriticalLevel = StartupCriticalLevel.AbsoluteCritical)]
    public class CloudClassroomStartup : StartupTask
    {
        /// <inheritdoc/>
        protected override Task RunAsync(IStartupContext context)
        {
            ILiveRoomManager liveRoomManager = new LiveRoomManager();
            IWebClassroomProvider webClassroomProvider = new WebClassroomProvider();

            // Both instances are captured once, so every Get returns the same manager and provider
            // that the cloud provider also wraps.
            Container.Current.Set(() => liveRoomManager);
            Container.Current.Set(() => webClassroomProvider);
            // Factory creates a new CalnelioCloudProvider per resolve, but each shares the singletons
            // above.
            Container.Current.Set<IClassroomCloudProvider>(() => new CalnelioCloudProvider(webClassroomProvider, liveRoomManager));
            // The page's requests open rooms through one subscription, however often the provider is built.
            CalnelioCloudProvider.OpenLiveRoomsOnRequest(webClassroomProvider);

            // What a room reads when it is built: the playback upload (one provider keeps the progress
            // of every group) and the test sound's player.
            IUploadProvider uploadProvider = new LocalUploadProvider(Path.Combine(EN.Path.ApplicationDataFolder, "Uploads"));
            Container.Current.Set(() => uploadProvider);
            Container.Current.Set(() => new PlaybackUploadWebService());
            Container.Current.Set<IMediaProxy>(() => new SilentMediaProxy());
            return CompletedTask;
        }
    }
}

using Calnelio.Live.Api;
using Sytazo.Composition;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Cloud.Tasks;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.CloudClassroom.Web;

namespace Tests.CloudClassroom;

/// <summary>
/// The cloud page's room requests, joined by CloudClassroomStartup as the startup manager runs it (the room manager
/// is then the test's, as the real one opens windows). The account and the room manager are the process's, so this
/// runs in the collection of the live server's tests, which set them too.
/// </summary>
[Collection(nameof(LiveReporter))]
public class CloudClassroomTests
{
    [Fact]
    public void ARequestOpensOneRoomHoweverOftenTheCloudProviderIsLookedUp()
    {
        var account = EN.Account;
        EN.ENStaticInfoHelper.SetAccount(new AccountServiceWrapper());
        try
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            new CloudClassroomStartup().RunTaskAsync(new StartupContext(ConfigurationFactory.FromFile(Path.Combine(folder, "c.fkv")))).Wait();
            var rooms = new CountingRoomManager();
            Container.Current.Set<ILiveRoomManager>(() => rooms);
            var web = (WebClassroomProvider) Container.Current.Get<IWebClassroomProvider>();

            web.RequestLiveRoom("class-1", true, new LiveExtensionInfo());
            Container.Current.Get<IClassroomCloudProvider>();
            Container.Current.Get<IClassroomCloudProvider>();
            web.RequestLiveRoom("class-2", false, new LiveExtensionInfo());

            Assert.Equal(["video class-1", "audio class-2"], rooms.Opened);
        }
        finally
        {
            EN.ENStaticInfoHelper.SetAccount(account);
        }
    }

    private sealed class CountingRoomManager : ILiveRoomManager
    {
        public List<string> Opened { get; } = new();
        public ILiveRoom? Current => null;
        public void OpenAudioLiveWindow(string classId, LiveExtensionInfo extensionInfo) => Opened.Add("audio " + classId);
        public void OpenVideoLiveWindow(string classId, LiveExtensionInfo extensionInfo) => Opened.Add("video " + classId);
    }
}

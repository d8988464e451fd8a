using Calnelio.Live.Api;
using Sytazo.Composition;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.UI.CloudClassroom;
using Sytazo.EasiNote.UI.CloudClassroom.Web;

namespace Tests.CloudClassroom;

/// <summary>
/// The cloud page's room requests, joined as CloudClassroomStartup joins them (the room manager is the test's, as
/// the real one opens windows).
/// </summary>
public class CloudClassroomTests
{
    [Fact]
    public void ARequestOpensOneRoomHoweverOftenTheCloudProviderIsLookedUp()
    {
        var web = new WebClassroomProvider();
        var rooms = new CountingRoomManager();
        var container = new Container();
        container.Set<IClassroomCloudProvider>(() => new CalnelioCloudProvider(web, rooms));
        CalnelioCloudProvider.OpenLiveRoomsOnRequest(web, rooms);

        web.RequestLiveRoom("class-1", true, new LiveExtensionInfo());
        container.Get<IClassroomCloudProvider>();
        container.Get<IClassroomCloudProvider>();
        web.RequestLiveRoom("class-2", false, new LiveExtensionInfo());

        Assert.Equal(["video class-1", "audio class-2"], rooms.Opened);
    }

    private sealed class CountingRoomManager : ILiveRoomManager
    {
        public List<string> Opened { get; } = new();
        public ILiveRoom? Current => null;
        public void OpenAudioLiveWindow(string classId, LiveExtensionInfo extensionInfo) => Opened.Add("audio " + classId);
        public void OpenVideoLiveWindow(string classId, LiveExtensionInfo extensionInfo) => Opened.Add("video " + classId);
    }
}

/*
 * Holds the live server, playback server, device server and conversion manager given to its
 * constructor, and exposes them as read-only properties. Dispose releases only the conversion
 * manager and the device server.
 */
using System;
using EasiNote.DocumentConversion;
using Calnelio.Live.Api;

namespace Calnelio.Live.Core
{
    public class LiveService : ILiveService, IDisposable
    {
        public LiveService(ICalnelioLiveServer calnelioLiveServer, IPlaybackServer playbackServer, IDeviceServer deviceServer, IConversionManager conversionManager)
        {
            CalnelioLiveServer = calnelioLiveServer;
            PlaybackServer = playbackServer;
            DeviceServer = deviceServer;
            ConversionManager = conversionManager;
        }

        public IConversionManager ConversionManager { get; }

        public ICalnelioLiveServer CalnelioLiveServer { get; }

        public IPlaybackServer PlaybackServer { get; }

        public IDeviceServer DeviceServer { get; }

        public void Dispose()
        {
            ConversionManager.Dispose();
            DeviceServer.Dispose();
        }
    }
}

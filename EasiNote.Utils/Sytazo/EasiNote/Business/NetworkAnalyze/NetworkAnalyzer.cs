/*
 * Writes one log line stating whether any network is available, plus the name and type of every
 * interface that is up, leaving out loopback.
 */
using System.Linq;
using System.Net.NetworkInformation;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.NetworkAnalyze
{
    /// <summary>
    /// 记录网络状况：是否联网、在用的网卡
    /// </summary>
    public static class NetworkAnalyzer
    {
        public static void Run()
        {
            // The query is lazy and runs once, inside string.Join. Each entry looks like
            // "Ethernet(Ethernet)".
            var up = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => $"{n.Name}({n.NetworkInterfaceType})");
            Log.Info($"[Network] Available={NetworkInterface.GetIsNetworkAvailable()} Interfaces={string.Join(",", up)}");
        }
    }
}

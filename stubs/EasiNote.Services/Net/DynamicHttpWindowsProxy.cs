// Stand-in for the dynamic Windows proxy (it follows the system's proxy settings as they change), which needs the
// Windows network settings: it hands every request to the system's default proxy as it was when it was created.
using System;
using System.Net;
using System.Net.Http;
using Sytazo.IO;

namespace Sytazo.Net
{
    /// <summary>
    /// 跟随 Windows 代理设置的代理
    /// </summary>
    public class DynamicHttpWindowsProxy : IWebProxy
    {
        private readonly IWebProxy _systemProxy = HttpClient.DefaultProxy;

        public ICredentials? Credentials
        {
            get => _systemProxy.Credentials;
            set => _systemProxy.Credentials = value;
        }

        public Uri? GetProxy(Uri destination) => _systemProxy.GetProxy(destination);

        public bool IsBypassed(Uri host) => _systemProxy.IsBypassed(host);

        /// <summary>
        /// 开始跟随代理设置的变化
        /// </summary>
        public void Start() => Log.Info("[Proxy] The system proxy is used as it was at start.");
    }
}

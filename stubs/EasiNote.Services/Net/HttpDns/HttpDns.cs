// Stand-in for the HTTP DNS service (domain resolution over HTTP by a cloud provider), which cannot be had here:
// the connector keeps its settings and never resolves through HTTP DNS, so connections use the system's DNS.
using System;

namespace Sytazo.Net.HttpDns
{
    /// <summary>
    /// HTTP DNS 服务的帐号与设备
    /// </summary>
    public class HttpDnsOptions
    {
        public string DeviceId { get; init; } = string.Empty;

        public string AppName { get; init; } = string.Empty;

        public string AccessKey { get; init; } = string.Empty;

        public string Secret { get; init; } = string.Empty;

        public string MonitorApiKey { get; init; } = string.Empty;
    }

    /// <summary>
    /// HTTP DNS 服务
    /// </summary>
    public class HttpDnsService
    {
        public HttpDnsService(HttpDnsOptions options)
        {
            Options = options;
        }

        public HttpDnsOptions Options { get; }
    }

    /// <summary>
    /// 以 HTTP DNS 解析域名后建立连接；解析出错时发生 <see cref="Error"/>
    /// </summary>
    public class HttpDnsConnector
    {
        public HttpDnsConnector(HttpDnsService service)
        {
            Service = service;
        }

        public HttpDnsService Service { get; }

        public bool EnableHttpDns { get; init; }

        public bool EnableHappyEyeballs { get; init; }

        public event EventHandler<HttpDnsError>? Error;
    }

    /// <summary>
    /// 一次 HTTP DNS 解析的错误
    /// </summary>
    public class HttpDnsError : EventArgs
    {
        public string Operation { get; init; } = string.Empty;

        public string Domain { get; init; } = string.Empty;

        public string Gateway { get; init; } = string.Empty;

        public Exception? Exception { get; init; }
    }
}

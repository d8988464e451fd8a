// Stand-in for the remote extension store that the plug-in services ask for updates: a local HTTP
// server that answers the plug-in routes from packages kept in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ExtensionStore
{
    /// <summary>
    /// Serves, from <c>&lt;root&gt;/&lt;kind&gt;/&lt;id&gt;/&lt;version&gt;/&lt;package file&gt;</c> (kind is
    /// <c>extension</c> or <c>webtool</c>):
    /// <list type="bullet">
    /// <item><c>GET /open/api/v1/plugins/{kind}/{id}</c>: the newest version of the package;</item>
    /// <item><c>GET /open/api/v1/plugins/webtool/preInstall/list</c>: the newest version of every web tool;</item>
    /// <item><c>GET /packages/{kind}/{id}/{version}/{file}</c>: the package file.</item>
    /// </list>
    /// Answers use the store's envelope <c>{ error_code, message, data }</c>; error_code 0 is success.
    /// </summary>
    public sealed class ExtensionStoreServer : IDisposable
    {
        private const string ApiPrefix = "/open/api/v1/plugins/";
        private const string PackagePrefix = "/packages/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;

        /// <param name="root">The folder of packages.</param>
        /// <param name="prefix">The address to listen on, such as <c>http://127.0.0.1:5123/</c>.</param>
        public ExtensionStoreServer(string root, string prefix)
        {
            _root = root;
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            _ = Task.Run(ServeAsync);
        }

        public void Dispose() => _listener.Close();

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                try
                {
                    Handle(context);
                }
                catch (Exception exception)
                {
                    Console.Error.WriteLine(exception);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = Uri.UnescapeDataString(context.Request.Url!.AbsolutePath);
            var host = context.Request.Url.GetLeftPart(UriPartial.Authority);
            Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url.PathAndQuery}");
            if (path.StartsWith(PackagePrefix, StringComparison.Ordinal))
            {
                var file = Path.GetFullPath(Path.Combine(_root, path.Substring(PackagePrefix.Length)));
                if (!file.StartsWith(Path.GetFullPath(_root), StringComparison.Ordinal) || !File.Exists(file))
                {
                    context.Response.StatusCode = 404;
                    return;
                }

                using var stream = File.OpenRead(file);
                context.Response.ContentLength64 = stream.Length;
                stream.CopyTo(context.Response.OutputStream);
                return;
            }

            if (!path.StartsWith(ApiPrefix, StringComparison.Ordinal))
            {
                context.Response.StatusCode = 404;
                return;
            }

            var parts = path.Substring(ApiPrefix.Length).Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 3 && parts[0] == "webtool" && parts[1] == "preInstall" && parts[2] == "list")
            {
                var tools = Directory.Exists(Path.Combine(_root, "webtool"))
                    ? Directory.GetDirectories(Path.Combine(_root, "webtool")).Select(d => FindNewest("webtool", Path.GetFileName(d), host)).Where(m => m != null).ToList()
                    : new List<object?>();
                Reply(context, 0, "ok", tools);
            }
            else if (parts.Length == 2 && FindNewest(parts[0], parts[1], host) is { } package)
            {
                Reply(context, 0, "ok", package);
            }
            else
            {
                Reply(context, 404, "package not found", null);
            }
        }

        private object? FindNewest(string kind, string id, string host)
        {
            var directory = Path.Combine(_root, kind, id);
            if (!Directory.Exists(directory)) return null;
            var newest = Directory.GetDirectories(directory)
                .Select(d => (Directory: d, Version: Version.TryParse(Path.GetFileName(d), out var v) ? v : null))
                .Where(x => x.Version != null && Directory.EnumerateFiles(x.Directory).Any())
                .OrderByDescending(x => x.Version)
                .FirstOrDefault();
            if (newest.Directory == null) return null;

            var file = Directory.EnumerateFiles(newest.Directory).First();
            var version = Path.GetFileName(newest.Directory);
            var fileName = Path.GetFileName(file);
            return new Dictionary<string, object>
            {
                ["extensionId"] = id,
                ["version"] = version,
                ["packageFileKey"] = $"{host}{PackagePrefix}{kind}/{Uri.EscapeDataString(id)}/{version}/{Uri.EscapeDataString(fileName)}",
                ["packageFileName"] = fileName,
                ["packageFileSize"] = new FileInfo(file).Length,
                ["packageFileMd5"] = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLowerInvariant(),
            };
        }

        private static void Reply(HttpListenerContext context, int errorCode, string message, object? data)
        {
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new Dictionary<string, object?>
            {
                ["error_code"] = errorCode,
                ["message"] = message,
                ["data"] = data,
            }));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}

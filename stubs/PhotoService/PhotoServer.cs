// Stand-in for the remote photo service: a local HTTP server that answers GET /photos/{id} with the
// file of a folder named {id} (or {id} with any extension), and 404 when there is none.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace PhotoService
{
    public sealed class PhotoServer : IDisposable
    {
        private const string Prefix = "/photos/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _root;

        /// <param name="root">The folder of photos.</param>
        /// <param name="prefix">The address to listen on, such as <c>http://127.0.0.1:5090/</c>.</param>
        public PhotoServer(string root, string prefix)
        {
            _root = Path.GetFullPath(root);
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

                using var response = context.Response;
                var path = Uri.UnescapeDataString(context.Request.Url!.AbsolutePath);
                var file = path.StartsWith(Prefix, StringComparison.Ordinal) ? Find(path.Substring(Prefix.Length)) : null;
                Console.WriteLine($"{context.Request.HttpMethod} {path} -> {file ?? "404"}");
                if (file == null)
                {
                    response.StatusCode = 404;
                    continue;
                }

                await using var stream = File.OpenRead(file);
                response.ContentLength64 = stream.Length;
                await stream.CopyToAsync(response.OutputStream).ConfigureAwait(false);
            }
        }

        private string? Find(string id)
        {
            if (id.Length == 0 || id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !Directory.Exists(_root)) return null;
            var exact = Path.Combine(_root, id);
            return File.Exists(exact)
                ? exact
                : Directory.EnumerateFiles(_root).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == id);
        }
    }
}

// Stand-in for the statistics and event-report servers (stat-service): a local HTTP server on
// 127.0.0.1 that records every request it receives and answers 200 {"statusCode":200,"message":"ok"}.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace StatisticServer;

/// <summary>
/// A request as the server received it.
/// </summary>
public record ReceivedRequest(string Method, string Path, string Body);

public sealed class RecordingServer : IDisposable
{
    private static readonly byte[] Reply = Encoding.UTF8.GetBytes("{\"statusCode\":200,\"message\":\"ok\"}");

    private readonly HttpListener _listener = new();

    /// <param name="port">The port on 127.0.0.1; 0 picks a free one.</param>
    public RecordingServer(int port = 0)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }

        Address = $"http://127.0.0.1:{port}";
        _listener.Prefixes.Add(Address + "/");
        _listener.Start();
        _ = Task.Run(ListenAsync);
    }

    /// <summary>
    /// The address to point the program at (its SYTAZO_WEBSERVICE_HOST).
    /// </summary>
    public string Address { get; }

    /// <summary>
    /// The requests received so far, in order.
    /// </summary>
    public BlockingCollection<ReceivedRequest> Requests { get; } = new();

    private async Task ListenAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }

            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                Requests.Add(new ReceivedRequest(context.Request.HttpMethod, context.Request.Url!.AbsolutePath, await reader.ReadToEndAsync()));
            }

            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(Reply);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        _listener.Close();
        Requests.CompleteAdding();
    }
}

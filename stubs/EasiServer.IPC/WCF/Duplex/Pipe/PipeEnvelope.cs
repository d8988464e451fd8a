// Stand-in for EasiServer.IPC (not served here): the wire format of the pipe. Each frame is one
// line of UTF-8 JSON holding exactly one of a request, a response or a notification (or, first from a client, its id);
// a response carries the call number of its request.
using System.IO;
using System.Text;
using System.Threading.Tasks;
using EasiServer.IPC.WCF.Message;
using Newtonsoft.Json;

namespace EasiServer.IPC.WCF.Duplex.Pipe
{
    /// <summary>
    /// 管道上的一帧：一行 JSON，只带请求、回复、通知之一
    /// </summary>
    public sealed class PipeEnvelope
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        /// <summary>
        /// 请求的调用号，由客户端编号，回复时原样带回
        /// </summary>
        public long Call { get; set; }

        /// <summary>
        /// 客户端的 Id：客户端连上后先发一帧只带它的 Id
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string? ClientId { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public RequestMessage? Request { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public ResponseMessage? Response { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public NotifyMessage? Notify { get; set; }

        /// <summary>
        /// 写出一帧；调用方保证同一管道上不会同时写
        /// </summary>
        public void WriteTo(Stream stream)
        {
            var bytes = Utf8.GetBytes(JsonConvert.SerializeObject(this) + "\n");
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        /// <summary>
        /// 读取下一帧；管道关闭时为 null
        /// </summary>
        public static async Task<PipeEnvelope?> ReadAsync(TextReader reader)
        {
            string? line;
            do
            {
                line = await reader.ReadLineAsync().ConfigureAwait(false);
            } while (line is { Length: 0 });

            return line is null ? null : JsonConvert.DeserializeObject<PipeEnvelope>(line);
        }

        /// <summary>
        /// 读取管道帧的读取器
        /// </summary>
        public static StreamReader CreateReader(Stream stream) => new StreamReader(stream, Utf8, false, 4096, true);
    }
}

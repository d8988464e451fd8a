// Stand-in for EasiServer.IPC (not served here): the messages that travel over the pipe. Payloads
// are JSON text (Newtonsoft.Json), so the receiver reads them into its own types.
using Newtonsoft.Json;

namespace EasiServer.IPC.WCF.Message
{
    /// <summary>
    /// 请求与通知共有的部分：消息 Id、发送方、序号和 JSON 数据
    /// </summary>
    public abstract class MessageBase
    {
        protected MessageBase()
        {
        }

        protected MessageBase(object data)
        {
            Data = JsonConvert.SerializeObject(data);
        }

        public string Id { get; set; } = string.Empty;

        public string Source { get; set; } = string.Empty;

        public long Sequence { get; set; }

        /// <summary>
        /// JSON 数据；没有数据时为 null
        /// </summary>
        public string? Data { get; set; }

        public T? DeserializeData<T>() => Data is null ? default : JsonConvert.DeserializeObject<T>(Data);
    }

    /// <summary>
    /// 请求：对方必须以同一 Sequence 的 <see cref="ResponseMessage"/> 回复
    /// </summary>
    public class RequestMessage : MessageBase
    {
        public RequestMessage()
        {
        }

        public RequestMessage(object data) : base(data)
        {
        }

        /// <summary>
        /// 复制一个请求
        /// </summary>
        public RequestMessage(RequestMessage request)
        {
            Id = request.Id;
            Source = request.Source;
            Sequence = request.Sequence;
            Data = request.Data;
        }
    }

    /// <summary>
    /// 通知：单向，不回复
    /// </summary>
    public class NotifyMessage : MessageBase
    {
        public NotifyMessage()
        {
        }

        public NotifyMessage(object data) : base(data)
        {
        }
    }

    /// <summary>
    /// 对一个请求的回复
    /// </summary>
    public class ResponseMessage
    {
        [JsonConstructor]
        private ResponseMessage()
        {
        }

        public ResponseMessage(RequestMessage request)
        {
            Id = request.Id;
            Source = request.Source;
            Sequence = request.Sequence;
        }

        public string Id { get; set; } = string.Empty;

        public string Source { get; set; } = string.Empty;

        /// <summary>
        /// 所回复请求的序号
        /// </summary>
        public long Sequence { get; set; }

        /// <summary>
        /// 是否由对方的业务处理给出（false 表示通讯本身失败）
        /// </summary>
        public bool IsBusinessResponse { get; set; }

        public ResponseResult Result { get; set; } = new ResponseResult();
    }

    /// <summary>
    /// 回复的结果
    /// </summary>
    public class ResponseResult
    {
        public bool Success { get; set; }

        public int ErrorCode { get; set; }

        public string? Message { get; set; }

        /// <summary>
        /// JSON 数据；没有数据时为 null
        /// </summary>
        public string? Data { get; set; }

        public T? DeserializeData<T>() => Data is null ? default : JsonConvert.DeserializeObject<T>(Data);
    }
}

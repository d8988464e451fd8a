using Newtonsoft.Json;

namespace Sytazo.IPC.Network
{
    /// <summary>
    /// 另一个进程发来的一条通知
    /// </summary>
    public class Message
    {
        /// <param name="id">通知的 Id</param>
        /// <param name="data">通知的数据（JSON）；是 JSON 字符串时 <see cref="Content"/> 为该字符串本身</param>
        /// <param name="source">发通知的一方的 Id</param>
        public Message(string id, string? data, string? source = null)
        {
            Id = id;
            Source = source;
            Content = data is not null && data.StartsWith('"') ? JsonConvert.DeserializeObject<string>(data) : data;
        }

        public string Id { get; }

        /// <summary>
        /// 通知的内容
        /// </summary>
        public string? Content { get; }

        /// <summary>
        /// 发通知的一方的 Id（Shell 为 "Shell_进程 Id"）
        /// </summary>
        public string? Source { get; }
    }
}

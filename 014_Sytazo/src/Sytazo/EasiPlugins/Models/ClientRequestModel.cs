/*
 * Data-contract request models that carry the client version, and for list requests optional
 * paging values, under the wire names version, index and pagesize.
 */
namespace Sytazo.EasiPlugins.Models
{
    /// <summary>
    /// 发送给服务端的请求数据。
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ClientRequestModel
    {
        public ClientRequestModel(string clientVersion)
        {
            // The version is required: a null argument throws ArgumentNullException rather than
            // producing a request without a version.
            ClientVersion = clientVersion ?? throw new System.ArgumentNullException(nameof(clientVersion));
        }

        /// <summary>
        /// 发送请求操作的客户端的版本号。
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "version")]
        public string ClientVersion { get; }
    }

    /// <summary>
    /// 通过客户端获取列表发送给服务端的请求数据。
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ListClientRequestModel
    {
        /// <summary>
        /// Index and PageSize stay null unless set. QueryStringSerializer drops null members, so an
        /// unpaged request sends only version.
        /// </summary>
        public ListClientRequestModel(string clientVersion)
        {
            ClientVersion = clientVersion ?? throw new System.ArgumentNullException(nameof(clientVersion));
        }

        /// <summary>
        /// 分页从 1 开始
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "index")]
        public int? Index { get; set; }

        /// <summary>
        /// 分页每页长度
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "pagesize")]
        public int? PageSize { get; set; }

        /// <summary>
        /// 发送请求操作的客户端的版本号。
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "version")]
        public string ClientVersion { get; }
    }
}

// Stand-in for the CStore upload service (the cloud file store), which cannot be had here: it is created with its
// settings and client and uploads nothing.
using System.Net.Http;

namespace Sytazo.Net.WebServices.CStoreUpload
{
    /// <summary>
    /// 上传文件到云存储
    /// </summary>
    public class CStoreUploadService
    {
        public CStoreUploadService(WebService webService)
        {
            WebService = webService;
        }

        public WebService WebService { get; }

        /// <summary>
        /// 上传所用的客户端
        /// </summary>
        public HttpClient? UploadHttpClient { get; init; }
    }
}

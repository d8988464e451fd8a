using System;

namespace Sytazo.Net.Http
{
    /// <summary>
    /// 标记请求类型的地址，<see cref="WebServices.WebService"/> 把请求发送到此地址
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class RequestAttribute : Attribute
    {
        public RequestAttribute(string url)
        {
            Url = url;
        }

        /// <summary>
        /// 请求的完整地址
        /// </summary>
        public string Url { get; }
    }
}

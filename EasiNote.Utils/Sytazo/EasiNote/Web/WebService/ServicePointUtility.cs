/*
 * Sets connection defaults for the whole process through ServicePointManager.
 */
using System.Net;

namespace Sytazo.EasiNote.Web.WebService
{
    /// <summary>
    /// 网络连接的全局设置
    /// </summary>
    public static class ServicePointUtility
    {
        /// <summary>
        /// 每个主机可同时有更多连接（下载与上报并行），请求不先发 Expect: 100-continue
        /// </summary>
        public static void SetServicePoint()
        {
#pragma warning disable SYSLIB0014
            // Up to 64 connections may be open to one host at the same time.
            ServicePointManager.DefaultConnectionLimit = 64;
            // Request bodies are sent without first waiting for a 100 Continue reply.
            ServicePointManager.Expect100Continue = false;
#pragma warning restore SYSLIB0014
        }
    }
}

/*
 * Keeps one process-wide list of response filters. AddWebResponseFilter appends to it, and
 * ResponseFilters exposes that same list read-only, so filters added later also show through it.
 */
using System.Collections.Generic;

namespace Sytazo.EasiNote.Web.Filters
{
    /// <summary>
    /// 网络请求的回复经过的过滤器
    /// </summary>
    public static class WebFiltersFactory
    {
        /// <summary>
        /// Filters keep the order they were added in. A filter that is added twice is kept twice.
        /// </summary>
        private static readonly List<IWebResponseFilter> Filters = new List<IWebResponseFilter>();

        /// <summary>
        /// 已加入的回复过滤器
        /// </summary>
        public static IReadOnlyList<IWebResponseFilter> ResponseFilters => Filters;

        /// <summary>
        /// Appends to the end of the list.
        /// </summary>
        public static void AddWebResponseFilter(IWebResponseFilter filter) => Filters.Add(filter);
    }

    /// <summary>
    /// 过滤一个网络请求的回复
    /// </summary>
    public interface IWebResponseFilter
    {
    }

    /// <summary>
    /// 上报云服务回复中的错误
    /// </summary>
    public class ErrorReportCloudResponseFilter : IWebResponseFilter
    {
    }
}

using System;

namespace Sytazo.EasiNote.Utils.Browsers
{
    public static class UrlUtils
    {
        /// <summary>
        /// 在 <paramref name="url"/> 的查询串末尾（锚点之前）加上 <paramref name="name"/>=<paramref name="value"/>，值经转义
        /// </summary>
        public static string AppendQuery(string url, string name, string? value)
        {
            // Split at the first '#' so the parameter goes before the fragment.
            var fragmentIndex = url.IndexOf('#');
            var fragment = fragmentIndex < 0 ? string.Empty : url.Substring(fragmentIndex);
            var address = fragmentIndex < 0 ? url : url.Substring(0, fragmentIndex);
            // "a" gets "?", "a?" and "a?x=1&" get nothing, "a?x=1" gets "&". Example:
            // ("p?a=1#top", "b", "x y") → "p?a=1&b=x%20y#top".
            var separator = !address.Contains('?') ? "?" : address.EndsWith('?') || address.EndsWith('&') ? string.Empty : "&";
            return $"{address}{separator}{Uri.EscapeDataString(name)}={Uri.EscapeDataString(value ?? string.Empty)}{fragment}";
        }
    }
}

/*
 * Keeps a process-wide flag for web presentation page debugging, computed from an environment
 * variable each time StartDebug is called.
 */
using System;
using Sytazo.IO;

namespace Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationPage
{
    /// <summary>
    /// 网页演示页元素
    /// </summary>
    public static class WebPresentationPageElement
    {
        /// <summary>
        /// 网页演示页是否打开网页调试（环境变量 EASINOTE_WEB_PRESENTATION_DEBUG 为 1 时）
        /// </summary>
        public static bool IsDebugging { get; private set; }

        public static void StartDebug()
        {
            // Only the exact string "1" enables it; "true", " 1" or an unset variable leave it
            // false.
            IsDebugging = Environment.GetEnvironmentVariable("EASINOTE_WEB_PRESENTATION_DEBUG") == "1";
            if (IsDebugging)
            {
                Log.Info("[WebPresentationPage] Debugging of web presentation pages is on.");
            }
        }
    }
}

/*
 * Keeps a process-wide list of after-sync handlers. Register appends to it, and AfterHandlers
 * exposes the same list in registration order.
 */
using System.Collections.Generic;

namespace Sytazo.EasiNote.CoursewareService.CoursewareSync.AfterHandlers
{
    /// <summary>
    /// 课件同步之后的处理
    /// </summary>
    public static class CoursewareSyncAfterHandlerFactory
    {
        /// <summary>
        /// AfterHandlers returns this very list typed as read-only, so it reflects handlers
        /// registered later.
        /// </summary>
        private static readonly List<ICoursewareSyncAfterHandler> Handlers = new List<ICoursewareSyncAfterHandler>();

        /// <summary>
        /// 已登记的处理，按登记的顺序
        /// </summary>
        public static IReadOnlyList<ICoursewareSyncAfterHandler> AfterHandlers => Handlers;

        /// <summary>
        /// No check is made, so a handler registered twice appears twice in AfterHandlers.
        /// </summary>
        public static void Register(ICoursewareSyncAfterHandler handler) => Handlers.Add(handler);
    }

    /// <summary>
    /// 一个课件同步之后的处理
    /// </summary>
    public interface ICoursewareSyncAfterHandler
    {
        /// <summary>
        /// 同步下来的资源 <paramref name="resourceId"/> 是否可以打开
        /// </summary>
        bool CanOpen(string resourceId);
    }
}

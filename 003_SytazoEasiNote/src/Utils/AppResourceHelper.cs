/*
 * Exposes a task that completes when SetLoaded is called, so code can await resource dictionary
 * setup. The task never completes until SetLoaded runs.
 */
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 应用程序资源帮助类。
    /// </summary>
    public static class AppResourceHelper
    {
        /// <summary>
        /// 资源合并字典是否已设置
        /// </summary>
        public static Task LoadedResourceTask => _loadedResourceTaskCompletionSource.Task;

        private static TaskCompletionSource _loadedResourceTaskCompletionSource = new();

        /// <summary>
        /// 设置为已加载
        /// </summary>
        public static void SetLoaded()
        {
            // SetResult throws InvalidOperationException on a second call, so SetLoaded must run
            // only once.
            _loadedResourceTaskCompletionSource.SetResult();
        }
    }
}

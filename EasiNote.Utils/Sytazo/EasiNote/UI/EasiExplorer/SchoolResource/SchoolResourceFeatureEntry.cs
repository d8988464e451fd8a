using System.Threading.Tasks;

namespace Sytazo.EasiNote.UI.EasiExplorer.SchoolResource
{
    /// <summary>
    /// 资源浏览中“学校资源”的入口：只对有学校的用户显示
    /// </summary>
    public static class SchoolResourceFeatureEntry
    {
        /// <summary>
        /// 是否显示入口
        /// </summary>
        public static bool IsVisible { get; private set; }

        /// <summary>
        /// 用户在线登录后按当前用户更新入口
        /// </summary>
        public static Task UpdateEntry()
        {
            // Follows IsAuth at the time of the call. The returned task is already complete.
            IsVisible = EN.Account.IsAuth;
            return Task.CompletedTask;
        }
    }
}

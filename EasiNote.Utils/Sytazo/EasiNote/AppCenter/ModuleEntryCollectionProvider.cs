using System.Threading.Tasks;

namespace Sytazo.EasiNote.AppCenter
{
    /// <summary>
    /// 当前用户（及其学校）开通的功能模块入口
    /// </summary>
    public static class ModuleEntryCollectionProvider
    {
        /// <summary>
        /// 名为 <paramref name="moduleName"/> 的模块是否为当前用户开通。
        /// 模块开关来自应用中心的服务器，不在此仓库中：没有模块开通，总是 false
        /// </summary>
        public static Task<bool> FetchModuleEntryAsync(string moduleName) => Task.FromResult(false);
    }
}

/*
 * A static list of plug-in names: Init empties it, BuiltPlugins exposes it read-only, and Build
 * logs how many entries it holds.
 */
using System.Collections.Generic;
using Sytazo.IO;

namespace Sytazo.EasiNote.UI.Account.Plugin
{
    /// <summary>
    /// 账号界面的插件（第三方账号登录等）：先登记，后台再建立
    /// </summary>
    public static class AccountPluginFactory
    {
        private static readonly List<string> Plugins = new List<string>();

        /// <summary>
        /// 已建立的插件
        /// </summary>
        public static IReadOnlyList<string> BuiltPlugins => Plugins;

        /// <summary>
        /// Calling Init again drops every name listed so far.
        /// </summary>
        public static void Init() => Plugins.Clear();

        /// <summary>
        /// 建立插件：此版本没有账号插件
        /// </summary>
        public static void Build() => Log.Info($"[AccountPlugin] {Plugins.Count} account plug-ins are built.");
    }
}

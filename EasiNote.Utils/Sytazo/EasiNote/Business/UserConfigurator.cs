/*
 * Resolves configuration objects for the signed-in user, or for a shared "Default" folder when
 * nobody is signed in. It opens one file-backed repository per folder and caches it for the life
 * of the process.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Sytazo.Configurations;
using Sytazo.Configurations.Core;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 当前用户的配置：数据文件夹下以用户 Id 命名的文件夹中的 Configs.fkv；未登录时为 "Default" 的
    /// </summary>
    public class UserConfigurator : IUserConfigurator
    {
        /// <summary>
        /// Static and ordinal, so every instance shares it, and ids that differ only in case get
        /// separate repositories.
        /// </summary>
        private static readonly ConcurrentDictionary<string, FileConfigurationRepo> Repos =
            new ConcurrentDictionary<string, FileConfigurationRepo>(StringComparer.Ordinal);

        public T Of<T>() where T : Configuration, new()
        {
            var userId = EN.Account?.CurrentUserResourceId;
            // A null or empty id gives "Default", and so does a null EN.Account.
            var folder = string.IsNullOrEmpty(userId) ? "Default" : userId;
            var repo = Repos.GetOrAdd(folder, f => ConfigurationFactory.FromFile(Path.Combine(EN.Path.DataFolder, f, "Configs.fkv")));
            return repo.CreateAppConfigurator().Of<T>();
        }
    }
}

/*
 * Discovers languages in a folder. Each immediate subfolder named as a culture contributes all its
 * .yml files, searched recursively, and each top-level .yml file named as a culture contributes
 * just that file. Results are rebuilt from disk on every GetLanguages call, and a missing root
 * folder yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Sytazo.Windows.Localization;

namespace Sytazo.BrineNex
{
    public class YamlLanguageSource : ILanguageSource
    {
        public YamlLanguageSource(string folder)
        {
            // The folder is resolved to a full path so the Uri is absolute even when a relative
            // folder is given.
            Source = new Uri(new DirectoryInfo(folder).FullName, UriKind.Absolute);
        }


        public YamlLanguageSource(Uri source)
        {
            Source = source;
        }


        public Uri Source { get; }


        public IEnumerable<Language> GetLanguages()
        {
            return LoadFromFileSystem();
        }


        private const string FilePattern = "*.yml";


        private IEnumerable<Language> LoadFromFileSystem()
        {
            var root = new DirectoryInfo(Source.LocalPath);
            if (!root.Exists)
            {
                return Enumerable.Empty<Language>();
            }

            var cultureDirs = root.EnumerateDirectories("*", SearchOption.TopDirectoryOnly).ToArray();
            var ymlFiles = root.EnumerateFiles(FilePattern, SearchOption.TopDirectoryOnly).ToArray();
            // The capacity covers the case where every entry is a culture; names rejected by
            // GetCulture are filtered out.
            var list = new List<Language>(cultureDirs.Length + ymlFiles.Length);

            list.AddRange(
                // 枚举所有文件夹，将它们视为区域，如果文件夹名称符合某个区域代码，
                // 则将它视为该区域。
                cultureDirs.Select(dir =>
                {
                    var culture = GetCulture(dir.Name);
                    if (culture != null)
                    {
                        return new Language
                            (
                            culture, 
                            new YamlLanguageReader(dir.EnumerateFiles(FilePattern, SearchOption.AllDirectories).Select(x => x.FullName))
                            );
                    }

                    return null;
                }).Where(x => x != null)
            );

            list.AddRange(
                // 同时枚举该目录的 Yml 文件，针对与某个区域名称完全匹配的 Yml 文件，
                // 视为扁平化的 Yml 资源。
                ymlFiles.Select(file =>
                {
                    // Only the name without its extension is tested, so zh-CHS.yml is taken as the
                    // zh-CHS culture.
                    var culture = GetCulture(Path.GetFileNameWithoutExtension(file.Name));
                    if (culture != null)
                    {
                        return new Language(culture, new YamlLanguageReader(new[] { file.FullName }));
                    }

                    return null;
                }).Where(x => x != null)
            );

            return list;
        }


        /// <summary>
        /// Returns null instead of throwing when the name is not accepted as a culture, which lets
        /// both enumerations skip unrelated folders and files.
        /// </summary>
        private static CultureInfo? GetCulture(string name)
        {
            CultureInfo? culture = null;
            try
            {
                culture = new CultureInfo(name);
            }
            catch (CultureNotFoundException)
            {
            }

            return culture;
        }
    }
}

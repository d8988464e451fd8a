/*
 * Treats one directory as a set of languages. Each top-level subfolder named like a culture, such
 * as "zh-CN", becomes a `Language` read from all .yml files below it. Each top-level .yml file
 * whose name is a culture, such as "en-US.yml", becomes a `Language` read from that file alone.
 * Folder languages come before file languages, and the same culture can appear in both lists.
 */
using Sytazo.Windows.Localization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Sytazo.EasiNote;

/// <summary>
/// 提供用于解析以 YAML 格式书写的语言集合的功能。
/// </summary>
public class YamlLanguageSource : ILanguageSource
{
    /// <summary>
    /// 用于指定要检索的文件类型的字符串模式。
    /// </summary>
    private const string FilePattern = "*.yml";

    /// <summary>
    /// 获取语言集合的来源。
    /// </summary>
    public Uri Source { get; }

    /// <summary>
    /// 初始化 <c>YamlLanguageSource</c> 类的新实例。
    /// </summary>
    /// <param name="folder">用于初始化 <c>YamlLanguageSource</c> 类的新实例的文件夹。</param>
    public YamlLanguageSource(string folder)
    {
        // The folder becomes an absolute path `Uri`, and `LoadFromFileSystem` later turns it back
        // into a path with `LocalPath`.
        Source = new Uri(new DirectoryInfo(folder).FullName, UriKind.Absolute);
    }

    /// <summary>
    /// 初始化 <c>YamlLanguageSource</c> 类的新实例。
    /// </summary>
    /// <param name="source">用于初始化 <c>YamlLanguageSource</c> 类的新实例的语言集合来源。</param>
    public YamlLanguageSource(Uri source)
    {
        Source = source;
    }

    /// <summary>
    /// 从当前语言集合来源中获取语言集合。
    /// </summary>
    public IEnumerable<Language> GetLanguages()
    {
        return LoadFromFileSystem();
    }

    private IEnumerable<Language> LoadFromFileSystem()
    {
        DirectoryInfo source = new DirectoryInfo(Source.LocalPath);
        if (!source.Exists)
        {
            // A missing folder gives no languages instead of an exception.
            return Enumerable.Empty<Language>();
        }

        DirectoryInfo[] folders = source.EnumerateDirectories("*", SearchOption.TopDirectoryOnly).ToArray();
        FileInfo[] files = source.EnumerateFiles(FilePattern, SearchOption.TopDirectoryOnly).ToArray();
        // The capacity is an upper bound, because entries whose names are not cultures are
        // dropped.
        List<Language> languages = new List<Language>(folders.Length + files.Length);
        // 添加每一个符合规定的文件夹
        languages.AddRange(
            folders
                .Select(dir =>
                {
                    CultureInfo? culture = GetCulture(dir.Name);
                    if (culture != null)
                    {
                        return new Language(
                            culture,
                            new YamlLanguageReader(
                                dir.EnumerateFiles(FilePattern, SearchOption.AllDirectories).Select(x => x.FullName)));
                    }

                    return null;
                })
                .Where(x => x != null)!);
        // 添加每一个符合规定的文件
        languages.AddRange(files.Select(@file =>
        {
            CultureInfo? culture = GetCulture(Path.GetFileNameWithoutExtension(@file.Name));
            if (culture != null)
            {
                return new Language(culture, new YamlLanguageReader(new[] { @file.FullName }));
            }

            return null;
        }).Where(x => x != null)!);

        return languages;
    }

    /// <summary>
    /// Returns null when `CultureInfo` throws `CultureNotFoundException` for the name, so that
    /// entry is skipped.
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
            // ignored
        }

        return culture;
    }
}

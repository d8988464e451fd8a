/*
 * Reads the YAML files of one language and merges their key-value pairs into one dictionary; when
 * files repeat a key, the value from the later file wins.
 */
using Sytazo.Windows.Localization;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Sytazo.EasiNote;

/// <summary>
/// 提供用于读取以 YAML 格式书写的语言键值对的功能。
/// </summary>
public class YamlLanguageReader : ILanguageReader
{
    private readonly IEnumerable<FileInfo> _files;

    /// <summary>
    /// 初始化 <c>YamlLanguageReader</c> 类的新实例。
    /// </summary>
    /// <param name="fileNames">YAML 格式语言所在的文件的完整名称集合。</param>
    public YamlLanguageReader(IEnumerable<string> fileNames)
    {
        // `Select` is lazy, so `FileInfo` objects are created again on each enumeration. `Read`
        // therefore sees current existence, which is why it filters on `Exists` again.
        _files = fileNames.Select(x => new FileInfo(x));

        if (_files.Any(x => !x.Exists))
        {
            throw new FileNotFoundException("指定的语言文件集合中包含不存在的文件。");
        }
    }

    /// <summary>
    /// 读取指定区域的语言集合。
    /// </summary>
    /// <param name="culture">需要读取的区域项目。</param>
    /// <returns>已读取的指定语言键值集合。</returns>
    public Dictionary<string, string> Read(CultureInfo culture)
    {
        var result = new Dictionary<string, string>(256);
        foreach (var item in _files.Where(x => x.Exists)
                     .SelectMany(@file => ReadInner(@file.FullName, culture)))
        {
            // 后者覆盖前者
            result[item.Key] = item.Value;
        }

        return result;
    }

    private IEnumerable<KeyValuePair<string, string>> ReadInner(string fileName, CultureInfo culture)
    {
        // Parsing is left entirely to `YamlParser.Parse`, and the culture argument is not used.
        return YamlParser.Parse(fileName);
    }
}

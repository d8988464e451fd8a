/*
 * Turns a fixed list of YAML files into one key/value dictionary, parsing each file with
 * YamlParser and merging the results in list order.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Sytazo.Windows.Localization;

namespace Sytazo.BrineNex
{
    public class YamlLanguageReader : ILanguageReader
    {
        private readonly IEnumerable<FileInfo> _files;


        public YamlLanguageReader(IEnumerable<string> fileNames)
        {
            // Select is lazy, so the FileInfo objects are rebuilt and existence is re-checked each
            // time _files is enumerated.
            _files = fileNames.Select(x => new FileInfo(x));
            if (_files.Any(x => !x.Exists))
            {
                throw new FileNotFoundException("指定的语言文件集合中包含不存在的文件。");
            }
        }


        public Dictionary<string, string> Read(CultureInfo culture)
        {
            // 初始化 Key 或值为 string.Empty 的情况可能偏多（但同时情况也不太极端），有点浪费。
            var dictionary = new Dictionary<string, string>(256);
            foreach (var kv in _files.Where(x => x.Exists).SelectMany(file => ReadInner(file.FullName, culture)))
            {
                // Indexer assignment means a key repeated in a later file overwrites the earlier
                // value instead of throwing.
                dictionary[kv.Key] = kv.Value;
            }

            return dictionary;
        }


        private IEnumerable<KeyValuePair<string, string>> ReadInner(string fileName, CultureInfo culture)
        {
            return YamlParser.Parse(fileName);
        }
    }
}

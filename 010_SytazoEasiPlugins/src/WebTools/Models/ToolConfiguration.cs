/*
 * Holds two configurations. ToolConfiguration stores a tool tile's image, key, name, version, text
 * and URL as plain strings. ToolEntryTipsConfiguration keeps a list of ids under one HeadToolBar
 * value as newline-separated text. Its add and remove methods read the whole list, match ids
 * ignoring case and write the whole list back.
 */
namespace Sytazo.EasiPlugins.WebTools.Models
{
    public class ToolConfiguration : Configurations.Configuration
    {
        public string Image
        {
            get => GetString(nameof(Image));
            set => SetValue(value, nameof(Image));
        }

        public string Key
        {
            get => GetString(nameof(Key));
            set => SetValue(value, nameof(Key));
        }

        public string Name
        {
            get => GetString(nameof(Name));
            set => SetValue(value, nameof(Name));
        }

        /// <summary>
        /// url 请求中需要携带该项的值作为版本号
        /// </summary>
        public string Version
        {
            get => GetString(nameof(Version));
            set => SetValue(value, nameof(Version));
        }

        /// <summary>
        /// 工具磁贴下的文字
        /// </summary>
        public string Text
        {
            get => GetString(nameof(Text));
            set => SetValue(value, nameof(Text));
        }

        /// <summary>
        /// 工具打开时访问的 URL
        /// </summary>
        public string Url
        {
            get => GetString(nameof(Url));
            set => SetValue(value, nameof(Url));
        }
    }

    public class ToolEntryTipsConfiguration : Configurations.Configuration
    {
        public IEnumerable<string> HeadToolBar
        {
            // Each read parses the stored text into a new list, so changes to the returned list
            // are not saved unless it is assigned back.
            get => StringToList(GetString(nameof(HeadToolBar)));
            set => SetValue(ListToString(value), nameof(HeadToolBar));
        }

        public bool AddToHeadToolBar(string id)
        {
            // Returns false and leaves the list unchanged when the id is already present once in
            // any casing.
            return TryAdd(id, () => HeadToolBar, value => HeadToolBar = value);
        }

        public bool RemoveFromHeadToolBar(string id)
        {
            return TryRemove(id, () => HeadToolBar, value => HeadToolBar = value);
        }

        private static List<string> StringToList(string str)
        {
            // Splits on '\n' and trims '\r', so CRLF text reads the same. "a\r\n\r\nb" splits into
            // "a\r", "\r" and "b", trims to "a", "" and "b", and keeps only "a" and "b".
            return (str ?? string.Empty).Split('\n').Where(temp => !string.IsNullOrEmpty(temp)).Select(temp => temp.Trim('\r'))
                .Where(temp => !string.IsNullOrEmpty(temp)).ToList();
        }

        private static string ListToString(IEnumerable<string> list)
        {
            // Joins with '\n' only, so text that was stored with CRLF is written back with LF.
            return string.Join("\n", list);
        }

        private static bool Contains(string value, Func<IEnumerable<string>> getter, Action<IEnumerable<string>> setter)
        {
            // True when any stored id equals the value ignoring case.
            var item = getter().ToList().Find(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase));
            return item != null;
        }

        private static bool TryAdd(string value, Func<IEnumerable<string>> getter, Action<IEnumerable<string>> setter)
        {
            var list = getter().ToList();
            var itemList = list.FindAll(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase));
            // Exactly one case-insensitive match means the id is already there, so nothing is
            // written. With no match the value is appended at the end: adding "Y" to ["x"] gives
            // ["x","Y"].
            if (itemList.Count == 1 && string.Equals(itemList[0], value, StringComparison.OrdinalIgnoreCase)) return false;
            list.Add(value);
            list.RemoveAll(itemList.Contains);
            setter(list);
            return true;
        }

        private static bool TryRemove(string value, Func<IEnumerable<string>> getter, Action<IEnumerable<string>> setter)
        {
            var list = getter().ToList();
            var itemList = list.FindAll(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase));
            // Returns false when nothing matches. Otherwise every matched entry is removed, so
            // removing "abc" from ["ABC","d"] leaves ["d"], and the result is written back.
            if (itemList.Count == 0) return false;
            list.RemoveAll(itemList.Contains);
            setter(list);
            return true;
        }
    }
}

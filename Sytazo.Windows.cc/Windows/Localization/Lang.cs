using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Sytazo.Windows.Localization
{
    /// <summary>
    /// 本地化语言：从 <see cref="Sources"/> 合并各区域的键值（后加入的来源覆盖先加入的），
    /// 先查当前语言，再查默认语言
    /// </summary>
    public static class Lang
    {
        private static readonly object Locker = new object();

        /// <summary>
        /// 按区域名缓存的合并结果；来源变化时清空
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> Merged =
            new(StringComparer.OrdinalIgnoreCase);

        private static Thread? _mainThread;

        /// <summary>
        /// 获取语言来源集合
        /// </summary>
        public static Collection<ILanguageSource> Sources { get; } = new SourceCollection();

        /// <summary>
        /// 获取或设置默认语言，当前语言缺少某键时使用
        /// </summary>
        public static CultureInfo Default { get; set; } = CultureInfo.CurrentUICulture;

        /// <summary>
        /// 获取或设置当前语言
        /// </summary>
        public static CultureInfo Current { get; set; } = CultureInfo.CurrentUICulture;

        /// <summary>
        /// 获取所有来源提供的语言
        /// </summary>
        public static IEnumerable<Language> Languages
        {
            get
            {
                lock (Locker)
                {
                    return Sources.SelectMany(x => x.GetLanguages()).ToList();
                }
            }
        }

        /// <summary>
        /// 当前语言缺少某键时发生；返回 null 则继续查找默认语言
        /// </summary>
        public static event LanguageKeyNotFoundEventHandler? CurrentLanguageKeyNotFound;

        /// <summary>
        /// 默认语言也缺少某键时发生；返回的值作为结果，null 则得到空字符串
        /// </summary>
        public static event LanguageKeyNotFoundEventHandler? DefaultLanguageKeyNotFound;

        /// <summary>
        /// 获取键对应的文本
        /// </summary>
        public static string Get(string key)
        {
            return Find(Current, key)
                   ?? Raise(CurrentLanguageKeyNotFound, Current, key)
                   ?? Find(Default, key)
                   ?? Raise(DefaultLanguageKeyNotFound, Default, key)
                   ?? string.Empty;
        }

        /// <summary>
        /// 在当前语言与默认语言中查找键，不触发缺失事件
        /// </summary>
        public static bool TryGet(string key, [NotNullWhen(true)] out string? value)
        {
            value = Find(Current, key) ?? Find(Default, key);
            return value != null;
        }

        /// <summary>
        /// 此后只允许在主 UI 线程（程序的调度器所在的线程；没有程序时为调用此方法的线程）上加入语言来源
        /// </summary>
        public static void SetMustAddLanguagesInMainUIThread()
        {
            _mainThread = System.Windows.Application.Current?.Dispatcher.Thread ?? Thread.CurrentThread;
        }

        private static string? Find(CultureInfo culture, string key)
        {
            lock (Locker)
            {
                if (!Merged.TryGetValue(culture.Name, out var merged))
                {
                    merged = new Dictionary<string, string>();
                    foreach (var language in Sources.SelectMany(x => x.GetLanguages())
                                 .Where(x => string.Equals(x.Culture.Name, culture.Name, StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (var pair in language.Read())
                        {
                            merged[pair.Key] = pair.Value;
                        }
                    }

                    Merged[culture.Name] = merged;
                }

                return merged.TryGetValue(key, out var value) ? value : null;
            }
        }

        private static string? Raise(LanguageKeyNotFoundEventHandler? handler, CultureInfo culture, string key)
        {
            if (handler is null) return null;
            var args = new LanguageKeyNotFoundEventArgs(key);
            return handler.GetInvocationList().Cast<LanguageKeyNotFoundEventHandler>()
                .Select(x => x(culture, args)).FirstOrDefault(x => x != null);
        }

        private sealed class SourceCollection : Collection<ILanguageSource>
        {
            protected override void InsertItem(int index, ILanguageSource item)
            {
                if (_mainThread != null && _mainThread != Thread.CurrentThread)
                {
                    throw new InvalidOperationException("语言来源只能在主 UI 线程中添加。");
                }

                lock (Locker)
                {
                    base.InsertItem(index, item);
                    Merged.Clear();
                }
            }

            protected override void SetItem(int index, ILanguageSource item)
            {
                lock (Locker)
                {
                    base.SetItem(index, item);
                    Merged.Clear();
                }
            }

            protected override void RemoveItem(int index)
            {
                lock (Locker)
                {
                    base.RemoveItem(index);
                    Merged.Clear();
                }
            }

            protected override void ClearItems()
            {
                lock (Locker)
                {
                    base.ClearItems();
                    Merged.Clear();
                }
            }
        }
    }
}

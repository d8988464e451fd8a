using System;

namespace Sytazo.Windows.Localization
{
    /// <summary>
    /// 处理语言键缺失；返回非 null 的字符串即作为该键的值
    /// </summary>
    /// <param name="sender">缺少该键的区域（<see cref="System.Globalization.CultureInfo"/>）</param>
    public delegate string? LanguageKeyNotFoundEventHandler(object sender, LanguageKeyNotFoundEventArgs e);

    /// <summary>
    /// 语言键缺失事件的参数
    /// </summary>
    public class LanguageKeyNotFoundEventArgs : EventArgs
    {
        public LanguageKeyNotFoundEventArgs(string key)
        {
            Key = key;
        }

        /// <summary>
        /// 获取缺失的键
        /// </summary>
        public string Key { get; }
    }
}

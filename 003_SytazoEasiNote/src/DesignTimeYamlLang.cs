/*
 * Provides XAML attached properties `Source` and `Culture` that load YAML language files inside a
 * designer. A change to either property runs `PropertyChangedCallback`, but only in design mode.
 * That callback sets `Lang.Current` to the culture, adds a `YamlLanguageSource` for the folder and
 * probes two keys. While the `Debug` flag is on, progress goes to one shared read-only debug
 * window through `DebugInDesignTime`. Missing keys get the placeholder "设计" from
 * `OnCurrentLanguageKeyNotFound`. The debug flag and window are static, so all instances share
 * them.
 */
using Sytazo.Windows.Localization;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xaml;

namespace Sytazo.EasiNote;

/// <summary>
/// Yaml格式语言文件设计时读取
/// </summary>
public class DesignTimeYamlLang : DependencyObject
{
    /// <summary>
    /// 表示 <c>DesignTimeYamlLang.Source</c> 附加属性的标识符。
    /// </summary>
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.RegisterAttached("Source", typeof(Uri), typeof(DesignTimeYamlLang),
            new PropertyMetadata(null, PropertyChangedCallback));

    /// <summary>
    /// 设置 <c>DesignTimeYamlLang.Source</c> 附加属性的值。
    /// </summary>
    /// <param name="element">应向哪个对象设置此值。</param>
    /// <param name="value">应当从哪个位置获取语言文件。</param>
    /// <exception cref="ArgumentException"><paramref>element</paramref> 不是 WPF 元素。</exception>
    public static void SetSource(DependencyObject element, Uri value)
    {
        // Both attached properties use the same `PropertyChangedCallback`, so setting either one
        // reloads using the current values of both.
        element.SetValue(SourceProperty, value);
    }

    /// <summary>
    /// 获取 <c>DesignTimeYamlLang.Source</c> 附加属性的值。
    /// </summary>
    /// <param name="element">应从哪个对象获取此值。</param>
    /// <returns>所获得的语言文件地址。</returns>
    /// <exception cref="ArgumentException"><paramref>element</paramref> 不是 WPF 元素。</exception>
    public static Uri? GetSource(DependencyObject element)
    {
        return (Uri?)element.GetValue(SourceProperty);
    }

    // ReSharper disable once UnusedMember.Global
    /// <summary>
    /// 获取或设置应当从哪个位置获取语言集合。
    /// </summary>
    public Uri? Source
    {
        // This instance wrapper lets the property be set on a `DesignTimeYamlLang` object itself,
        // as well as attached to another element.
        get => (Uri?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    /// <summary>
    /// 表示 <c>DesignTimeYamlLang.Culture</c> 附加属性的标识符。
    /// </summary>
    public static readonly DependencyProperty CultureProperty =
        DependencyProperty.RegisterAttached("Culture", typeof(CultureInfo), typeof(DesignTimeYamlLang),
            new PropertyMetadata(null, PropertyChangedCallback));

    /// <summary>
    /// 设置 <c>DesignTimeYamlLang.Culture</c> 附加属性的值。
    /// </summary>
    /// <param name="element">应向哪个对象设置此值。</param>
    /// <param name="value">设计时语言资源的语言和区域性。</param>
    /// <exception cref="ArgumentException"><paramref>element</paramref> 不是 WPF 元素。</exception>
    public static void SetCulture(DependencyObject element, CultureInfo? value)
    {
        element.SetValue(CultureProperty, value);
    }

    /// <summary>
    /// 获取 <c>DesignTimeYamlLang.Culture</c> 附加属性的值。
    /// </summary>
    /// <param name="element">应从哪个对象获取此值。</param>
    /// <returns>所获得的语言和区域性。</returns>
    /// <exception cref="ArgumentException"><paramref>element</paramref> 不是 WPF 元素。</exception>
    public static CultureInfo? GetCulture(DependencyObject element)
    {
        return (CultureInfo?)element.GetValue(CultureProperty);
    }

    // ReSharper disable once UnusedMember.Global
    /// <summary>
    /// 获取或设置设计时语言资源的语言和区域性。
    /// </summary>
    public CultureInfo? Culture
    {
        get => (CultureInfo?)GetValue(CultureProperty);
        set => SetValue(CultureProperty, value);
    }

    /// <summary>
    /// 获取或设置是否启用设计时调试。
    /// </summary>
    public bool Debug
    {
        // `Debug` reads and writes a static flag, so setting it on one instance turns debugging on
        // or off for every instance and for all `DebugInDesignTime` calls.
        get => DebugInner;
        set => DebugInner = value;
    }

    /// <summary>
    /// 内部调试开关
    /// </summary>
    private static bool DebugInner { get; set; }

    private static void PropertyChangedCallback(DependencyObject dp, DependencyPropertyChangedEventArgs args)
    {
        // Design mode is tested on a new object, not on `dp`. Outside a designer every change is
        // ignored, so these properties have no effect at run time.
        if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
        {
            return;
        }

        UpdateDesignTimeLanguage(dp);
    }

    /// <summary>
    /// 设计时记录调试属性
    /// </summary>
    /// <param name="forceShow">强制显示</param>
    /// <param name="text">格式化字符串</param>
    /// <param name="args">参数</param>
    public static void DebugInDesignTime(bool forceShow, string text, params object?[] args)
    {
        // Nothing is written unless `Debug` has been set to true somewhere.
        if (!DebugInner)
        {
            return;
        }

        // `forceShow` only counts while a debugger is attached. For example, with `forceShow`
        // true, no debugger attached and no designer, nothing is shown.
        forceShow &= Debugger.IsAttached;
        if (forceShow || DesignerProperties.GetIsInDesignMode(new DependencyObject()))
        {
            //正在设计时调试
            if (designTimeWindow == null || !designTimeWindow.IsLoaded)
            {
                // A new window is created when none exists or the previous one is no longer
                // loaded, for example after the user closed it.
                designTimeWindow = new Window
                {
                    Title = "EasiNote 多语言设计时调试窗口",
                    Width = 320,
                    Height = 540,
                    Left = 100,
                    Top = 100,
                    // ReSharper disable once UseObjectOrCollectionInitializer
                    Content = new TextBox
                    {
                        VerticalContentAlignment = VerticalAlignment.Top,
                        TextAlignment = TextAlignment.Left,
                        IsReadOnly = true
                    }
                };
                designTimeWindow.Show();
            }

            ((TextBox)designTimeWindow.Content).Text += string.Format(text + "\r\n", args);
        }
    }

    /// <summary>
    /// This single window collects the output of every `DebugInDesignTime` call.
    /// </summary>
    private static Window? designTimeWindow;

    /// <summary>
    /// Yaml格式语言文件设计时读取
    /// </summary>
    public DesignTimeYamlLang()
    {
        // The constructor passes `forceShow` true, but XAML setters run after the constructor. So
        // this line appears only if `Debug` was already true, for example because an earlier
        // instance set it.
        DebugInDesignTime(true, "设计时语言模块初始化……");
    }

    private static void UpdateDesignTimeLanguage(DependencyObject dp)
    {
        // Removing the handler before adding it keeps exactly one subscription, even though this
        // method runs on every property change.
        Lang.CurrentLanguageKeyNotFound -= OnCurrentLanguageKeyNotFound;
        Lang.CurrentLanguageKeyNotFound += OnCurrentLanguageKeyNotFound;
        Uri? source = GetSource(dp);
        CultureInfo? culture = GetCulture(dp);

        //设置设计时Culture
        if (culture != null)
        {
            DebugInDesignTime(false, "正在尝试设置设计时区域属性……");
            DebugInDesignTime(false, "区域：{0}", culture.Name);
            // The culture is applied before the source is added, so the key probes below resolve
            // against the new culture.
            Lang.Current = culture;
            DebugInDesignTime(false, "完成。");
        }

        //读取设计时语言
        if (source != null)
        {
            DebugInDesignTime(false, "正在尝试读取设计时语言……");
            // `AbsolutePath` keeps escape sequences such as %20 for a space, so it is unescaped to
            // give a usable folder path.
            var s = Uri.UnescapeDataString(source.AbsolutePath);
            DebugInDesignTime(false, "路径：{0}", s);
            // Each change adds one more source to `Lang.Sources`. None are removed here.
            Lang.Sources.Add(new YamlLanguageSource(s));
            DebugInDesignTime(false, "完成。");
        }

        //调试设计时语言信息
        var keys = new[]
        {
            "Lang.Language.DisplayName",
            "Lang.Windows.Yes"
        };
        // Looking up these two known keys shows in the debug window whether the loaded files are
        // found for the current culture.
        foreach (var key in keys)
        {
            if (Lang.TryGet(key, out var val))
            {
                DebugInDesignTime(false, "测试 [{0}] {1}", key, val);
            }
            else
            {
                DebugInDesignTime(false, "测试 [{0}] 失败！", key);
            }
        }
    }

    /// <summary>
    /// This returns "设计" as the text for any key the current language lacks, and logs the key when
    /// debugging is on.
    /// </summary>
    private static string OnCurrentLanguageKeyNotFound(object sender, LanguageKeyNotFoundEventArgs e)
    {
        DebugInDesignTime(false, "测试 [{0}] 失败！", e.Key);
        return "设计";
    }
}

/*
 * Attached properties Source and Culture let the designer point the localization system at a YAML
 * folder and a culture, so bound text can show in design view. Both properties share one change
 * callback, which does nothing at run time. In design mode it re-registers a key-not-found
 * handler, applies the culture, adds a YAML source and probes two test keys. A static debug switch
 * gates an optional read-only log window that records each step.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Sytazo.Windows.Localization;

namespace Sytazo.BrineNex
{
    public class DesignTimeYamlLang : DependencyObject
    {
        /// <summary>
        /// The default is null, so the first Uri assigned raises the change callback.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.RegisterAttached("Source", typeof(Uri), typeof(DesignTimeYamlLang), new PropertyMetadata(null, PropertyChangedCallback));


        public static void SetSource(DependencyObject element, Uri value)
        {
            element.SetValue(SourceProperty, value);
        }


        public static Uri GetSource(DependencyObject element)
        {
            return (Uri)element.GetValue(SourceProperty);
        }


        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }


        public static readonly DependencyProperty CultureProperty =
            DependencyProperty.RegisterAttached("Culture", typeof(CultureInfo), typeof(DesignTimeYamlLang), new PropertyMetadata(null, PropertyChangedCallback));


        public static void SetCulture(DependencyObject element, CultureInfo value)
        {
            element.SetValue(CultureProperty, value);
        }


        public static CultureInfo GetCulture(DependencyObject element)
        {
            return (CultureInfo)element.GetValue(CultureProperty);
        }


        public CultureInfo Culture
        {
            get => (CultureInfo)GetValue(CultureProperty);
            set => SetValue(CultureProperty, value);
        }


        private static void PropertyChangedCallback(DependencyObject dp, DependencyPropertyChangedEventArgs args)
        {
            // Design mode is checked on a fresh DependencyObject, so the answer reflects the
            // process rather than the element that changed.
            if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                return;
            }

            UpdateDesignTimeLanguage(dp);
        }


        /// <summary>
        /// This reads and writes a static backing value, so setting Debug on any instance switches
        /// logging for every instance and for the static DebugInDesignTime.
        /// </summary>
        public bool Debug
        {
            get => DebugInner;
            set => DebugInner = value;
        }


        private static bool DebugInner { get; set; } = false;


        // =================================================================================
        //                                   设计时调试窗口
        // =================================================================================
        #region 设计时调试窗口

        private static Window? _designTimeWindow;


        /// <summary>
        /// 启动调试窗口。
        /// 参数 forceShow 代表设计时强制显示窗口，但编译或运行时依然检查变量 DebugInner。
        /// </summary>
        public static void DebugInDesignTime(bool forceShow, string text, params object[] args)
        {
            if (!DebugInner)
            {
                return;
            }

            // 如果当前调试已连接调试器，则设计时也强制显示调试窗口。
            // IsAttached 属性只检测该 .NET 进程是否在调试中。
            forceShow = Debugger.IsAttached & forceShow;

            // Outside design mode the window opens only if forceShow survived the debugger check;
            // for example, forceShow true with no debugger attached becomes false, so nothing is
            // logged at run time.
            if (forceShow ||
                DesignerProperties.GetIsInDesignMode(new DependencyObject()))
            {
                // The window is kept across calls, so log lines accumulate in one text box until
                // it is no longer loaded.
                if (_designTimeWindow is null ||
                    !_designTimeWindow.IsLoaded)
                {
                    _designTimeWindow = new Window
                    {
                        Title = "BrineNex 多语言设计时调试窗口",
                        Width = 320,
                        Height = 540,
                        Left = 100,
                        Top = 100,
                        Content = new TextBox
                        {
                            VerticalContentAlignment = VerticalAlignment.Top,
                            TextAlignment = TextAlignment.Left,
                            IsReadOnly = true
                        }
                    };

                    _designTimeWindow.Show();
                }

                ((TextBox)_designTimeWindow.Content).Text += string.Format(text + "\r\n", args);
            }
        }

        #endregion


        public DesignTimeYamlLang()
        {
            DebugInDesignTime(true, "设计时语言模块初始化……");
        }


        private static void UpdateDesignTimeLanguage(DependencyObject dp)
        {
            // Removing the handler before adding it keeps exactly one subscription, however many
            // property changes call this method.
            Lang.CurrentLanguageKeyNotFound -= OnCurrentLanguageKeyNotFound;
            Lang.CurrentLanguageKeyNotFound += OnCurrentLanguageKeyNotFound;
            var source = GetSource(dp);


            // 如果存在区域信息则应用区域信息。
            var culture = GetCulture(dp);
            if (culture is not null)
            {
                DebugInDesignTime(false, "正在尝试设置设计时区域属性……");
                DebugInDesignTime(false, "区域：{0}", culture.Name);
                Lang.Current = culture;
                DebugInDesignTime(false, "完成。");
            }

            // Each run with a source adds another YAML source to Lang.Sources; earlier ones stay
            // in place.
            if (source != default(Uri))
            {
                DebugInDesignTime(false, "正在尝试读取设计时语言……");
                // AbsolutePath is percent-encoded, so unescaping turns, for example, %20 back into
                // a space before the value is used as a folder path.
                var path = Uri.UnescapeDataString(source.AbsolutePath);
                DebugInDesignTime(false, "路径：{0}", path);
                Lang.Sources.Add(new YamlLanguageSource(path));
                DebugInDesignTime(false, "完成。");
            }


            // 基础调试语句，测试语言模块的可用性。
            var keyTest = new[] { "Lang.Language.DisplayName", "Lang.Windows.Yes" };
            string value = default!;

            foreach (var key in keyTest)
            {
                if (Lang.TryGet(key, out value))
                {
                    DebugInDesignTime(false, "测试 [{0}] {1}", key, value);
                    continue;
                }

                DebugInDesignTime(false, "测试 [{0}] 失败！", key);
            }
        }

        /// <summary>
        /// Any key missing from the current language is logged and displayed as the placeholder
        /// text returned here.
        /// </summary>
        private static string OnCurrentLanguageKeyNotFound(object sender, LanguageKeyNotFoundEventArgs e)
        {
            DebugInDesignTime(false, "测试 [{0}] 失败！", e.Key);
            return "设计";
        }
    }
}

/*
 * Base configuration for a toolbar tool entry. Each property reads or writes a value stored under
 * its own property name through the inherited GetString, GetDouble, GetBoolean and SetValue.
 * Several getters fall back to another value when theirs is missing. Category is derived from the
 * Group text in both directions, and GetWindowSize parses the "width,height" text into optional
 * integers. HeadToolBar is the concrete type and adds nothing.
 */
using System.Globalization;

namespace Sytazo.EasiPlugins.WebTools.Models
{
    public abstract class ExtensionUIItem : Configurations.Configuration
    {
        public string ProductGroupName
        {
            get => GetString(nameof(ProductGroupName));
            set => SetValue(value, nameof(ProductGroupName));
        }

        /// <summary>
        /// 入口的唯一标志。
        /// </summary>
        /// <remarks>
        /// 为所有的入口配置唯一的标志，可以方便外部引流，方便更改排序。
        /// </remarks>
        public string Key
        {
            get => GetString(nameof(Key));
            set => SetValue(value, nameof(Key));
        }

        /// <summary>
        /// ToolBox 工具项的名称。
        /// </summary>
        public string Name
        {
            get => GetString(nameof(Name));
            set => SetValue(value, nameof(Name));
        }

        public string ToolTipTitle
        {
            get => GetString(nameof(ToolTipTitle));
            set => SetValue(value, nameof(ToolTipTitle));
        }

        public string ToolTipDescription
        {
            get => GetString(nameof(ToolTipDescription));
            set => SetValue(value, nameof(ToolTipDescription));
        }

        public string Group
        {
            get => GetString(nameof(Group));
            set => SetValue(value, nameof(Group));
        }

        public EasiNote.HeadToolBarItemCategory Category
        {
            get
            {
                // Group is compared ignoring case. Blank, "General" and "Subject" give Subject,
                // "TeachingResource" gives TeachingResource, and any other text, such as "Video",
                // gives WebResource.
                if (string.IsNullOrWhiteSpace(Group)
                    || string.Equals(Group, "General", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Group, "Subject", StringComparison.OrdinalIgnoreCase))
                {
                    return EasiNote.HeadToolBarItemCategory.Subject;
                }
                else if (string.Equals(Group, "TeachingResource", StringComparison.OrdinalIgnoreCase))
                {
                    return EasiNote.HeadToolBarItemCategory.TeachingResource;
                }
                else
                {
                    return EasiNote.HeadToolBarItemCategory.WebResource;
                }
            }
            set
            {

                // Writes the canonical name, so a Group of "general" reads as Subject and setting
                // it back stores "Subject". Enum values outside the three cases throw
                // ArgumentOutOfRangeException.
                string group = value switch
                {
                    EasiNote.HeadToolBarItemCategory.Subject => "Subject",
                    EasiNote.HeadToolBarItemCategory.TeachingResource => "TeachingResource",
                    EasiNote.HeadToolBarItemCategory.WebResource => "WebResource",
                    _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
                };
                Group = group;
            }
        }

        /// <summary>
        /// 该工具图标在默认 ToolBox 上的相对路径。
        /// </summary>
        /// <example>
        /// <c>assets/images/Api/bravaliojushou/tools_bravaliojushou.png</c>
        /// </example>
        public string Icon
        {
            get => GetString(nameof(Icon));
            set => SetValue(value, nameof(Icon));
        }

        /// <summary>
        /// 该工具图标在高分辨率屏幕上的相对路径。
        /// </summary>
        public string Icon_2x
        {
            // When no high-resolution path is stored, this falls back to Icon, so an entry with a
            // single icon still shows one.
            get => GetString(nameof(Icon_2x)) ?? Icon;
            set => SetValue(value, nameof(Icon_2x));
        }

        /// <summary>
        /// 请使用 <see cref="HeadToolBar.IconTabUI"/>。
        /// </summary>
        public string IconTabUI
        {
            // Falls back to Icon rather than to any other tab value.
            get => GetString(nameof(IconTabUI)) ?? Icon;
            set => SetValue(value, nameof(IconTabUI));
        }

        /// <summary>
        /// 请使用 <see cref="HeadToolBar.IconTabUI_2x"/>。
        /// </summary>
        public string IconTabUI_2x
        {
            // Falls back to Icon, not to IconTabUI, so a stored IconTabUI alone is not used here.
            get => GetString(nameof(IconTabUI_2x)) ?? Icon;
            set => SetValue(value, nameof(IconTabUI_2x));
        }

        public string WindowIcon
        {
            get => GetString(nameof(WindowIcon));
            set => SetValue(value, nameof(WindowIcon));
        }

        public string WindowIcon_2x
        {
            // Falls back to WindowIcon when no high-resolution window icon is stored.
            get => GetString(nameof(WindowIcon_2x)) ?? WindowIcon;
            set => SetValue(value, nameof(WindowIcon_2x));
        }

        public double SortHint
        {
            // An unset value sorts as 1000.
            get => GetDouble(nameof(SortHint)) ?? 1000;
            set => SetValue(value, nameof(SortHint));
        }

        /// <summary>
        /// 该工具在打开时访问的 URL。
        /// </summary>
        public string Url
        {
            get => GetString(nameof(Url));
            set => SetValue(value, nameof(Url));
        }

        public string WindowSize
        {
            get => GetString(nameof(WindowSize));
            set => SetValue(value, nameof(WindowSize));
        }

        /// <summary>
        /// 工具的运行模式。
        /// </summary>
        public WindowType WindowType
        {
            // Parsing ignores case, so "dialog" and "Dialog" are the same, and numeric enum text
            // is accepted too. A missing or unrecognised value gives WindowType.Window.
            get => Enum.TryParse(GetString(nameof(WindowType)), true, out WindowType result)
                ? result
                : WindowType.Window;
            // Stored as the enum name, so it reads back through the parse above.
            set => SetValue(value.ToString(), nameof(WindowType));
        }

        /// <summary>
        /// 是否在工具栏里标记为需要使用模态对话框形式打开的工具。
        /// </summary>
        /// <remarks>
        /// 该值不会影响 <see cref="WindowType"/> 的值，它的作用是设置该项是否显示一个标记。
        /// </remarks>
        public bool UseModalDialog
        {
            // An unset value counts as false.
            get => GetBoolean(nameof(UseModalDialog)) ?? false;
            set => SetValue(value, nameof(UseModalDialog));
        }


        /// <summary>
        /// 打开网址的内核模式。
        /// </summary>
        public string WebKernal
        {
            // Read-only here, and returns an empty string instead of null when unset.
            get => GetString(nameof(WebKernal)) ?? "";
        }

        /// <summary>
        /// 组件窗口大小。
        /// </summary>
        /// <returns>窗口的大小。</returns>
        internal EnValueTuple<int?, int?> GetWindowSize()
        {
            // Expects exactly two comma-separated parts. "800,600" gives (800, 600), while "800"
            // or "800,600,1" fails the length check.
            var result = WindowSize?.Split(',');
            // Both sides must be greater than 50, so "50,600" is rejected. Parsing uses the
            // invariant culture with NumberStyles.Integer, which allows surrounding spaces such as
            // " 800, 600".
            if (result?.Length == 2
                && int.TryParse(result[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var width)
                && int.TryParse(result[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var height)
                && width > 50 && height > 50)
            {
                return new EnValueTuple<int?, int?>(width, height);
            }
            // 用户填写的参数不正确，尝试使用默认值。
            return default;
        }
    }

    /// <summary>
    /// The concrete entry type. It adds no members to ExtensionUIItem.
    /// </summary>
    public class HeadToolBar : ExtensionUIItem
    {

    }
}

// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using System.Collections.Generic;
using Sytazo.Storage;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// The effect contracts below have no members here, so only the contract name and the type are
    /// recorded for them.
    /// </summary>
    [SaveInfoContract("Reflection", Description = "倒影")]
    public class ReflectionSaveInfo : SaveInfo { }

    [SaveInfoContract("DropShadow", Description = "投影")]
    public class DropShadowSaveInfo : SaveInfo { }

    [SaveInfoContract("PerspectiveShadow", Description = "透视阴影")]
    public class PerspectiveShadowSaveInfo : SaveInfo { }

    [SaveInfoContract("Glow", Description = "发光")]
    public class GlowSaveInfo : SaveInfo { }

    [SaveInfoContract("SoftEdge", Description = "柔化边缘")]
    public class SoftEdgeSaveInfo : SaveInfo { }

    [SaveInfoContract("Text", Description = "文本框")]
    public class TextSaveInfo : SaveInfo { }

    /// <summary>
    /// Board is the one contract in this file given no Description.
    /// </summary>
    [SaveInfoContract("Board")]
    public class BoardSaveInfo : SaveInfo { }

    [SaveInfoContract("ElementBehavior", Description = "音视频播放行为")]
    public class ElementBehaviorSaveInfo : SaveInfo { }

    [SaveInfoContract("ElementPlaceholder", Description = "元素占位符")]
    public class ElementPlaceholderSaveInfo : SaveInfo { }

    [SaveInfoContract("ElementCollection", Description = "元素存储集合")]
    public class ElementSaveInfoCollection : SaveInfo { }

    /// <summary>
    /// Unlike the other contracts here, this derives from ElementSaveInfo, so it can sit in
    /// SlideSaveInfo.Elements in place of an element that cannot be read.
    /// </summary>
    [SaveInfoContract("Fallback", Description = "当元素无法解析时的回退元素", IsFallbackElement = true)]
    public class FallbackElementSaveInfo : ElementSaveInfo { }

    /// <summary>
    /// nameof ties the unique-identity member to the Id property, which is stored under the member
    /// name "Id".
    /// </summary>
    [SaveInfoContract("Slide", UniqueIdentifyMemberName = nameof(Id), Description = "页面")]
    public class SlideSaveInfo : SaveInfo
    {
        [SaveInfoMember("Id")]
        public string Id { get; set; }

        /// <summary>
        /// Starts as an empty list, so a new slide has no elements rather than null.
        /// </summary>
        [SaveInfoMember("Elements", Description = "页面上的元素")]
        public List<ElementSaveInfo> Elements { get; set; } = new List<ElementSaveInfo>();
    }

    [SaveInfoContract("SlideCollection", Description = "页面存储集合")]
    public class SlideSaveInfoCollection : SaveInfo
    {
        /// <summary>
        /// Also starts empty rather than null.
        /// </summary>
        [SaveInfoMember("Slides", Description = "各页面，按页码")]
        public List<SlideSaveInfo> Slides { get; set; } = new List<SlideSaveInfo>();
    }
}

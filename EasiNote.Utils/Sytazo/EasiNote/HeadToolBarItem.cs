using System;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 顶部功能区（备课工具栏）的入口
    /// </summary>
    public class HeadToolBarItem : UIItem
    {
        /// <summary>
        /// 按钮样式的资源键
        /// </summary>
        public string? StyleSourceKey { get; set; }

        /// <summary>
        /// 提示中的说明
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// 图标的资源键
        /// </summary>
        public string? ImageSourceKey { get; set; }

        /// <summary>
        /// 在当前学科下是否默认显示在功能区上；为 null 时不默认显示
        /// </summary>
        public Func<HeadToolBarItemContext, bool>? Predicate { get; set; }
    }

    /// <summary>
    /// 判断顶部功能区入口是否默认显示时的当前状态
    /// </summary>
    public class HeadToolBarItemContext
    {
        /// <summary>
        /// 当前课件的学科
        /// </summary>
        public Subjects Subject { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.EasiNote.EditableProperty
{
    /// <summary>
    /// 属性面板的显示规则：选中的对象满足 <see cref="Predicate"/> 时显示名为 <see cref="PanelKey"/> 的面板
    /// </summary>
    public class EditablePropertyRule
    {
        public EditablePropertyRule(string name, string panelKey)
        {
            Name = name;
            PanelKey = panelKey;
        }

        public string Name { get; }

        /// <summary>
        /// 要显示的面板
        /// </summary>
        public string PanelKey { get; }

        /// <summary>
        /// 是否显示面板
        /// </summary>
        public Func<EditablePropertyContext, bool> Predicate { get; set; } = _ => false;

        /// <summary>
        /// 互斥的面板：此规则成立时，该面板不显示
        /// </summary>
        public string? MutexKey { get; set; }
    }

    /// <summary>
    /// 判断属性面板时的选中对象
    /// </summary>
    public class EditablePropertyContext
    {
        public EditablePropertyContext(IEnumerable<object>? objects)
        {
            Objects = objects;
        }

        /// <summary>
        /// 选中的对象；没有选中时为 null 或空
        /// </summary>
        public IEnumerable<object>? Objects { get; }
    }

    /// <summary>
    /// 常用的显示规则
    /// </summary>
    public static class EditingPredicateUtil
    {
        /// <summary>
        /// 有选中对象，且全部是 <typeparamref name="T"/>
        /// </summary>
        public static Func<EditablePropertyContext, bool> IsAll<T>() =>
            e => e.Objects != null && e.Objects.Any() && e.Objects.All(o => o is T);
    }

    /// <summary>
    /// 属性面板：按登记的规则显示选中对象的属性
    /// </summary>
    public interface IPropertyEditorProvider
    {
        /// <summary>
        /// 当前激活的属性页
        /// </summary>
        ActivateEditorTabs ActivateTab { get; }

        void RegisterRule(EditablePropertyRule rule);

        /// <summary>
        /// 按选中的对象刷新面板；null 表示没有选中
        /// </summary>
        void Execute(IEnumerable<object>? objects = null);
    }

    /// <summary>
    /// 属性面板的属性页
    /// </summary>
    public enum ActivateEditorTabs
    {
        /// <summary>
        /// 对象属性
        /// </summary>
        Property,

        /// <summary>
        /// 幻灯片切换与动画
        /// </summary>
        SlideTransition,
    }
}

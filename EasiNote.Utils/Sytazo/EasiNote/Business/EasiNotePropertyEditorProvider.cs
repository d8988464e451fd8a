/*
 * Filters the registered editable property rules against the current selection. Execute only
 * stores a snapshot of the objects, and ActiveRules changes only when Refresh runs each rule's
 * Predicate on a context built from that snapshot. Callers therefore need Refresh after Execute or
 * RegisterRule to see a new result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytazo.EasiNote.EditableProperty;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 属性面板：按登记的规则选出适用于所选对象的规则
    /// </summary>
    public class EasiNotePropertyEditorProvider : IPropertyEditorProvider
    {
        private readonly List<EditablePropertyRule> _rules = new List<EditablePropertyRule>();
        private IReadOnlyList<object> _objects = Array.Empty<object>();

        public ActivateEditorTabs ActivateTab { get; private set; }

        /// <summary>
        /// 适用于当前所选对象的规则
        /// </summary>
        public IReadOnlyList<EditablePropertyRule> ActiveRules { get; private set; } = Array.Empty<EditablePropertyRule>();

        /// <summary>
        /// A rule added here has no effect until the next Refresh.
        /// </summary>
        public void RegisterRule(EditablePropertyRule rule) => _rules.Add(rule);

        /// <summary>
        /// 编辑这些对象；为 null 时没有所选对象
        /// </summary>
        public void Execute(IEnumerable<object>? objects = null) => _objects = objects?.ToList() ?? new List<object>();

        /// <summary>
        /// 编辑一个对象
        /// </summary>
        public void Execute(object item) => Execute(new[] { item });

        /// <summary>
        /// 按当前所选对象重新选出规则
        /// </summary>
        public void Refresh()
        {
            var context = new EditablePropertyContext(_objects);
            // A new list replaces ActiveRules and keeps registration order, so lists handed out
            // earlier keep their old contents.
            ActiveRules = _rules.Where(rule => rule.Predicate(context)).ToList();
        }
    }
}

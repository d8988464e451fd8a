/*
 * A canvas page that holds elements, keeps the selection and drags it with the mouse. A left press
 * focuses the slide and selects the element hit, or clears the selection on blank space. If the
 * selection box allows translation, the press also captures the mouse and snapshots the selection.
 * Moves shift each snapshot element by the pointer delta, and losing capture ends the drag. The
 * start and the completion of the drag are announced to every ITransformSensitive child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Sytazo.Paint.Features.SelectionBoxs;
using Sytazo.Paint.Features.Transformation;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 画板上的一页：放置元素，管理选中的元素。
    /// 按下元素选中它，按下空白处取消选中；操作框允许平移时拖动选中的元素；按键交给选中的元素
    /// </summary>
    public partial class Slide : Canvas
    {
        /// <summary>
        /// Select replaces this list instead of editing it, so the previous list survives for
        /// working out which elements get Selected and which get Unselected callbacks.
        /// </summary>
        private List<Element> _selectedElements = new List<Element>();

        private CombinedSelectionBox? _selectionBox;

        /// <summary>
        /// 正在拖动的元素，不在拖动时为 null
        /// </summary>
        private List<Element>? _draggingElements;

        /// <summary>
        /// The pointer position in slide coordinates at the last applied move; each move applies
        /// only the delta since then.
        /// </summary>
        private Point _lastDragPoint;

        /// <summary>
        /// Set on the first move with a non-zero offset, not on press, so a click without movement
        /// sends no transform notifications.
        /// </summary>
        private bool _isTransforming;

        public Slide()
        {
            // A transparent brush, unlike a null background, is hit-testable, so presses on empty
            // space reach OnMouseLeftButtonDown and clear the selection.
            Background = Brushes.Transparent;
            Focusable = true;
            MouseLeftButtonDown += OnMouseLeftButtonDown;
            MouseMove += OnMouseMove;
            // Releasing capture raises LostMouseCapture, so both a button-up and a capture taken
            // away end the drag in OnLostMouseCapture.
            MouseLeftButtonUp += (_, _) => ReleaseMouseCapture();
            LostMouseCapture += OnLostMouseCapture;
            // Keys reach the selected elements only while the slide or a descendant has keyboard
            // focus; Select focuses the slide for this.
            PreviewKeyDown += (_, e) => ForEachSelected<ISelectionKeyboardSensitive>(element => element.OnPreviewKeyPress(e));
            KeyDown += (_, e) => ForEachSelected<ISelectionKeyboardSensitive>(element => element.OnKeyPress(e));
            PreviewKeyUp += (_, e) => ForEachSelected<ISelectionKeyboardSensitive>(element => element.OnPreviewKeyRelease(e));
            KeyUp += (_, e) => ForEachSelected<ISelectionKeyboardSensitive>(element => element.OnKeyRelease(e));
        }

        /// <summary>
        /// 页面的 Id
        /// </summary>
        public string Id { get; private set; } = Guid.NewGuid().ToString("N");

        public void Add(Element element) => Children.Add(element);

        /// <summary>
        /// 移除元素；选中的元素同时离开选择，不再回调 <see cref="ISelectionSensitive.Unselected"/>
        /// </summary>
        public void Remove(Element element)
        {
            Children.Remove(element);
            if (_selectedElements.Remove(element))
            {
                UpdateSelectionBox();
            }
        }

        public bool Contains(Element element) => Children.Contains(element);

        /// <summary>
        /// 选中 <paramref name="elements"/>，取代之前的选择。只回调选择真正改变了的元素
        /// </summary>
        public void Select(IEnumerable<Element> elements)
        {
            var oldSelection = _selectedElements;
            // Duplicates are dropped. For example, old [A, B] and new [B, C, C] give [B, C]; A
            // gets Unselected, C gets Selected, and B gets neither.
            _selectedElements = elements.Distinct().ToList();
            // The box reflects the new selection before any callback runs.
            UpdateSelectionBox();
            foreach (var element in oldSelection.Except(_selectedElements).OfType<ISelectionSensitive>().ToList())
            {
                element.Unselected();
            }

            foreach (var element in _selectedElements.Except(oldSelection).OfType<ISelectionSensitive>().ToList())
            {
                element.Selected();
            }

            // 让按键经过页面到达选中的元素，正在编辑的文本框保留焦点
            if (_selectedElements.Count > 0 && !IsKeyboardFocusWithin)
            {
                Focus();
            }
        }

        /// <summary>
        /// 取消全部选中
        /// </summary>
        public void Unselect() => Select(Array.Empty<Element>());

        /// <summary>
        /// 操作选中元素的操作框，没有选中元素时为空
        /// </summary>
        public IReadOnlyList<UIElement> GetSelectionOperators() =>
            _selectionBox == null ? Array.Empty<UIElement>() : new UIElement[] { _selectionBox };

        private void UpdateSelectionBox()
        {
            if (_selectedElements.Count == 0)
            {
                if (_selectionBox != null)
                {
                    AdornerLayer.GetAdornerLayer(this)?.Remove(_selectionBox);
                    _selectionBox = null;
                }

                return;
            }

            if (_selectionBox == null)
            {
                _selectionBox = new CombinedSelectionBox(this);
                // With no adorner layer above the slide, the box is still created and tracked but
                // never shown.
                AdornerLayer.GetAdornerLayer(this)?.Add(_selectionBox);
            }

            _selectionBox.Elements = _selectedElements;
            _selectionBox.Update();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 文本框等不处理的按下到达这里：页面取得焦点，结束正在进行的文本编辑
            Focus();
            // null means the press hit blank space, or something that is not inside a top-level
            // element.
            var element = FindElement(e.OriginalSource as DependencyObject);
            if (element == null)
            {
                Unselect();
                return;
            }

            // Pressing an already selected element keeps a multi-selection intact, so all of it
            // can be dragged.
            if (!_selectedElements.Contains(element))
            {
                Select(new[] { element });
            }

            // If capture fails, nothing is dragged. The selection is copied so later selection
            // changes do not alter what moves.
            if (_selectionBox?.Params.CanTranslate == true && CaptureMouse())
            {
                _draggingElements = _selectedElements.ToList();
                _lastDragPoint = e.GetPosition(this);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_draggingElements == null) return;
            var point = e.GetPosition(this);
            var offset = point - _lastDragPoint;
            // A zero offset neither starts a transform nor moves anything.
            if (offset.Length == 0) return;
            _lastDragPoint = point;
            if (!_isTransforming)
            {
                _isTransforming = true;
                NotifyTransform(_draggingElements, started: true);
            }

            foreach (var element in _draggingElements)
            {
                element.Location += offset;
            }

            _selectionBox?.InvalidateVisual();
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            var draggedElements = _draggingElements;
            // Cleared before notifying, so IsTransforming is false inside TransformCompleted
            // handlers.
            _draggingElements = null;
            if (draggedElements != null && _isTransforming)
            {
                _isTransforming = false;
                NotifyTransform(draggedElements, started: false);
            }
        }

        /// <summary>
        /// 告诉页面上全部 <see cref="ITransformSensitive"/> 元素，<paramref name="primaryElements"/> 的平移开始或完成
        /// </summary>
        private void NotifyTransform(List<Element> primaryElements, bool started)
        {
            var args = new TransformRoutedEventArgs(primaryElements, TransformBehavior.Translate);
            // Every ITransformSensitive child is told, not just the dragged ones, and the list is
            // copied before the callbacks run.
            foreach (var element in Children.OfType<ITransformSensitive>().ToList())
            {
                if (started) element.TransformStarted(args);
                else element.TransformCompleted(args);
            }
        }

        /// <summary>
        /// <paramref name="source"/> 所在的、直接放在本页面上的元素
        /// </summary>
        private Element? FindElement(DependencyObject? source)
        {
            while (source != null && source != this)
            {
                // Only an element whose visual parent is this slide counts, so a press on a nested
                // part resolves to its top-level element.
                if (source is Element element && VisualTreeHelper.GetParent(element) == this) return element;
                source = source is Visual ? VisualTreeHelper.GetParent(source) : LogicalTreeHelper.GetParent(source);
            }

            return null;
        }

        private void ForEachSelected<T>(Action<T> action)
        {
            foreach (var element in _selectedElements.OfType<T>().ToList())
            {
                action(element);
            }
        }
    }
}

/*
 * Shows a dialog over a window's content by placing it in the content's adorner layer. The adorner
 * paints a translucent black mask over the whole content and lays the dialog out across it.
 * ShowAsync adds the adorner and returns a task that Hide completes with Result after it removes
 * the adorner. Focus moves to the dialog once it is loaded. GetDialog walks up from any inner
 * element to find the enclosing dialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Sytazo.Windows.Notifications
{
    /// <summary>
    /// 显示在窗口内容之上的对话框：<see cref="ShowAsync"/> 把它放到窗口的装饰层中并遮住窗口内容，
    /// <see cref="Hide"/> 移除它并完成显示任务
    /// </summary>
    public class ContentDialog : ContentControl
    {
        /// <summary>
        /// Non-null only while shown; Hide returns early when it is null, so extra calls do
        /// nothing.
        /// </summary>
        private DialogAdorner? _adorner;
        /// <summary>
        /// Asynchronous continuations keep code awaiting ShowAsync from running inline inside
        /// Hide's SetResult.
        /// </summary>
        private TaskCompletionSource<ContentDialogResult>? _showing;

        static ContentDialog()
        {
            // The adorner arranges the dialog over the full content area, so these centred
            // alignments are what put it in the middle at its desired size.
            HorizontalAlignmentProperty.OverrideMetadata(typeof(ContentDialog), new FrameworkPropertyMetadata(HorizontalAlignment.Center));
            VerticalAlignmentProperty.OverrideMetadata(typeof(ContentDialog), new FrameworkPropertyMetadata(VerticalAlignment.Center));
            // Focus in FocusOnLoaded only succeeds on a focusable element.
            FocusableProperty.OverrideMetadata(typeof(ContentDialog), new FrameworkPropertyMetadata(true));
        }

        /// <summary>
        /// 获取或设置对话框结果
        /// </summary>
        public ContentDialogResult Result { get; set; }

        /// <summary>
        /// 在指定窗口中显示对话框，对话框隐藏后返回 <see cref="Result"/>
        /// </summary>
        public Task<ContentDialogResult> ShowAsync(Window owner)
        {
            // GetAdornerLayer searches up the visual tree from the content; null means there is no
            // layer above it, or the content is not a Visual.
            var layer = owner.Content is Visual content ? AdornerLayer.GetAdornerLayer(content) : null;
            if (layer is null)
            {
                throw new InvalidOperationException("窗口内容没有装饰层，无法显示对话框。");
            }

            _showing = new TaskCompletionSource<ContentDialogResult>(TaskCreationOptions.RunContinuationsAsynchronously);
            _adorner = new DialogAdorner((UIElement) owner.Content, this);
            layer.Add(_adorner);
            // The dialog is not loaded until the adorner is in the tree and laid out, so focus is
            // deferred to its first Loaded event, which then unsubscribes the handler.
            Loaded += FocusOnLoaded;
            return _showing.Task;
        }

        /// <summary>
        /// 隐藏对话框
        /// </summary>
        public void Hide()
        {
            if (_adorner is null) return;
            // The layer is looked up again from the adorned element; the null check covers content
            // that has since left the tree.
            AdornerLayer.GetAdornerLayer(_adorner.AdornedElement)?.Remove(_adorner);
            // Releasing the dialog from the adorner lets the same instance be shown again, since a
            // visual can have only one parent.
            _adorner.Detach();
            _adorner = null;
            var showing = _showing;
            _showing = null;
            // Result is read at this moment, so setting it before calling Hide decides what
            // ShowAsync returns.
            showing?.SetResult(Result);
        }

        /// <summary>
        /// 获取包含指定元素的对话框
        /// </summary>
        public static ContentDialog? GetDialog(DependencyObject? element)
        {
            // Each step follows the visual parent and falls back to the logical parent for
            // non-Visual elements or ones with no visual parent. For example, a Run inside a
            // TextBlock in the dialog climbs to the TextBlock, then up through visual parents to
            // the ContentDialog. The loop ends with null at the root.
            while (element != null && element is not ContentDialog)
            {
                element = (element is Visual ? VisualTreeHelper.GetParent(element) : null)
                          ?? LogicalTreeHelper.GetParent(element);
            }

            return element as ContentDialog;
        }

        private void FocusOnLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= FocusOnLoaded;
            Focus();
        }

        /// <summary>
        /// 铺满窗口内容的装饰：画一层半透明遮罩，对话框居中其上
        /// </summary>
        private sealed class DialogAdorner : Adorner
        {
            /// <summary>
            /// One frozen brush is shared by every adorner; a frozen brush cannot change and can be
            /// used from any thread.
            /// </summary>
            private static readonly Brush Mask = CreateMask();
            private ContentDialog? _dialog;

            public DialogAdorner(UIElement adornedElement, ContentDialog dialog) : base(adornedElement)
            {
                _dialog = dialog;
                // Registering the dialog as a visual child, together with the two overrides below,
                // is what makes WPF measure, arrange and render it.
                AddVisualChild(dialog);
            }

            public void Detach()
            {
                RemoveVisualChild(_dialog);
                _dialog = null;
            }

            /// <summary>
            /// After Detach the count drops to zero, so layout and rendering stop visiting the
            /// released dialog.
            /// </summary>
            protected override int VisualChildrenCount => _dialog is null ? 0 : 1;

            protected override Visual GetVisualChild(int index) => _dialog!;

            protected override Size MeasureOverride(Size constraint)
            {
                // The constraint is ignored and the adorned content's rendered size is used, so
                // both the mask and the dialog cover the whole content.
                var size = AdornedElement.RenderSize;
                _dialog?.Measure(size);
                return size;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                _dialog?.Arrange(new Rect(finalSize));
                return finalSize;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                // A visual's own drawing lies beneath its children, so the mask is drawn under the
                // dialog.
                drawingContext.DrawRectangle(Mask, null, new Rect(RenderSize));
            }

            private static Brush CreateMask()
            {
                // The alpha value 0x66 is 102 of 255, about 40 percent opaque black.
                var brush = new SolidColorBrush(Color.FromArgb(0x66, 0, 0, 0));
                brush.Freeze();
                return brush;
            }
        }
    }
}

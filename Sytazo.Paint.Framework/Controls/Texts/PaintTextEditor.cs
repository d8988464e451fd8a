/*
 * Wraps a TextBox that starts read-only and invisible to hit testing, so clicks land on the
 * element until editing is turned on. Turning IsEditable on snapshots the text; turning it off
 * compares the text with that snapshot and pushes one TextEditOperation if they differ. Every code
 * path that sets Text also moves the snapshot, so only typing becomes an undo step. Each TextBox
 * change, typed or set, is raised again as DocumentChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.Documents;
using Sytazo.Windows.TextEditorPlus;
using Sytazo.Windows.TextEditorPlus.Document;
using Sytazo.Windows.TextEditorPlus.Storage;

namespace Sytazo.Paint.Framework.Controls.Texts
{
    /// <summary>
    /// 画板上的文本编辑器。可编辑时接收输入；不可编辑时只显示，鼠标落在编辑器上而不是文本上，方便选中和拖动元素。
    /// 每次编辑（从可编辑到不可编辑）改变了文本时，向 <see cref="UndoRedo"/> 插入一步
    /// </summary>
    public class PaintTextEditor : UserControl
    {
        private readonly TextBox _textBox;

        private bool _isEditable;

        /// <summary>
        /// 本次编辑开始时的文本；用代码设定文本时也随之改变，所以只记录用户的编辑
        /// </summary>
        private string _textBeforeEditing = string.Empty;

        public PaintTextEditor()
        {
            // The settings match the non-editable state that the false default of _isEditable
            // expects.
            _textBox = new TextBox
            {
                TextWrapping = TextWrapping.Wrap,
                AcceptsReturn = true,
                BorderThickness = new Thickness(0),
                Background = Brushes.Transparent,
                IsReadOnly = true,
                IsHitTestVisible = false,
            };
            _textBox.TextChanged += (_, _) => DocumentChanged?.Invoke(this, new CharChangeRoutedEventArgs());
            // A transparent background, rather than null, keeps the editor itself hit-testable
            // while the inner text box is not.
            Background = Brushes.Transparent;
            Content = _textBox;
        }

        /// <summary>
        /// 文本改变，包括用代码设定的
        /// </summary>
        public event EventHandler<CharChangeRoutedEventArgs>? DocumentChanged;

        /// <summary>
        /// 当前开启的功能
        /// </summary>
        public FeatureSet CurrentFeature { get; } = new FeatureSet();

        /// <summary>
        /// 默认的粘贴方式
        /// </summary>
        public PasteType DefaultPasteType { get; private set; }

        /// <summary>
        /// 记录编辑的撤销重做栈；为 null 时不记录
        /// </summary>
        public IUndoRedoProvider? UndoRedo { get; set; }

        /// <summary>
        /// 接收输入的文本区域
        /// </summary>
        public UIElement TextArea => _textBox;

        public string Text
        {
            get => _textBox.Text;
            set
            {
                _textBox.Text = value;
                // The snapshot is read back from the box, so it equals what the getter returns and
                // a later comparison in IsEditable sees no false change.
                _textBeforeEditing = _textBox.Text;
            }
        }

        /// <summary>
        /// 文本排版后的大小
        /// </summary>
        public Size DocumentSize => new Size(_textBox.ExtentWidth, _textBox.ExtentHeight);

        /// <summary>
        /// 是否可编辑；变为可编辑时取得焦点
        /// </summary>
        public bool IsEditable
        {
            get => _isEditable;
            set
            {
                // Assigning the current value returns early, so the snapshot is not retaken and no
                // step is recorded twice.
                if (_isEditable == value) return;
                _isEditable = value;
                _textBox.IsReadOnly = !value;
                _textBox.IsHitTestVisible = value;
                if (value)
                {
                    _textBeforeEditing = Text;
                    _textBox.Focus();
                }
                else if (Text != _textBeforeEditing)
                {
                    // Example: editing "ab" to "abc" and then leaving edit mode records one step
                    // whose undo sets "ab" back. With UndoRedo null nothing is recorded, but the
                    // snapshot still moves.
                    UndoRedo?.Insert(new TextEditOperation(this, _textBeforeEditing, Text));
                    _textBeforeEditing = Text;
                }
            }
        }

        public void SetDefaultPasteType(PasteType pasteType) => DefaultPasteType = pasteType;

        /// <summary>
        /// 把光标放到离 <paramref name="position"/>（相对编辑器）最近的字符处
        /// </summary>
        public void SetCaretOffsetToPosition(Point position)
        {
            var index = _textBox.GetCharacterIndexFromPoint(TranslatePoint(position, _textBox), true);
            // A negative index means no character lies near the point, and the caret then goes to
            // the end.
            _textBox.CaretIndex = index < 0 ? _textBox.Text.Length : index;
        }

        public void SetCaretOffsetToDocumentEnd() => _textBox.CaretIndex = _textBox.Text.Length;

        public void SelectAll() => _textBox.SelectAll();

        /// <summary>
        /// 立即重新排版和绘制，使 <see cref="DocumentSize"/> 是最新的
        /// </summary>
        public void ForceRedraw()
        {
            _textBox.InvalidateVisual();
            // UpdateLayout measures and arranges synchronously, so the extents read by
            // DocumentSize match the current text.
            _textBox.UpdateLayout();
        }

        /// <summary>
        /// 设定文本；<paramref name="clearUndo"/> 为 true 时清空编辑器自己的撤销（Ctrl+Z），不能撤销到设定之前
        /// </summary>
        public void SetRichText(RichTextSaveInfo saveInfo, bool clearUndo)
        {
            Text = saveInfo.Text;
            if (clearUndo)
            {
                // Turning IsUndoEnabled off and back on discards the TextBox's own undo stack.
                // UndoRedo is not touched.
                _textBox.IsUndoEnabled = false;
                _textBox.IsUndoEnabled = true;
            }
        }

        public RichTextSaveInfo GetRichText() => new RichTextSaveInfo { Text = Text };

        /// <summary>
        /// 一次编辑：撤销恢复编辑前的文本，重做恢复编辑后的文本
        /// </summary>
        private sealed class TextEditOperation : IOperation
        {
            private readonly PaintTextEditor _editor;

            private readonly string _oldText;

            private readonly string _newText;

            public TextEditOperation(PaintTextEditor editor, string oldText, string newText)
            {
                _editor = editor;
                _oldText = oldText;
                _newText = newText;
            }

            /// <summary>
            /// Goes through the Text setter, so the snapshot follows and DocumentChanged fires as
            /// for any text set by code.
            /// </summary>
            public void Undo() => _editor.Text = _oldText;

            public void Redo() => _editor.Text = _newText;
        }
    }
}

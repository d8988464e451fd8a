/*
 * User control around a rich text editor for entering a remark. Dependency properties expose
 * sizing, hint text and editability, and IsEditable reaches the editor through a change callback
 * that also raises IsEditableChanged. Editing is switched on by double-clicking the editor (unless
 * IsDisplaying is set) or the hint text, and switched off when the editor loses focus. The private
 * Text property mirrors the editor text on every document change, and SetTextEditorUndoRedo routes
 * the editor's undo and redo into a wrapped shared provider.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sytazo.Documents;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Controls.Texts;
using Sytazo.Windows.TextEditorPlus;
using Sytazo.Windows.TextEditorPlus.Document;
using Sytazo.Windows.TextEditorPlus.Storage;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 批注输入控件
/// </summary>
public partial class RemarkInputControl : UserControl
{
    /// <summary>
    /// 提示文本属性
    /// </summary>
    public static readonly DependencyProperty HintTextProperty =
        DependencyProperty.Register("HintText", typeof(string), typeof(RemarkInputControl),
            new PropertyMetadata(default(string)));

    /// <summary>
    /// 提示文本
    /// </summary>
    public string HintText
    {
        get => (string)GetValue(HintTextProperty);
        set => SetValue(HintTextProperty, value);
    }

    /// <summary>
    /// SizeToContent
    /// </summary>
    public static readonly DependencyProperty SizeToContentProperty =
        DependencyProperty.Register("SizeToContent", typeof(SizeToContent),
            typeof(RemarkInputControl), new PropertyMetadata(SizeToContent.Manual));

    /// <summary>
    /// 自动尺寸
    /// </summary>
    public SizeToContent SizeToContent
    {
        get => (SizeToContent)GetValue(SizeToContentProperty);
        set => SetValue(SizeToContentProperty, value);
    }

    /// <summary>
    /// 是否内容可编辑
    /// </summary>
    public static readonly DependencyProperty IsEditableProperty =
        DependencyProperty.Register("IsEditable", typeof(bool),
            typeof(RemarkInputControl), new PropertyMetadata(true, IsEditableChangedCallback));

    /// <summary>
    /// 是否内容可编辑
    /// </summary>
    public bool IsEditable
    {
        get => (bool)GetValue(IsEditableProperty);
        set => SetValue(IsEditableProperty, value);
    }

    /// <summary>
    /// 内部文本编辑框最小宽度
    /// </summary>
    public static readonly DependencyProperty TextEditMinWidthProperty =
        DependencyProperty.Register("TextEditMinWidth", typeof(double),
            typeof(RemarkInputControl), new PropertyMetadata(0.0));

    /// <summary>
    /// 内部文本编辑框最小宽度
    /// </summary>
    public double TextEditMinWidth
    {
        get => (double)GetValue(TextEditMinWidthProperty);
        set => SetValue(TextEditMinWidthProperty, value);
    }

    /// <summary>
    /// 内部文本编辑框最小高度
    /// </summary>
    public static readonly DependencyProperty TextEditMinHeightProperty =
        DependencyProperty.Register("TextEditMinHeight", typeof(double),
            typeof(RemarkInputControl), new PropertyMetadata(0.0));

    /// <summary>
    /// 内部文本编辑框最小高度
    /// </summary>
    public double TextEditMinHeight
    {
        get => (double)GetValue(TextEditMinHeightProperty);
        set => SetValue(TextEditMinHeightProperty, value);
    }

    /// <summary>
    /// 内部文本编辑框最大宽度
    /// </summary>
    public static readonly DependencyProperty TextEditMaxWidthProperty =
        DependencyProperty.Register("TextEditMaxWidth", typeof(double),
            typeof(RemarkInputControl), new PropertyMetadata(0.0));

    /// <summary>
    /// 内部文本编辑框最大宽度
    /// </summary>
    public double TextEditMaxWidth
    {
        get => (double)GetValue(TextEditMaxWidthProperty);
        set => SetValue(TextEditMaxWidthProperty, value);
    }

    /// <summary>
    /// 内部文本编辑框宽度
    /// </summary>
    public static readonly DependencyProperty TextEditWidthProperty =
        DependencyProperty.Register("TextEditWidth", typeof(double),
            typeof(RemarkInputControl), new PropertyMetadata(0.0));

    /// <summary>
    /// 内部文本编辑框宽度
    /// </summary>
    public double TextEditWidth
    {
        get => (double)GetValue(TextEditWidthProperty);
        set => SetValue(TextEditWidthProperty, value);
    }

    /// <summary>
    /// 内部文本编辑框高度
    /// </summary>
    public static readonly DependencyProperty TextEditHeightProperty =
        DependencyProperty.Register("TextEditHeight", typeof(double),
            typeof(RemarkInputControl), new PropertyMetadata(0.0));

    /// <summary>
    /// 内部文本编辑框高度
    /// </summary>
    public double TextEditHeight
    {
        get => (double)GetValue(TextEditHeightProperty);
        set => SetValue(TextEditHeightProperty, value);
    }

    /// <summary>
    /// Registered on IsEditableProperty; it runs only when the value really changes, so the default
    /// true never reaches the editor through here.
    /// </summary>
    private static void IsEditableChangedCallback(DependencyObject dp, DependencyPropertyChangedEventArgs e)
    {
        var control = dp as RemarkInputControl;
        if (control == null)
            return;
        // The event fires before the editor's IsEditable is updated, so handlers still see the
        // editor's old state.
        control.IsEditableChanged?.Invoke(control, (bool)e.NewValue);
        control.TextEditor.IsEditable = (bool)e.NewValue;
    }

    /// <summary>
    /// 内容可编辑发生改变
    /// </summary>
    public event EventHandler<bool> IsEditableChanged;

    /// <summary>
    /// 正在显示批注内容
    /// </summary>
    public static readonly DependencyProperty IsDisplayingProperty =
        DependencyProperty.Register("IsDisplaying", typeof(bool),
            typeof(RemarkInputControl), new PropertyMetadata(false));

    /// <summary>
    /// 是否正在显示批注内容
    /// </summary>
    public bool IsDisplaying
    {
        get => (bool)GetValue(IsDisplayingProperty);
        set => SetValue(IsDisplayingProperty, value);
    }

    /// <summary>
    /// 批注文本
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(RemarkInputControl),
            new PropertyMetadata(string.Empty));

    /// <summary>
    /// The wrapper is private but TextProperty is public, so the value stays readable through the
    /// dependency property; only DocumentChanged writes it.
    /// </summary>
    private string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    public RemarkInputControl()
    {
        InitializeComponent();
        // A property-changed callback does not run for the default value, so the default true is
        // copied into the editor by hand.
        TextEditor.IsEditable = IsEditable;
        TextEditor.SetDefaultPasteType(PasteType.Canvas);
        TextEditor.CurrentFeature.Exclusive(Sytazo.Windows.TextEditorPlus.Features.HyperlinkReadOnlyFeature);
        // Subscribed once for the control's lifetime; each document change copies the whole editor
        // text into Text.
        TextEditor.DocumentChanged += DocumentChanged;
    }

    private void DocumentChanged(object sender, CharChangeRoutedEventArgs charChangeRoutedEventArgs)
    {
        Text = TextEditor.Text;
    }

    private void TextEditor_OnMouseDoubleClick(object sender, RoutedEventArgs e)
    {
        // While IsDisplaying is true, double-clicks on the editor do nothing, so displayed content
        // cannot be switched into editing from here.
        if (IsDisplaying)
            return;
        // Setting IsEditable first lets the callback make the editor editable before the caret is
        // moved.
        IsEditable = true;
        // ReSharper disable once PossibleNullReferenceException
        var mousePosition = ((MouseButtonEventArgs)e).MouseDevice.GetPosition((IInputElement)sender);
        TextEditor.SetCaretOffsetToPosition(mousePosition);
    }

    private void HintTextBlock_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        // Only a ClickCount of exactly 2 enables editing; a single click or a triple click
        // (ClickCount 3) is ignored, and IsDisplaying is not checked here.
        if (e.ClickCount != 2)
            return;
        IsEditable = true;
    }

    private void TextEditor_OnLostFocus(object sender, RoutedEventArgs e)
    {
        // Losing focus always ends editing, which through the callback also makes the editor
        // read-only and raises IsEditableChanged.
        IsEditable = false;
    }

    /// <summary>
    /// 设置文本框的 RichText
    /// </summary>
    /// <param name="saveInfo"></param>
    public void SetRichText(RichTextSaveInfo saveInfo)
    {
        TextEditor.SetRichText(saveInfo, true);
    }

    /// <summary>
    /// 设置文本框的 文本
    /// </summary>
    /// <param name="text"></param>
    public void SetText(string text)
    {
        TextEditor.Text = text;
    }

    /// <summary>
    /// 获取文本框的RichText序列化
    /// </summary>
    /// <returns></returns>
    public RichTextSaveInfo GetRichText()
    {
        return TextEditor.GetRichText();
    }

    /// <summary>
    /// 设置编辑器的 <see cref="IUndoRedoProvider"/> 从而可以使用撤销和重做功能
    /// </summary>
    /// <param name="undoRedoProvider"></param>
    /// <param name="slide"></param>
    /// <param name="element"></param>
    public void SetTextEditorUndoRedo(IUndoRedoProvider undoRedoProvider, Slide slide, Element element)
    {
        if (undoRedoProvider is null)
            throw new ArgumentNullException("备注输入框所依赖撤销重做为空");
        //这里需要用 RemarkElementEditorUndoRedoProvider 而不是 undoRedoProvider ,因为退出编辑的时候，会触发更改
        TextEditor.UndoRedo = new RemarkElementEditorUndoRedoProvider(undoRedoProvider, slide.Id, element);
    }
}

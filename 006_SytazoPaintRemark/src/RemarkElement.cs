/*
 * A note element with a title box and a content box, placed on a Slide of a Board, which raises
 * events for delete, reset, hide, show changes and moving away from its anchor. The IsShowed
 * property drives membership: its change callback adds the element to or removes it from Slide.
 * IsAttached is the other key flag: notes without it are hidden again when deselected or when the
 * board mode changes. A completed translate while IsDisplaying sets IsAttached, and it is also
 * restored from saved state. Loaded and Unloaded pair the board mode handler and pointer handler,
 * and GetSaveInfo and SetSaveInfo carry text and the two flags through RemarkSaveInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Sytazo.Documents;
using Sytazo.IO;
using Sytazo.Paint.Features.SelectionBoxs;
using Sytazo.Paint.Features.Transformation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Controls;
using Sytazo.Paint.Framework.Controls.Texts;
using Sytazo.Paint.Framework.SelectionBoxs;
using Sytazo.Windows.Controls;
using Sytazo.Windows.Input;
using Vector = System.Windows.Media.Matrix;

namespace Sytazo.Paint.Remark
{
    /// <summary>
    /// 随手记元素。
    /// </summary>
    public sealed partial class RemarkElement : Element,
        ISelectionSensitive, ITransformSensitive,
        ISelectionKeyboardSensitive,
        IPermittedTransform
    {
        #region 事件

        /// <summary>
        /// 随手记元素已被删除触发的事件。
        /// </summary>
        public event EventHandler RemarkElementDeleted;

        /// <summary>
        /// 随手记元素已被复位触发的事件。
        /// </summary>
        public event EventHandler RemarkElementReset;

        /// <summary>
        /// 随手记元素已被隐藏触发的事件。
        /// </summary>
        public event EventHandler RemarkElementHidden;

        /// <summary>
        /// 显示状态改变反馈触发的事件。
        /// </summary>
        public event EventHandler<bool> IsShowedChanged;

        /// <summary>
        /// 随手记元素已远离跟随点触发的事件。
        /// </summary>
        public event EventHandler RemarkElementAttached;

        #endregion

        #region 常量

        /// <summary>
        /// 随手记默认大小。
        /// </summary>
        private static readonly Size DEFAULT_SIZE = new Size(354, 180.67);

        /// <summary>
        /// 用于判断随手记是否已经远离时与元素位置阀值，可根据需求而变化。
        /// </summary>
        private const double FREE_THRESHOLD = 10.0;

        #endregion

        #region 私有字段

        /// <summary>
        /// 标示此随手记元素是否带笔迹。
        /// </summary>
        private bool _isAttached;

        #region 跟随相关

        /// <summary>
        /// 存储跟随点。
        /// </summary>
        private Point _followingPoint;

        #endregion

        /// <summary>
        /// 随手记元素所在的页面。
        /// </summary>
        private Slide _slide;

        /// <summary>
        /// 随手记元素所在的画板。
        /// </summary>
        private Board _board;

        /// <summary>
        /// 该随手记的初始化Transform。
        /// </summary>
        private Vector _originalTransform;

        /// <summary>
        /// Created once in the constructor and attached as ContextMenu on each right-button press;
        /// its hide, delete and reset events are forwarded as this element's events.
        /// </summary>
        private readonly RemarkContextMenu _contextMenu;

        #endregion

        #region 依赖属性

        /// <summary>
        /// Registered as an inheritable attached property, so a value set on an ancestor flows down
        /// to this element; its callback mirrors the value into both input controls.
        /// </summary>
        public static readonly DependencyProperty IsDisplayingProperty =
            DependencyProperty.RegisterAttached("IsDisplaying",
                typeof(bool),
                typeof(RemarkElement),
                new FrameworkPropertyMetadata(
                    false,
                    FrameworkPropertyMetadataOptions.Inherits,
                    IsDisplayingChangedCallback));

        /// <summary>
        /// 标示显示状态的依赖属性。
        /// </summary>
        public static readonly DependencyProperty IsShowedProperty =
            DependencyProperty.Register("IsShowed", typeof(bool), typeof(RemarkElement),
                new PropertyMetadata(default(bool), IsShowChangedCallback));

        #endregion

        #region 委托字段

        /// <summary>
        /// Kept so OnUnloaded can remove the exact delegate instance that OnLoaded added to the
        /// board's ModeChangedEvent.
        /// </summary>
        private Delegate _handler;
        /// <summary>
        /// Recreated on each load; OnUnloaded detaches PointerDown from the current instance.
        /// </summary>
        private PointerInput<FrameworkElement> _input;

        #endregion

        /// <summary>
        /// 构造函数。
        /// </summary>
        public RemarkElement()
        {
            // Must run first because the subscriptions below use the named input controls it
            // creates.
            InitializeComponent();
            TitleInputControl.IsEditableChanged += TitleInputControl_OnIsEditableChanged;
            ContentInputControl.IsEditableChanged += ContentInputControl_OnIsEditableChanged;
            BoundsChanged += OnBoundsChanged;
            _contextMenu = new RemarkContextMenu(this);
            // Captures the Transform present at construction time, before any user move.
            OriginalTransform = Transform;
            _contextMenu.ContextMenuHidden += (sender, args) => { RemarkElementHidden?.Invoke(this, EventArgs.Empty); };
            _contextMenu.ContextMenuDeleted += (sender, args) => { RemarkElementDeleted?.Invoke(this, EventArgs.Empty); };
            _contextMenu.ContextMenuReset += (sender, args) => { RemarkElementReset?.Invoke(sender, args); };
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// 标示此随手记元素是否带笔迹。
        /// </summary>
        public bool IsAttached
        {
            get => _isAttached;
            set => _isAttached = value;
        }

        /// <summary>
        /// 存储跟随点。
        /// </summary>
        public Point FollowingPoint
        {
            get => _followingPoint;
            set => _followingPoint = value;
        }

        /// <summary>
        /// 页面。
        /// </summary>
        public Slide Slide
        {
            get => _slide;
            set => _slide = value;
        }

        /// <summary>
        /// 画板。
        /// </summary>
        public Board Board
        {
            get => _board;
            set => _board = value;
        }

        /// <summary>
        /// 该随手记的初始化Transform。
        /// </summary>
        public Vector OriginalTransform
        {
            get => _originalTransform;
            set => _originalTransform = value;
        }

        /// <summary>
        /// 布局发生改变回调。
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="e"></param>
        private static void IsDisplayingChangedCallback(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            if (!(dp is RemarkElement element))
            {
                return;
            }

            // Reads the property back from the element rather than from e.NewValue; both title and
            // content controls receive the same value.
            element.ContentInputControl.IsDisplaying = element.IsDisplaying;
            element.TitleInputControl.IsDisplaying = element.IsDisplaying;
        }

        /// <summary>
        /// 获取或设置一个值，表示控件是否处于展示状态。
        /// </summary>
        public bool IsDisplaying
        {
            get => (bool)GetValue(IsDisplayingProperty);
            set => SetValue(IsDisplayingProperty, value);
        }

        /// <summary>
        /// 显示状态变化回调。
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="e"></param>
        private static void IsShowChangedCallback(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            if (!(dp is RemarkElement element))
            {
                return;
            }

            // Raised before the Slide check, so listeners hear of the change even when no Slide is
            // set and nothing is added or removed.
            element.IsShowedChanged?.Invoke(element, (bool)e.NewValue);

            if (element.Slide == null)
            {
                return;
            }

            // The Contains checks keep the add and remove idempotent, so setting the same state
            // twice never adds the element twice.
            if ((bool)e.NewValue)
            {
                if (!element.Slide.Contains(element))
                {
                    element.Slide.Add(element);
                }
            }
            else if (element.Slide.Contains(element))
            {
                element.Slide.Remove(element);
            }
        }

        /// <summary>
        /// 获取或设置一个值，表示控件是否显示。
        /// </summary>
        public bool IsShowed
        {
            get => (bool)GetValue(IsShowedProperty);
            set => SetValue(IsShowedProperty, value);
        }

        private bool _findView = true;

        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Added on every Loaded and removed on every Unloaded, so repeated load and unload
            // cycles stay balanced.
            _handler = new RoutedPropertyChangedEventHandler<Mode>(Board_OnModeChanged);
            Board.AddHandler(Board.ModeChangedEvent, _handler);
            _input = new PointerInput<FrameworkElement>(this);
            _input.AddPointerDownHandler(PointerDown);

            // Runs only on the first load; later loads skip the extra arrange pass.
            if (_findView)
            {
                Scaler.InvalidateArrange();
                _findView = false;
            }
        }

        private void OnUnloaded(object o, RoutedEventArgs routedEventArgs)
        {
            if (_handler != null)
            {
                Board.RemoveHandler(Board.ModeChangedEvent, _handler);
            }

            _input?.RemovePointerDownHandler(PointerDown);
        }

        /// <summary>
        /// 还原。
        /// </summary>
        public void ReStore()
        {
            // Clears both texts, drops the attached flag and returns to DEFAULT_SIZE (354 by
            // 180.67); the transform is left unchanged.
            SetTitleText(string.Empty);
            SetContentText(string.Empty);
            IsAttached = false;
            Size = DEFAULT_SIZE;
            Scaler.ReevaluateSize();
        }

        /// <summary>
        /// 选择元素的回调。
        /// </summary>
        private void Select()
        {
            // Queued on the slide's dispatcher. Setting IsShowed first lets its callback put the
            // element on Slide before it is selected.
            Slide.Dispatcher.InvokeAsync(() =>
            {
                IsShowed = true;
                Slide.Select(new[] { this });
                CommandManager.InvalidateRequerySuggested();

                //显示工具栏时显示出控件的操作区域
                if (IsDisplaying)
                {
                    // While displaying, the selection box is cut down to translation only, with no
                    // frame line.
                    HideSelectionBox();
                }
            });
        }

        /// <summary>
        /// 从随手记列表中展示并选择
        /// </summary>
        public void ShowAndSelect()
        {
            //如果在随手记绑定的页面，直接Select，否则将根据页面变动的情况选择元素
            if (Board.CurrentSlide.Equals(Slide))
            {
                // Uses Equals on the current slide; when it differs, selection waits for the next
                // slide change.
                Select();
            }
            else
            {
                // Subscribes for a single slide change; the handler does not compare the new
                // current slide with Slide.
                Board.CurrentSlideChanged += BoardOnCurrentSlideChanged;
            }
        }

        /// <summary>
        /// 随手记所绑定的页面改变的回调
        /// </summary>
        private void BoardOnCurrentSlideChanged(object sender, RoutedPropertyChangedEventArgs<Slide> e)
        {
            // Unsubscribes at once so only one change is handled, then defers selection until the
            // new current slide has loaded.
            Board.CurrentSlideChanged -= BoardOnCurrentSlideChanged;
            Board.CurrentSlide.Loaded += CurrentSlideOnLoaded;
        }

        /// <summary>
        /// 随手记所在的对话框加载完成后回调
        /// </summary>
        private void CurrentSlideOnLoaded(object sender, RoutedEventArgs e)
        {
            // Also unsubscribes before selecting, so each ShowAndSelect leads to at most one
            // Select.
            Board.CurrentSlide.Loaded -= CurrentSlideOnLoaded;
            Select();
        }

        private void PointerDown(object o, DeviceEventArgs deviceEventArgs)
        {
            // Any pointer press restores the full selection box through the default Update.
            ShowSelectionBox();
        }

        private void Board_OnModeChanged(object o, RoutedPropertyChangedEventArgs<Mode> e)
        {
            // Only shown notes that are not attached react: they are selected and then unselected.
            if (IsShowed && !IsAttached)
            {
                Slide.Select(new[] { this });
                Slide.Unselect();
            }
        }

        /// <summary>
        /// 随手记位置发生改变后，判断是否已从原处远离。
        /// </summary>
        private void OnBoundsChanged(object o, ValueChangedRoutedEventArgs<Rect> valueChangedRoutedEventArgs)
        {
            //pc端在transform完成后触发，目标为被移除状态时包含判断
            if (Slide != null && Slide.Contains(this) && !IsAttached)
            {
                // Uses the larger of the horizontal and vertical offsets of the new top-left
                // corner from FollowingPoint. Example: FollowingPoint (100,100) and new top-left
                // (105,112) give max(5,12) = 12, which exceeds FREE_THRESHOLD 10, so the event
                // fires; (104,108) gives 8 and does not.
                var horizontalDistance = Math.Abs(valueChangedRoutedEventArgs.NewValue.Left - FollowingPoint.X);
                var verticalDistance = Math.Abs(valueChangedRoutedEventArgs.NewValue.Top - FollowingPoint.Y);
                var furthestDistance = Math.Max(horizontalDistance, verticalDistance);
                if (furthestDistance > FREE_THRESHOLD)
                {
                    RemarkElementAttached?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// 获取存储信息。
        /// </summary>
        public RemarkSaveInfo GetSaveInfo()
        {
            // Text is taken as rich text from both controls, alongside the two flags.
            RemarkSaveInfo result = new RemarkSaveInfo
            {
                Title = TitleInputControl.GetRichText(),
                Content = ContentInputControl.GetRichText(),
                IsAttached = IsAttached,
                IsShowed = IsShowed
            };
            // Shared element fields are filled into the same object after the note-specific ones.
            CommonElementSaveInfoProvider.GetCommonElementSaveInfo(result, this);

            return result;
        }

        /// <summary>
        /// 设置存储信息。
        /// </summary>
        /// <param name="saveInfo">存储信息。</param>
        public void SetSaveInfo(ElementSaveInfo saveInfo)
        {
            // Any other save info type is ignored without error.
            if (!(saveInfo is RemarkSaveInfo remarkSaveInfo))
            {
                return;
            }

            CommonElementSaveInfoProvider.SetCommonElementSaveInfo(remarkSaveInfo, this);
            // The title's text is converted to normal text in place, which changes the passed save
            // info object, before it is applied.
            remarkSaveInfo.Title.Text = Sytazo.Windows.TextEditorPlus.Utils.TextContext.ConvertToNormalText(remarkSaveInfo.Title.Text);
            TitleInputControl.SetRichText(remarkSaveInfo.Title);
            // The title receives both the rich text and the plain text, while content receives
            // only rich text.
            TitleInputControl.SetText(remarkSaveInfo.Title.Text);
            ContentInputControl.SetRichText(remarkSaveInfo.Content);
            IsAttached = remarkSaveInfo.IsAttached;
            // Set last; its callback adds the element to Slide or removes it from Slide to match
            // the saved state.
            IsShowed = remarkSaveInfo.IsShowed;
        }

        /// <summary>
        /// 设置标题触摸文本框的内容。
        /// </summary>
        /// <param name="text"></param>
        public void SetTitleText(string text)
        {
            TitleInputControl.SetText(text);
        }

        /// <summary>
        /// 设置内容文本框的内容。
        /// </summary>
        /// <param name="text"></param>
        public void SetContentText(string text)
        {
            ContentInputControl.SetText(text);
        }

        /// <summary>
        /// 获取整体操作圈。
        /// </summary>
        /// <returns></returns>
        private ICombinedSelectionBox GetCombinedSelectionBox()
        {
            // Only the first selection operator is checked; when it is not a combined selection
            // box an error is logged and null is returned, which callers absorb with ?.
            var operators = Slide.GetSelectionOperators();
            if (!(operators.FirstOrDefault() is ICombinedSelectionBox combinedSelectionBox))
            {
                Log.Error("RemarkElement 获取CombinedSelectionBox 为空");
                return null;
            }

            return combinedSelectionBox;
        }

        /// <summary>
        /// 隐藏操作框。
        /// </summary>
        private void HideSelectionBox()
        {
            // Deferred on the dispatcher so it runs after the pending selection has created the
            // selection box.
            Dispatcher.InvokeAsync(() =>
            {
                GetCombinedSelectionBox()?.Update(new TransformParams
                {
                    CanTranslate = true,
                    CanScale = false,
                    CanDisplayFrameLine = false,
                    CanManupulation = false,
                    CanRotate = false,
                    IsFrameLineDotted = false
                });
            });
        }

        /// <summary>
        /// 显示操作框。
        /// </summary>
        private void ShowSelectionBox()
        {
            // Update with no parameters is used here to restore the box that HideSelectionBox
            // reduced.
            GetCombinedSelectionBox()?.Update();
        }

        private async void HideButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Raises the hidden event on the slide's dispatcher and awaits it, the same event the
            // context menu's hide forwards.
            await Slide.Dispatcher.InvokeAsync(() =>
            {
                RemarkElementHidden?.Invoke(this, EventArgs.Empty);
            });
        }

        #region 选择

        /// <summary>
        /// 选择元素的回调。
        /// </summary>
        public void Selected()
        {
        }

        /// <summary>
        /// 取消选择元素的回调。
        /// </summary>
        public void Unselected()
        {
            // Attached notes stay visible when deselected; others are hidden, which also removes
            // them from Slide through the IsShowed callback.
            if (!IsAttached)
            {
                IsShowed = false;
            }
        }

        #endregion

        #region 右键菜单

        private void RemarkElement_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Items are refreshed before the menu is assigned, so they reflect the note's state at
            // this press.
            _contextMenu.RefreshMenuItem();
            ContextMenu = _contextMenu;
        }

        #endregion

        /// <summary>
        /// 移除出当前页面。
        /// </summary>
        public void Remove()
        {
            // Attached notes leave Slide but keep IsShowed true, so Add can put them back;
            // unattached notes are hidden instead.
            if (IsShowed && IsAttached && Slide != null && Slide.Contains(this))
            {
                Slide.Remove(this);
            }

            if (IsShowed && !IsAttached)
            {
                IsShowed = false;
            }
        }

        /// <summary>
        /// 加入到当前页面。
        /// </summary>
        public void Add()
        {
            // Only notes that are shown and attached are re-added; hidden or unattached notes stay
            // off the slide.
            if (IsShowed && IsAttached && Slide != null && !Slide.Contains(this))
            {
                Slide.Add(this);
            }
        }

        #region 输入框
        private void ContentInputControl_OnIsEditableChanged(object sender, bool isEditable)
        {
            // Switching a box between editing and display can change the needed area, so the size
            // is re-measured.
            Scaler.ReevaluateSize();
        }

        private void TitleInputControl_OnIsEditableChanged(object sender, bool isEditable)
        {
            Scaler.ReevaluateSize();
        }
        #endregion

        /// <summary>
        /// 重新计算内容区域大小
        /// </summary>
        public void ReevaluateSize()
        {
            Scaler.ReevaluateSize();
        }

        /// <summary>
        /// 设置输入框添加撤销
        /// </summary>
        /// <param name="undoRedoProvider"></param>
        /// <param name="slide"></param>
        public void SetTextEditorUndoRedo(IUndoRedoProvider undoRedoProvider, Slide slide)
        {
            // Both boxes share the same provider and slide and get this element as owner.
            TitleInputControl.SetTextEditorUndoRedo(undoRedoProvider, slide, this);
            ContentInputControl.SetTextEditorUndoRedo(undoRedoProvider, slide, this);
        }

        #region 变换

        /// <summary>
        /// 允许进行的变换。
        /// </summary>
        PermittedTransforms IPermittedTransform.PermittedTransform => PermittedTransforms.TranslateOnly;


        /// <summary>
        /// 进行变换开始前的回调。
        /// </summary>
        /// <param name="args">参数。</param>
        public void TransformStarted(TransformRoutedEventArgs args)
        {
            // A transform of other elements clears the slide's selection when this note is
            // unattached, shown and not among the primary elements.
            if (IsAttached || !IsShowed || args.PrimaryElements.Contains(this)) return;
            Slide.Unselect();
        }

        /// <summary>
        /// 进行变换完成时的回调。
        /// </summary>
        /// <param name="args">参数。</param>
        public void TransformCompleted(TransformRoutedEventArgs args)
        {
            // Only a translation finished while IsDisplaying marks the note attached; IsAttached
            // is not cleared here.
            if (!IsDisplaying || args.PrimaryBehavior != TransformBehavior.Translate || IsAttached)
            {
                return;
            }

            IsAttached = true;
        }

        #endregion

        #region 键盘

        public void OnKeyPress(KeyEventArgs e)
        {
        }

        public void OnPreviewKeyPress(KeyEventArgs e)
        {
            // Only Delete and Backspace are handled.
            if (e.Key != Key.Delete && e.Key != Key.Back) return;
            // While either box is editing, the key goes to the text rather than deleting the note.
            if (TitleInputControl.IsEditable || ContentInputControl.IsEditable) return;
            RemarkElementDeleted?.Invoke(this, EventArgs.Empty);
            // Marked handled so the key does not reach other handlers after the delete event.
            e.Handled = true;
        }

        public void OnKeyRelease(KeyEventArgs e)
        {
        }

        public void OnPreviewKeyRelease(KeyEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// 添加选中操作输入框
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<PaintTextEditor> GetContainsTextEditors()
        {
            // Always returns both editors, whether or not they are editing.
            return new List<PaintTextEditor>
            {
                TitleInputControl.TextEditor,
                ContentInputControl.TextEditor
            };
        }

        /// <summary>
        /// 添加选中操作输入框
        /// </summary>
        /// <returns></returns>
        public IReadOnlyList<PaintTextEditor> GetSelectedTextEditors()
        {
            // Lists only editors currently editing, so the result may be empty; the title comes
            // before the content.
            var textEditors = new List<PaintTextEditor>();
            if (TitleInputControl.TextEditor.IsEditable)
            {
                textEditors.Add(TitleInputControl.TextEditor);
            }

            if (ContentInputControl.TextEditor.IsEditable)
            {
                textEditors.Add(ContentInputControl.TextEditor);
            }

            return textEditors;
        }
    }
}

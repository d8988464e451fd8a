/*
 * Drives a toggle button that owns at most one RemarkElement, a floating or attached note on a
 * Slide, and records each change to it on an undo/redo provider. CreateRemarkElement must run
 * first, because it builds the element and routes the element's reset, delete, attach and hide
 * events back into this control. SetSlideAndUndoRedoProvider must run second, because it supplies
 * the Slide, Board and provider that the throwing private properties guard. Each user action then
 * goes through a *WithIOperation method that changes the element and returns an operation (or
 * null), which the public wrapper inserts into the provider. The extension methods act only while
 * HasRemark is true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Sytazo.Documents;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Threading;

namespace Sytazo.Paint.Remark
{
    /// <summary>
    ///     备注按钮UI
    /// </summary>
    public partial class RemarkControl
    {
        #region Constructors

        /// <summary>
        ///     构造一个备注按钮UI
        /// </summary>
        public RemarkControl()
        {
            InitializeComponent();
            // IsRemarkButton is registered with FrameworkPropertyMetadataOptions.Inherits, so
            // setting it on RemarkButton also makes it read true on every element beneath the
            // button.
            SetIsRemarkButton(RemarkButton, true);
        }

        #endregion

        #region Constants

        /// <summary>
        ///     Remark备注的样式
        /// </summary>
        public static readonly DependencyProperty RemarkButtonStyleProperty =
            DependencyProperty.Register("RemarkButtonStyle", typeof(Style), typeof(RemarkControl), new PropertyMetadata(null));

        /// <summary>
        ///     元素中子元素有父元素是否为备注元素的依赖属性
        /// </summary>
        public static readonly DependencyProperty IsRemarkButtonProperty =
            DependencyProperty.RegisterAttached("IsRemarkButton", typeof(bool), typeof(RemarkControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        #region Members

        /// <summary>
        /// Stays null until CreateRemarkElement runs, so the Remark getter throws before then.
        /// </summary>
        private RemarkElement? _remark;

        private bool _hasRemark;

        /// <summary>
        /// Set in CreateRemarkElement; HasRemark, ShowWithIOperation and ResetWithIOperation read
        /// it, the last two for the point where a floating note is shown.
        /// </summary>
        private IRemarkParentControl? _remarkParentControl;

        /// <summary>
        /// This field, _slide and _board are filled only by SetSlideAndUndoRedoProvider, and the
        /// matching private properties throw while they are null.
        /// </summary>
        private IUndoRedoProvider? _undoRedoProvider;

        private Framework.Slide? _slide;

        private Board? _board;

        /// <summary>
        /// Set only at the end of SetSlideAndUndoRedoProvider; HasRemark uses it to skip the parent
        /// refresh during earlier setup, such as SetElementSaveInfo.
        /// </summary>
        private bool _setSlideAndUndoRedoProvider;

        /// <summary>
        /// Snapshot taken by DeleteWithIOperation and handed to every later AddRemarkOperation; it
        /// stays null until the first delete.
        /// </summary>
        private ElementSaveInfo? _saveInfo;

        #endregion

        #region Events

        /// <summary>
        ///     重置备注时的事件参数
        /// </summary>
        public event EventHandler? RemarkReset;

        /// <summary>
        ///     备注按钮点击时的事件参数
        /// </summary>
        public event EventHandler? RemarkButtonClicked;

        #endregion

        #region Properties And Indexes

        /// <summary>
        ///     获取或设置备注的样式
        /// </summary>
        public Style RemarkButtonStyle
        {
            get => (Style)GetValue(RemarkButtonStyleProperty);
            set => SetValue(RemarkButtonStyleProperty, value);
        }

        /// <summary>
        ///     备注按钮对象
        /// </summary>
        public RemarkElement Remark
        {
            // Throws until CreateRemarkElement has run, so any caller that may run earlier should
            // check HasRemark first.
            get => _remark ?? throw new InvalidOperationException("Remark备注元素还未被正确创建");
            private set => _remark = value;
        }

        /// <summary>
        ///     获取或设置是否有备注元素
        /// </summary>
        public bool HasRemark
        {
            get => _hasRemark;
            set
            {
                _hasRemark = value;
                // Collapsing the button itself means a control with no remark takes no layout
                // space.
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;

                // The parent is told to refresh only after setup is done, so setting HasRemark
                // during early restore does not reach OnRefresh.
                if (_setSlideAndUndoRedoProvider)
                {
                    _remarkParentControl.OnRefresh();
                }
            }
        }

        private IUndoRedoProvider UndoRedoProvider => _undoRedoProvider ?? throw new InvalidOperationException("撤销重做栈为空");

        private Framework.Slide Slide => _slide ?? throw new InvalidOperationException("Slide为空");

        private Board Board => _board ?? throw new InvalidOperationException("Board为空");

        #endregion

        #region Methods

        public static void SetIsRemarkButton(DependencyObject element, bool value)
        {
            element.SetValue(IsRemarkButtonProperty, value);
        }

        public static bool GetIsRemarkButton(DependencyObject element)
        {
            return (bool)element.GetValue(IsRemarkButtonProperty);
        }

        /// <summary>
        ///     绑定一个备注按钮控件的功能，在创建备注设置workSpace作为备注的PrentControl
        /// </summary>
        /// <returns></returns>
        public void CreateRemarkElement(IRemarkParentControl remarkParentControl)
        {
            // The parent is stored before the duplicate check, so a second call that throws has
            // still replaced it.
            _remarkParentControl = remarkParentControl ?? throw new NullReferenceException("remarkParentControl不能为空");
            if (_remark != null)
            {
                throw new InvalidOperationException("不允许多次创建备注元素");
            }

            Remark = new RemarkElement();
            // Delete, attach and hide requests raised by the element go through the same methods
            // as the button, so they are recorded for undo in the same way.
            Remark.RemarkElementReset += delegate { ResetRemarkElement(); };
            Remark.RemarkElementDeleted += delegate { DeleteRemarkElement(); };
            Remark.RemarkElementAttached += delegate { AttachRemarkElement(); };
            Remark.RemarkElementHidden += delegate { HideRemarkElement(); };
            // Keeps the toggle's checked state matched to the element's visibility, whatever
            // caused the change.
            Remark.IsShowedChanged += (_, isShowed) => { RemarkButton.IsChecked = isShowed; };
        }

        /// <summary>
        ///     设置slaid和撤销重做
        /// </summary>
        /// <param name="slide"></param>
        /// <param name="undoRedoProvider"></param>
        /// <param name="board"></param>
        public void SetSlideAndUndoRedoProvider(Framework.Slide slide, IUndoRedoProvider undoRedoProvider, Board? board = null)
        {
            _undoRedoProvider = undoRedoProvider ?? throw new NullReferenceException("撤销重做栈不能为空");
            _slide = slide ?? throw new NullReferenceException("slide不能为空");
            // Uses the Slide's parent when it is a Board; the board argument is used only when the
            // parent is null.
            _board = (Board)Slide.Parent;
            if (_board == null)
            {
                _board = board ?? throw new InvalidOperationException("Slide所依赖的Board为空");
            }

            Remark.SetTextEditorUndoRedo(UndoRedoProvider, Slide);
            // 先取消事件，以防重复订阅
            UndoRedoProvider.UndoExecuting -= OnRedoRedoExecuting;
            UndoRedoProvider.RedoExecuting -= OnRedoRedoExecuting;
            // 订阅事件
            UndoRedoProvider.UndoExecuting += OnRedoRedoExecuting;
            UndoRedoProvider.RedoExecuting += OnRedoRedoExecuting;

            Remark.Slide = Slide;
            Remark.Board = Board;
            _setSlideAndUndoRedoProvider = true;
        }

        /// <summary>
        ///     有历史备注元素时恢复，无历史备注元素时创建备注元素
        /// </summary>
        /// <param name="remarkParentControl"></param>
        /// <param name="slide"></param>
        /// <param name="undoRedoProvider"></param>
        private void CreateOrRestoreRemarkElement(IRemarkParentControl remarkParentControl, Framework.Slide slide, IUndoRedoProvider undoRedoProvider)
        {
            // On first creation no board is passed, so the Slide's parent must already be a Board;
            // on a later call the slide and provider arguments are ignored and the existing ones
            // stay in use.
            if (_remark == null)
            {
                CreateRemarkElement(remarkParentControl);
                SetSlideAndUndoRedoProvider(slide, undoRedoProvider);
            }
            else
            {
                _remark.ReStore();
            }
        }

        /// <summary>
        ///     撤销重做时的响应方案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRedoRedoExecuting(object? sender, OperationEventArgs e)
        {
            // Reacts only to editor operations on this control's own element; when undo or redo
            // touches a note that is floating and hidden, it is shown again so the change is
            // visible.
            if (e.Operation is RemarkElementEditorOperation operation && operation.Element.Equals(Remark))
            {
                Remark.ReevaluateSize();
                if (!Remark.IsAttached && !Remark.IsShowed)
                {
                    Remark.ShowAndSelect();
                }
            }
        }

        /// <summary>
        ///     备注按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemarkButton_OnClick(object sender, RoutedEventArgs e)
        {
            RemarkButtonClicked?.Invoke(this, EventArgs.Empty);
            // InvokeAsync queues the unselect to run after the current click handler, instead of
            // running it in the middle of it.
            Slide.Dispatcher.InvokeAsync(() => { Slide.Unselect(); });
            if (Remark.IsShowed)
            {
                HideRemarkElement();
            }
            else
            {
                ShowRemarkElement();
            }
        }

        #region IUndoRedoOperate

        /// <summary>
        ///     插入备注到指定的点
        /// </summary>
        /// <param name="remarkParentControl"></param>
        /// <param name="point"></param>
        /// <param name="slide"></param>
        /// <param name="undoRedoProvider"></param>
        public void InsertRemarkElement(IRemarkParentControl remarkParentControl, Point point, Framework.Slide slide, IUndoRedoProvider undoRedoProvider)
        {
            // InsertWithIOperation runs first because, on first creation, it is what sets the
            // provider used on the next line.
            var operation = InsertWithIOperation(remarkParentControl, point, slide, undoRedoProvider);
            UndoRedoProvider.Insert(operation);
        }

        /// <summary>
        ///     删除备注
        /// </summary>
        public void DeleteRemarkElement()
        {
            var operation = DeleteWithIOperation();
            UndoRedoProvider.Insert(operation);
        }

        /// <summary>
        ///     显示备注元素
        /// </summary>
        public void ShowRemarkElement()
        {
            // Showing a floating note returns null, so only showing an attached note becomes an
            // undo step.
            var operation = ShowWithIOperation();
            if (operation != null)
                UndoRedoProvider.Insert(operation);
        }

        /// <summary>
        ///     隐藏备注元素
        /// </summary>
        public void HideRemarkElement()
        {
            var operation = HideWithIOperation();
            if (operation != null)
            {
                UndoRedoProvider.Insert(operation);
            }
        }

        /// <summary>
        ///     粘附备注元素
        /// </summary>
        public void AttachRemarkElement()
        {
            var operation = AttachWithIOperation();
            UndoRedoProvider.Insert(operation);
        }

        /// <summary>
        ///     重置备注元素
        /// </summary>
        public void ResetRemarkElement()
        {
            // Subscribers are told before the location and transform change.
            RemarkReset?.Invoke(this, EventArgs.Empty);
            var operation = ResetWithIOperation();
            UndoRedoProvider.Insert(operation);
        }

        /// <summary>
        ///     显示是粘附的和显示的备注
        /// </summary>
        public void ShowIsAttachedAndIsShowed()
        {
            // A note stays on the slide only when it is both showed and attached, and it is added
            // only if absent; for example, a showed but floating note is hidden here.
            if (Remark.IsShowed && Remark.IsAttached)
            {
                if (!Slide.Contains(Remark))
                {
                    Slide.Add(Remark);
                }
            }
            else
            {
                Remark.IsShowed = false;
            }
        }

        #endregion

        #region SaveInfo

        /// <summary>
        ///     设置备注元素的保存状态
        /// </summary>
        /// <param name="remarkSaveInfo"></param>
        public void SetElementSaveInfo(IRemarkParentControl remarkParentControl, RemarkSaveInfo remarkSaveInfo)
        {
            if (remarkParentControl == null)
            {
                throw new ArgumentNullException(nameof(remarkParentControl));
            }

            if (remarkSaveInfo == null)
            {
                throw new ArgumentNullException(nameof(remarkSaveInfo));
            }

            // This throws if an element already exists, so restoring a save works only on a fresh
            // control.
            CreateRemarkElement(remarkParentControl);
            HasRemark = true;
            SetElementSaveInfo((ElementSaveInfo)remarkSaveInfo);
        }

        /// <summary>
        ///     设置备注元素的保存状态
        /// </summary>
        /// <param name="saveInfo"></param>
        public void SetElementSaveInfo(ElementSaveInfo saveInfo)
        {
            Remark.SetSaveInfo(saveInfo);
        }

        /// <summary>
        ///     获取备注元素的保存状态
        /// </summary>
        /// <returns></returns>
        public ElementSaveInfo GetElementSaveInfo()
        {
            return Remark.GetSaveInfo();
        }

        #endregion

        #region RemarkAttach
        /// <summary>
        /// 由拖动展板唤出备注时调用
        /// </summary>
        /// <param name="args"></param>
        public void TransformStarted(TransformRoutedEventArgs args)
        {
            // Forwards the drag only when a remark exists, so the throwing Remark getter is not
            // reached.
            if (HasRemark)
            {
                Remark.TransformStarted(args);
            }
        }


        #endregion

        #region RemarkUndoRedo

        #region Remark

        // 在Slide网格中隐藏备注全部内容
        public void Remove()
        {
            // Guarded by HasRemark because a control without a remark may never have created its
            // element.
            if (HasRemark)
            {
                Remark.Remove();
            }
        }

        // 在Slide网格中展示备注全部内容
        public void Add()
        {
            if (HasRemark)
            {
                Remark.Add();
            }
        }

        #region UndoRedo

        #region UndoRedoProFile

        /// <summary>
        /// Appends an AddRemarkOperation to the caller's list, which is changed in place, then
        /// inserts the whole list in one transaction so that one undo reverts all of it; the saved
        /// info passed is the last delete snapshot, or null.
        /// </summary>
        public void InsertAttachedOperationOnAddRemark(List<Documents.IOperation> operations)
        {
            using (var transaction = UndoRedoProvider.BeginTransaction())
            {
                var addRemarkOperation = new AddRemarkOperation(this, _saveInfo, Slide);
                operations.Add(addRemarkOperation);
                foreach (var operation in operations)
                {
                    transaction.Insert(operation);
                }

                transaction.Commit();
            }
        }

        #endregion

        #region IUnddRedoOperate

        /// <summary>
        ///     创建或恢复备注，并放置到指定的点
        /// </summary>
        /// <param name="remarkParentControl"></param>
        /// <param name="point"></param>
        /// <param name="slide"></param>
        /// <param name="undoRedoProvider"></param>
        public void CreateOrRestoreRemarkElement(IRemarkParentControl remarkParentControl, Point point, Framework.Slide slide, IUndoRedoProvider undoRedoProvider)
        {
            // Does the same placement as InsertWithIOperation but records no undo operation.
            CreateOrRestoreRemarkElement(remarkParentControl, slide, undoRedoProvider);
            Remark.Location = point;
            Remark.FollowingPoint = Remark.Bounds.Location;
            HasRemark = true;
        }

        public IOperation InsertWithIOperation(IRemarkParentControl remarkParentControl, Point point, Framework.Slide slide, IUndoRedoProvider undoRedoProvider)
        {
            //创建备注元素（如果未初始化则创建，初始化则恢复
            CreateOrRestoreRemarkElement(remarkParentControl, slide, undoRedoProvider);
            //设置坐标
            Remark.Location = point;
            // FollowingPoint is read from Bounds after Location is set, so it reflects the new
            // position.
            Remark.FollowingPoint = Remark.Bounds.Location;
            HasRemark = true;
            return new AddRemarkOperation(this, _saveInfo, Slide);
        }

        /// <summary>
        ///     获取删除备注的Operation对象
        /// </summary>
        public IOperation DeleteWithIOperation()
        {
            // The operation is built before hiding, while the element is still in its shown state;
            // the save info is captured last so a later add can restore it.
            var operate = new DeleteRemarkOperation(this, Slide);
            Remark.IsShowed = false;
            HasRemark = false;
            _saveInfo = Remark.GetSaveInfo();
            return operate;
        }

        /// <summary>
        ///     获取显示备注的Operation对象
        /// </summary>
        public IOperation? ShowWithIOperation()
        {
            // A floating note is first moved to the parent's show point and gets no operation; an
            // attached note keeps its place and returns a ShowRemarkOperation.
            IOperation? operation = null;
            //如果没粘附上则要设置展示时的位置
            if (!Remark.IsAttached)
            {
                //处于隐藏状态而且 还未粘附 则在Src网络里设置展示时的位置
                Remark.Location = _remarkParentControl.GetShowPoint();
                Remark.FollowingPoint = Remark.Location;
            }
            else
            {
                operation = new ShowRemarkOperation(this, Slide);
            }

            Remark.ShowAndSelect();
            return operation;
        }

        /// <summary>
        ///     获取隐藏备注的Operation对象
        /// </summary>
        public IOperation? HideWithIOperation()
        {
            // The note is hidden in both cases, but only an attached note returns an operation for
            // undo.
            Remark.IsShowed = false;
            if (Remark.IsAttached)
            {
                return new HideRemarkOperation(this, Slide);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        ///     获取粘附备注的Operation对象
        /// </summary>
        public IOperation AttachWithIOperation()
        {
            // Attaching is always recorded, with no check on whether the note was already
            // attached.
            Remark.IsAttached = true;
            return new AttachRemarkOperation(this, Slide);
        }

        /// <summary>
        ///     获取备注重置的Operation对象
        /// </summary>
        public IOperation ResetWithIOperation()
        {
            // The operation keeps both the old and new location and transform, so it has the
            // values it needs to undo or redo the reset.
            var prevInfo = new RemarkRemarkResetInfo
            {
                Point = Remark.Location, Transform = Remark.Transform
            };
            // A reset moves the note to the parent's show point, restores OriginalTransform,
            // detaches it and shows it selected.
            Remark.Location = _remarkParentControl.GetShowPoint();
            Remark.Transform = Remark.OriginalTransform;
            Remark.FollowingPoint = Remark.Location;
            var newInfo = new RemarkRemarkResetInfo
            {
                Point = Remark.Location, Transform = Remark.Transform
            };
            Remark.IsAttached = false;
            Remark.ShowAndSelect();
            return new ResetRemarkOperation(this, prevInfo, newInfo, Slide);
        }

        #endregion

        #endregion

        #endregion

        #endregion

        #endregion
    }

    /// <summary>
    /// RemarkControl的扩展方法类
    /// </summary>
    public static class RemarkControlExtension
    {
        /// <summary>
        ///     备注按钮编辑状态延迟时间
        /// </summary>
        private const int EditableDelayTime = 10;

        /// <summary>
        /// 设置内容Input控件为可编辑状态
        /// </summary>
        /// <param name="remarkControl"></param>
        public static void SetContentIsEditable(this RemarkControl remarkControl)
        {
            // The edit switch is queued through DispatcherTask.Run after EditableDelayTime instead
            // of being set at once, and only when a remark exists.
            if (remarkControl.HasRemark)
            {
                DispatcherTask.Run(EditableDelayTime, () => { remarkControl.Remark.ContentInputControl.IsEditable = true; }, true);
            }
        }

        /// <summary>
        /// 设置备注标题文本
        /// </summary>
        /// <param name="remarkControl"></param>
        /// <param name="text"></param>
        public static void SetTitleText(this RemarkControl remarkControl, string text)
        {
            // Does nothing without a remark, since the Remark getter could otherwise throw.
            if (remarkControl.HasRemark)
            {
                remarkControl.Remark.SetTitleText(text);
            }
        }
    }
}

/*
 * A mind-map node control that shows editable text inside a shape and lays out its media items in
 * an arc around itself. It also moves itself by animating a rotation around an origin point. The
 * control is its own data context, so XAML bindings read Fill and Stroke and refresh on
 * PropertyChanged. SetCenterPositionWithAnimation stores a start vector and origin in _rotateInfo,
 * then animates Rotation. Each Rotation change rotates that vector and sets CenterPosition, which
 * rewrites Margin. Opening a media item and clicking the children flag raise bubbling routed
 * events for containers to handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;

namespace Sytazo.Mindly
{
    /// <summary>
    /// MindlyNode.xaml 的交互逻辑
    /// </summary>
    public partial class MindlyNode : UserControl, IMindlyNode, INotifyPropertyChanged
    {

        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        public MindlyNode(string id = "")
        {
            InitializeComponent();
            // Binding to itself lets the XAML bind straight to Fill, Stroke and the other
            // properties declared below.
            this.DataContext = this;
            // This is only a starting value taken from Width, Height and Margin at construction;
            // it is not kept in step with Margin until the CenterPosition setter runs.
            _centerPosition = new Point(this.Width / 2 + this.Margin.Left, this.Height / 2 + this.Margin.Top);
            TextEditor.Width = 120;
            // An empty or whitespace id is replaced by a new GUID string, so a node always gets an
            // id; a supplied id is kept unchanged.
            if (string.IsNullOrWhiteSpace(id))
            {
                id = Guid.NewGuid().ToString();
            }
            this.Id = id;
        }

        #endregion

        #region Properties


        private List<IMindlyNode> _childrenNodes = new();

        /// <summary>
        /// The setter swaps the whole list and sets no ParentNode on the new children.
        /// </summary>
        public List<IMindlyNode> ChildrenNodes
        {
            get => _childrenNodes;
            set => _childrenNodes = value;
        }

        private IMindlyNode _parentNode;

        public IMindlyNode ParentNode
        {
            get => _parentNode;
            set => _parentNode = value;
        }

        public double Radius => this.Width / 2;

        /// <summary>
        /// True once the child count reaches NodeDatas.CornerThreshold, e.g. with a threshold of 5
        /// the fifth child turns it on.
        /// </summary>
        public bool AtCornerMode => ChildrenNodes.Count >= NodeDatas.CornerThreshold;


        private readonly List<MediaItem> _medias = new();

        public List<MediaItem> Medias => _medias;

        private ChildrenRotation _childrenRotation;

        public ChildrenRotation ChildrenRotation
        {
            get => _childrenRotation;
            set => _childrenRotation = value;
        }

        public Sytazo.Paint.Framework.Controls.Texts.PaintTextEditor NodeEditor => TextEditor;

        private Point _centerPosition;
        
        /// <summary>
        /// 节点中心位置, 设置时同步更新节点的 Margin
        /// </summary>
        public Point CenterPosition
        {
            set
            {
                _centerPosition = value;
                // Margin is offset by half the current size so the node's middle lands on value,
                // e.g. Width 100, Height 80, center (300,200) gives left 250, top 160; after a
                // resize the center must be set again to stay centred.
                Margin = new Thickness(value.X - Width / 2, value.Y - Height / 2, 0, 0);
            }
            get => _centerPosition;
        }

        #endregion

        #region methods

        public void PlayEntryAnimation()
        {
            var storyboard = (Storyboard)Resources["EntryStoryboard"];
            storyboard.Begin();
        }

        /// <summary>
        /// 插入多媒体
        /// </summary>
        public void InsertMediaItem(Element element, string path)
        {
            var mediaItem = new MediaItem(element, path, Fill);
            // Subscribing here is what lets an opened item surface as this node's OpenMedia routed
            // event.
            mediaItem.OpenMediaEvent += Media_OpenMediaEvent;
            _medias.Add(mediaItem);
            MediaGrid.Children.Add(mediaItem);
            // All items are laid out again, so earlier items shift to keep the arc centred.
            UpdateMediaLayout();
        }

        /// <summary>
        /// 当打开多媒体对象时, 将事件冒泡
        /// </summary>
        private void Media_OpenMediaEvent(object? sender, EventArgs e)
        {
            // The cast relies on the handler being attached only to MediaItem instances, as
            // InsertMediaItem does.
            var mediaItem = (MediaItem)sender;
            RaiseEvent(new OpenMediaRoutedEventArgs(OpenMediaEvent, this)
            {
                CurrentElement = mediaItem.MediaElement
            });
        }

        /// <summary>
        /// 刷新多媒体位置
        /// </summary>
        private void UpdateMediaLayout()
        {
            // Items sit 30 degrees apart on an arc centred on the +X direction; for 3 items the
            // start is rotated by -30, giving -30, 0 and 30. Each sits Width/2 + 18 from the
            // node's own centre, e.g. Width 100 puts the 0-degree item at (118,50) in node
            // coordinates.
            var v = new Vector(1, 0);
            int radius = 30;
            int count = Medias.Count;
            v = v.GetRotateVector(-(count - 1) * radius / 2d);
            Point centerPosition = new Point(this.Width / 2, this.Height / 2);
            for (int i = 0; i < count; i++)
            {
                Point p = v.GetRotateVector(radius * i) * (this.Width / 2 + 18) + centerPosition;
                Medias[i].Origion = p;
            }
        }

        /// <summary>
        /// 将元素考虑进去的节点区域真实大小
        /// </summary>
        public Rect GetNodeCorrectSize()
        {
            // With no media the area is just the node's own box at the origin.
            if (Medias.Count == 0)
            {
                return new Rect(0, 0, this.Width, this.Height);
            }
            
            // Bounds start as the node box and grow to include each item's DefaultSize box centred
            // on its Origion, so X and Y can go negative; e.g. Width and Height 100, an item at
            // (118,50) and a 40x40 size give (0,0,138,100).
            var maxRight  = this.Width;
            var maxLeft   = 0d;
            var maxBottom = this.Height;
            var maxTop    = 0d;

            foreach (var media in Medias)
            {
                if (media.Origion.X - MediaItem.DefaultSize.Width / 2 < maxLeft)
                {
                    maxLeft = media.Origion.X - MediaItem.DefaultSize.Width / 2;
                }

                if (media.Origion.Y - MediaItem.DefaultSize.Height / 2 < maxTop)
                {
                    maxTop = media.Origion.Y - MediaItem.DefaultSize.Height / 2;
                }

                if (media.Origion.X + MediaItem.DefaultSize.Width / 2 > maxRight)
                {
                    maxRight = media.Origion.X + MediaItem.DefaultSize.Width / 2;
                }

                if (media.Origion.Y + MediaItem.DefaultSize.Height / 2 > maxBottom)
                {
                    maxBottom = media.Origion.Y + MediaItem.DefaultSize.Height / 2;
                }
            }
            return new Rect(maxLeft, maxTop, maxRight - maxLeft, maxBottom - maxTop);
        }

        /// <summary>
        /// 设置节点的大小
        /// </summary>
        public void SetNodeSize(Size size,bool isTextChanged=true)
        {
            this.Width  = size.Width;
            this.Height = size.Height;
            // Passing false keeps the editor width; otherwise it is the node width minus 30, e.g.
            // 150 gives 120.
            if (isTextChanged)
            {
                TextEditor.Width = size.Width - 30;
            }

            UpdateMediaLayout();
        }

        public void SetCenterPositionWithAnimation(Point position,Point rotateOrigionPoint)
        {
            // _rotateInfo must be filled before the storyboard starts, because RotationChanged
            // reads it on every tick.
            _rotateInfo = new RotateInfo()
            {
                StartVector = CenterPosition - rotateOrigionPoint, 
                RotateOrigionPoint = rotateOrigionPoint
            };
            // Signed angle in degrees from the current centre vector to the target vector, e.g.
            // start (100,0) and target (0,100) give 90. The node moves on a circle of the start
            // vector's length, so it ends at that distance in the target's direction.
            var delta = Vector.AngleBetween(_rotateInfo.StartVector, position - rotateOrigionPoint);
            var storyboard = (Storyboard)Resources["RotateStoryboard"];
            // The storyboard's first child is taken as the DoubleAnimation whose To value sets the
            // final angle.
            var doubleAnimation = (DoubleAnimation)storyboard.Children[0];
            doubleAnimation.To = delta;
            storyboard.Begin();
        }

        public void SetChildrenFlagVisibility(Visibility? visibility = null)
        {
            // Null means Visible.
            ChildrenFlag.Visibility = visibility ?? Visibility.Visible;
        }

        public void SwitchToCorrectLayout(bool isParentMode)
        {
            if (isParentMode)
            {
                // A height below 1 is taken as not yet measured, so a redraw is forced to get real
                // sizes first.
                if (TextEditor.DocumentSize.Height < 1)
                {
                    TextEditor.ForceRedraw();
                }

                // Height is read before the width change and width after it, so the offset uses
                // the text re-wrapped to the normal node width minus 30.
                var h = TextEditor.DocumentSize.Height;
                TextEditor.Width = NodeDatas.NormalNodeSize.Width - 30;
                var w = TextEditor.DocumentSize.Width;
                TextEditor.Margin = new Thickness(w + 20, h + 20, 0, 0);
            }
            else
            {
                TextEditor.Margin = new Thickness(0, 0, 0, 0);
            }
        }
        #endregion

        #region Mouse event
        
        private void NodeGrid_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Only a double click, judged from position and current time, enters edit mode.
            if (e.GetPosition(this).IsDoubleClick(DateTime.Now))
            {
                EditText();
            }
        }
        #endregion

        #region Node State Changed Event
        public void SetNodeState(bool isSelected)
        {
            // Selection shows only through the stroke; unselected nodes use a transparent one.
            Stroke = isSelected ? NodeDatas.SelectedBrush : Brushes.Transparent;
        }

        private void EditText()
        {
            TextEditor.IsEditable = true;
            TextEditor.SetCaretOffsetToDocumentEnd();
            TextEditor.SelectAll();
            // The handler is attached on each edit session and removed on the first focus loss, so
            // it runs once per session.
            TextEditor.TextArea.LostFocus += TextAreaOnLostFocus;
        }

        private void TextAreaOnLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            TextEditor.TextArea.LostFocus -= TextAreaOnLostFocus;
            TextEditor.IsEditable = false;
        }

        #endregion

        #region Properties

        private Brush _fill;

        public Brush Fill
        {
            get => _fill;
            set
            {
                _fill = value;
                // CallerMemberName passes "Fill", which refreshes the XAML bindings.
                OnPropertyChanged();
            }
        }

        private Brush _stroke=Brushes.Transparent;

        public Brush Stroke
        {
            get => _stroke;
            set
            {
                _stroke = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Text passes straight to the editor and raises no PropertyChanged.
        /// </summary>
        public string Text
        {
            get => TextEditor.Text;
            set => TextEditor.Text = value;
        }
        
        private string _id;

        public string Id
        {
            get => _id;
            set => _id = value;
        }

        #endregion




        #region DependencyProperty

        /// <summary>
        /// Default is 0; RotationChanged turns each new angle into a new centre.
        /// </summary>
        public static readonly DependencyProperty RotationProperty = DependencyProperty.Register(
            "Rotation", typeof(double), typeof(MindlyNode), new PropertyMetadata(0.0, RotationChanged));

        public double Rotation
        {
            get => (double)GetValue(RotationProperty);
            set => SetValue(RotationProperty, value);
        }
        
        private static void RotationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var node            = (MindlyNode)sender;
            var angle           = (double)e.NewValue;
            // Near-zero angles are skipped, so the animation's start value or a reset to 0 leaves
            // the node where it is.
            if (Math.Abs(angle) < 0.001)
            {
                return;
            }

            // New centre = start vector rotated by the animated angle plus the rotation origin,
            // which keeps the distance to the origin fixed.
            var p = node._rotateInfo.StartVector.GetRotateVector(angle) + node._rotateInfo.RotateOrigionPoint;
            node.CenterPosition = p;
        }
        #endregion
        #region RoutedEvent

        /// <summary>
        /// Bubbles so a container can handle clicks on any node's children flag.
        /// </summary>
        public static readonly RoutedEvent NodeClickedEvent =
            EventManager.RegisterRoutedEvent("NodeClicked",
                RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(MindlyNode));

        public event EventHandler<RoutedEventArgs> NodeClicked
        {
            add => AddHandler(NodeClickedEvent, value);
            remove => RemoveHandler(NodeClickedEvent, value);
        }


        private void ChildrenFlag_OnClick(object sender, RoutedEventArgs e)
        {
            // The node itself is the source, so handlers know which node was clicked.
            RaiseEvent(new RoutedEventArgs(MindlyNode.NodeClickedEvent, this));
        }

        #endregion
        
        #region OpenMedia

        public static readonly RoutedEvent OpenMediaEvent =
            EventManager.RegisterRoutedEvent("OpenMedia",
                RoutingStrategy.Bubble, typeof(EventHandler<OpenMediaRoutedEventArgs>), typeof(MindlyNode));

        public event EventHandler<OpenMediaRoutedEventArgs> OpenMedia
        {
            add => AddHandler(OpenMediaEvent, value);
            remove => RemoveHandler(OpenMediaEvent, value);
        }
        
        #endregion
        
        #region notify

        /// <summary>
        /// Written by SetCenterPositionWithAnimation and read by RotationChanged during the
        /// animation.
        /// </summary>
        private RotateInfo _rotateInfo;

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            // Returning null turns off layout clipping, so media items outside the node's slot
            // stay visible.
            return null;
        }
    }
}

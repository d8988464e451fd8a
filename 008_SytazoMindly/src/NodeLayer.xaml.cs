/*
 * A WPF control that shows a centre MindlyNode with its children on a circle, plus add buttons
 * between them. It supports drag rotation and single selection. Setting CenterNode rebuilds the
 * visual tree and hands the child layout to the normal-mode or corner-mode processor. A click on
 * an add button creates a child at that button's spot and inserts it among its siblings by angle.
 * It then either raises SwitchToCornerMode when the child count reaches the corner threshold, or
 * lets the active processor re-lay the children. The control exposes its grids, button list and
 * shared counter-rotation transform through INodeLayer so both processors can work on it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Linq;
using System.Windows.Media;
using Sytazo.Windows.Localization;
using Point = System.Windows.Point;
using Vector = System.Windows.Vector;


namespace Sytazo.Mindly;

public partial class NodeLayer : INodeLayer, INotifyPropertyChanged
{
    /// <summary>
    /// The change callback routes new values to SetLayerRotation.
    /// </summary>
    public static readonly DependencyProperty ChildRotationProperty = DependencyProperty.Register(
        nameof(ChildRotation), typeof(double), typeof(NodeLayer),
        new PropertyMetadata(0.0, ChildRotationChanged));
    
    /// <summary>
    /// The change callback rescales the pathway grid and moves the children to the new radius.
    /// </summary>
    public static readonly DependencyProperty ChildRadiusProperty = DependencyProperty.Register(
        nameof(ChildRadius), typeof(double), typeof(NodeLayer),
        new PropertyMetadata(0.0, ChildRadiusChanged));
    
    /// <summary>
    /// 节点布局的半径(当前硬编码为宽度的一半)
    /// </summary>
    public double Radius => TheLayer.Width / 2;

    /// <summary>
    /// 节点布局的中心坐标
    /// </summary>
    public Point CenterPoint => new(TheLayer.Width / 2, TheLayer.Height / 2);

    /// <summary>
    /// Raised with the new child's index when adding a child brings the count to the corner
    /// threshold; the layout is not switched here.
    /// </summary>
    public event EventHandler<SwitchModeEventArgs>? SwitchToCornerMode;
    
    private double _strokeThickness = 1;
    private Brush _stroke = new SolidColorBrush(Color.FromRgb(195, 195, 199));
    private readonly List<Button> _addButtonList = new();
    private readonly List<IMindlyNode> _selectedNodes = new List<IMindlyNode>();
    /// <summary>
    /// A single instance is shared by child nodes and add buttons. SetLayerRotation keeps its angle
    /// at minus the layer angle, so content stays upright while the layer turns.
    /// </summary>
    private readonly RotateTransform _childRotateTransform = new();
    private readonly NormalModeProcessor _normalModeProcessor;
    private readonly CornerModeProcessor _cornerModeProcessor;
    
    private MindlyNode? _centerNode;
    
    /// <summary>
    /// Backing delegate for the explicitly implemented PropertyChanged event.
    /// </summary>
    private PropertyChangedEventHandler? _propertyChanged = default;
    
    private bool _isMouseDown;

    /// <summary>
    /// Updated on every drag step, so each move measures only the angle since the previous event.
    /// </summary>
    private Point _mouseStartPoint;
    /// <summary>
    /// Set once a drag has passed the dead zone. It is reset on the next mouse down, not on mouse
    /// up.
    /// </summary>
    private bool _isMouseMove;

    public NodeLayer()
    {
        InitializeComponent();
        
        // The control is its own binding source for its XAML.
        DataContext = this;

        // Both processors get this control as their layer and as their parent, so their "parent"
        // coordinates are this control's coordinates.
        _normalModeProcessor = new(this, this);
        _cornerModeProcessor = new(this, this);
    }

    /// <summary>
    /// 发生设置中心节点时，产生的对可视化树的修改
    /// </summary>
    /// <param name="oldNode"></param>
    /// <param name="newNode"></param>
    private void OnCenterNodeChanged(MindlyNode? oldNode, MindlyNode? newNode)
    {
        // A new node equal to the old one changes nothing. Null empties both node layers.
        // Otherwise the layer rotation is reset before rebuilding.
        if (oldNode is not null && oldNode.Equals(newNode))
        {
            return;
        }
        
        if (newNode == null)
        {
            ChildNodeLayer.Children.Clear();
            CenterNodeLayer.Children.Clear();
            return;
        }

        SetLayerRotation(0);

        UpdateVisualTreeByMindlyNode(newNode);
    }

    private void UpdateVisualTreeByMindlyNode(MindlyNode node)
    {
        // 中心节点不需要动画变换
        node.RenderTransform = null;
    
        //还原节点布局
        CenterNodeLayer.Children.Clear();
        
        ChildNodeLayer.Children.Clear();
        CenterNodeLayer.Children.Add(node);
        
       
        // Starting with dependency index 0 makes corner mode begin two children back. With 8
        // children it starts at index 6, unless a saved ChildrenRotation overrides this.
        if (node.AtCornerMode)
        {
            SwitchToCornerModeLayout(StandardData.CornerStartVector, StandardData.CornerPerAngle, 0);
        }
        else
        {
            _normalModeProcessor.ToNormalModeLayout(node);
        }
    }

    public void SwitchToCornerModeLayout(Vector startVector, double perAngle, int dependencyIndex)
    {
        // Rotation is reset first so the processor's angle tests against its start vector match
        // what is shown.
        SetLayerRotation(0);
        _cornerModeProcessor.ToCornerModeLayout(startVector, perAngle, dependencyIndex);
    }
    
    /// <summary>
    /// 该视图的核心节点
    /// </summary>
    public MindlyNode? CenterNode
    {
        get => _centerNode;
        set
        {
            var oldValue = _centerNode;
            _centerNode = value;
            // The change handler runs on every assignment; it skips the rebuild only when the new
            // node equals the old one.
            OnCenterNodeChanged(oldValue, value);
        }
    }

    /// <summary>
    /// 为 CenterNode 添加一个子节点，返回子节点视图
    /// 注意，这个接口不会修改原有的数据和节点布局，它仅仅只是初始化一个节点视图
    /// </summary>
    /// <param name="fill"></param>
    /// <returns></returns>
    public MindlyNode CreateChildForCenterNode(Brush fill)
    {
        // Gets the shared counter-rotation transform so the node stays upright with its siblings.
        // CenterNode must be set.
        return new(string.Empty)
        {
            Fill = fill,
            Text = Lang.Get("Lang.MindMap.ChildSubject"),
            RenderTransform = _childRotateTransform,
            ParentNode = CenterNode!
        };
    }
    
    /// <summary>
    /// Returns null when there are no children; otherwise the active mode's processor supplies the
    /// rotation. CenterNode must be set.
    /// </summary>
    public ChildrenRotation? GetChildrenRotation()
    {
        // 还没开始旋转，抛出 null
        if (!CenterNode!.ChildrenNodes.Any())
        {
            return null;
        }

        if (CenterNode.AtCornerMode)
        {
            return _cornerModeProcessor.GetChildrenRotation();
        }
        
        return _normalModeProcessor.GetChildrenRotation();
    }

    #region 子节点操作
   
    /// <summary>
    /// 点击加号按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void AddButton_OnClick(object sender, RoutedEventArgs e)
    {
        if (sender is not Button button)
        {
            return;
        }
        
        // 获取按钮原始位置（变换之前）
        var origionLocation = GetOrigionLocation(button);
        // The translate part holds the button's position before the layer rotation, in the same
        // unrotated space the child positions use.
        var addButtonPosition = new Point(origionLocation.X, origionLocation.Y);
        
        var newChildNode = CreateChildForCenterNode(SkinInfo.GetFill());
        newChildNode.CenterPosition = addButtonPosition;
        
        InsertChildToNode(CenterNode!, newChildNode, CenterPoint);
        // No entry animation when this child reaches the threshold, since the layout is about to
        // switch modes.
        bool isNeedAnimation = CenterNode!.ChildrenNodes.Count != NodeDatas.CornerThreshold;
        NodeGrid.Children.Add(newChildNode);
        if (isNeedAnimation)
        {
            newChildNode.PlayEntryAnimation();
        }

        int insertIndex = CenterNode.ChildrenNodes.IndexOf(newChildNode);
 
        // Reaching the threshold raises the mode-switch event instead of updating either layout.
        if (CenterNode.ChildrenNodes.Count == NodeDatas.CornerThreshold)
        {
            OnSwitchToCornerMode(insertIndex);
            return;
        }

        if (CenterNode.AtCornerMode)
        {
            _cornerModeProcessor.UpdateLayoutWhenNodeChildrenChanged(CenterNode, newChildNode, insertIndex);
            return;
        }

        _normalModeProcessor.UpdateLayoutWhenNodeChildrenChanged(CenterNode, newChildNode, insertIndex);
    }

    /// <summary>
    /// 获取Button的原始坐标（不做变换的情况下）
    /// </summary>
    /// <param name="button"></param>
    /// <returns></returns>
    private Point GetOrigionLocation(Button button)
    {
        // Relies on the layout built by CreateButtonByCount: a TransformGroup with the rotation at
        // index 0 and a TranslateTransform at index 1. Any other RenderTransform makes the cast
        // throw.
        var translate = ((TranslateTransform)((TransformGroup)button.RenderTransform).Children[1]);
        return new Point(translate.X, translate.Y);
    }
       
    /// <summary>
    /// 将子节点以某种顺序插入到同级子节点中
    /// </summary>
    /// <param name="node"></param>
    /// <param name="child"></param>
    /// <param name="centerPoint"></param>
    private void InsertChildToNode(MindlyNode node, MindlyNode child, Point centerPoint)
    {
        // With two or more children, angles are measured from child 0 and the child goes before
        // the first sibling whose angle is equal or greater. For example, siblings at 0, 90 and
        // 180 degrees and a new child at 120 give index 2. Index starts at 1, so the child is
        // never placed before child 0. With fewer than two children it is appended.
        if (node.ChildrenNodes.Count > 1)
        {
            int index = 1;
            
            var vectA = node.ChildrenNodes[0].CenterPosition - centerPoint;
            var vectB = child.CenterPosition - centerPoint;
            double angleToFirstNode = Vector.AngleBetween(vectA, vectB);
            // Vector.AngleBetween returns -180 to 180 degrees; adding 360 to negatives maps the
            // angle to 0 to 360, so the order runs one way around the circle.
            angleToFirstNode = angleToFirstNode < 0 ? 360 + angleToFirstNode : angleToFirstNode;
            for (int i = 1; i < node.ChildrenNodes.Count; i++)
            {
                var vectI = node.ChildrenNodes[i].CenterPosition - centerPoint;
                double angle = Vector.AngleBetween(vectA, vectI);
                angle = angle < 0 ? 360 + angle : angle;
                if (angleToFirstNode <= angle)
                {
                    break;
                }
                else
                {
                    index = i + 1;
                }
            }
            node.ChildrenNodes.Insert(index, child);
        }
        else
        {
            node.ChildrenNodes.Add(child);
        }
    }

    protected virtual void OnSwitchToCornerMode(int index)
    {
        SwitchToCornerMode?.Invoke(this, new SwitchModeEventArgs(index));
    }

    #endregion

    #region 按钮列和按钮

    /// <summary>
    /// The start vector is rotated by angle, normalised, scaled to radius and offset by
    /// centerPoint. The result replaces the translate slot, leaving the shared rotation in slot 0.
    /// The button must not already be in a panel, so callers clear AddGrid first.
    /// </summary>
    public void AddButtonToVisualTree(Button addButton, double angle, double radius, Point centerPoint, Vector startVector)
    {
        var rotateVector = Sytazo.Paint.Framework.ShapeElementHelper.GetRotateVector(startVector, angle);
        rotateVector.Normalize();
        var resPoint = rotateVector * radius + centerPoint;
        ((TransformGroup)addButton.RenderTransform).Children[1] = new TranslateTransform(resPoint.X, resPoint.Y);
        AddGrid.Children.Add(addButton);
    }

    /// <summary>
    /// Appends to the given list and returns that same list. In each TransformGroup the shared
    /// rotation comes before the translate, so a button is counter-rotated in place before it is
    /// moved to its spot.
    /// </summary>
    public List<Button> CreateButtonByCount(List<Button> addButtons, int count)
    {
        if (addButtons.Count >= count)
        {
            return addButtons;
        }
        int needCount = count - addButtons.Count;
        for (int i = 0; i < needCount; i++)
        {
            var transform = new TransformGroup();
            transform.Children.Add(_childRotateTransform);
            transform.Children.Add(new TranslateTransform());
            addButtons.Add(new Button
            {
                RenderTransform = transform
            });
        }

        return addButtons;
    }

    #endregion
    
    #region UI 附属属性

     /// <summary>
     /// Setting either property raises PropertyChanged for bindings.
     /// </summary>
     public double StrokeThickness
     {
         get => _strokeThickness;
         set
         {
             _strokeThickness = value;
             OnPropertyChanged();
         }
     }

     public Brush Stroke
     {
         get => _stroke;
         set
         {
             _stroke = value;
             OnPropertyChanged();
         }
     }

    #endregion

    #region INotifyPropertyChanged 实现
    
    /// <summary>
    /// The explicit accessors combine handlers into the private delegate that OnPropertyChanged
    /// invokes.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged
    {
        add => _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value);
        remove => _propertyChanged = (PropertyChangedEventHandler?)Delegate.Remove(_propertyChanged, value);
    }
    
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
    
    /// <summary>
    /// 重写约束，允许布局超出父元素
    /// </summary>
    /// <param name="layoutSlotSize"></param>
    /// <returns></returns>
    protected override Geometry GetLayoutClip(Size layoutSlotSize)
    {
        // Null means no layout clip, so children may draw outside the control's bounds.
        return null!;
    }


    #region INodeLayer 接口实现


    public Grid CenterNodeLayer => CenterNodeGrid;
    
    public Grid ChildNodeLayer => NodeGrid;
    
    public Grid ButtonLayer => AddGrid;

    public List<Button> AddButtonList => _addButtonList;
    
    public RotateTransform ContentRotateTransform => _childRotateTransform;

    public List<IMindlyNode> SelectedNodes => _selectedNodes;

    #endregion


    #region Layer rotate
    
    /// <summary>
    /// Clicking an unselected node makes it the only selection. Clicking an already selected node
    /// keeps the selection as it is. Clicking anywhere else clears it.
    /// </summary>
    private void LayerGrid_OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        _mouseStartPoint = e.GetPosition(this);
        _isMouseMove = false;
        _isMouseDown = true;

        if (e.Source is MindlyNode node)
        {
            if (SelectedNodes.Contains(node))
            {
                return;
            }
            ClearSelectedNodes();
            SelectedNodes.Add(node);
            node.SetNodeState(true);
            return;
        }

        ClearSelectedNodes();
    }

    private void LayerGrid_OnMouseMove(object sender, MouseEventArgs e)
    {
        // Moves count only while the left button is held after a press on this grid.
        if (e.LeftButton != MouseButtonState.Pressed || !_isMouseDown)
        {
            return;
        }
        
        var pos = e.GetPosition(this);
        var offset = pos - _mouseStartPoint;
        
        // A 20-pixel dead zone keeps a plain click from rotating the layer.
        if (!_isMouseMove)
        {
            if (offset.Length < 20)
            {
                return;
            }
        }
        
        if (!_isMouseMove)
        {
            _isMouseMove = true;
            // Capture keeps move events arriving when the pointer leaves the grid during the drag.
            Mouse.Capture(LayerGrid);
        }

        var vectS = _mouseStartPoint - CenterPoint;
        var vectE = pos - CenterPoint;

        double angle = Vector.AngleBetween(vectS, vectE);
        // Each step is limited to ±5 degrees, matching the corner processor's add/remove of at
        // most one node per step. For example, a 12 degree jump becomes 5.
        angle = Math.Max(-5, Math.Min(5, angle));

        SetLayerRotation(LayerRotateTransform.Angle + angle);

        if (CenterNode!.AtCornerMode)
        {
            _cornerModeProcessor.UpdateLayoutWhenRotate(angle);
        }
        
        _mouseStartPoint = pos;
    }

    private void LayerGrid_OnMouseUp(object sender, MouseButtonEventArgs e)
    {
        _isMouseDown = false;
        // Ends the capture started once the drag passed the dead zone.
        Mouse.Capture(null);
    }

    public void ClearSelectedNodes()
    {
        SelectedNodes.ForEach(x =>
        {
            // Every selected node is assumed to be a MindlyNode; each one is deselected and leaves
            // text editing.
            var node = (MindlyNode) x;
            node.SetNodeState(false);
            if (node.TextEditor.IsEditable)
            {
                node.TextEditor.IsEditable = false;
            }
        });
        SelectedNodes.Clear();
    }

    public void SetLayerRotation(double angle)
    {
        // Changes below 0.01 degrees are ignored.
        if (Math.Abs(LayerRotateTransform.Angle - angle) < 0.01)
        {
            return;
        }
    
        LayerRotateTransform.Angle = angle;

        // The shared child transform is set to the opposite angle so nodes and buttons keep their
        // orientation.
        _childRotateTransform.Angle = - LayerRotateTransform.Angle;
    }
    
    public double ChildRotation
    {
        set => SetValue(ChildRotationProperty, value);
        get => (double)GetValue(ChildRotationProperty);
    }

    private static void ChildRotationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is NodeLayer nodeLayer)
        {
            nodeLayer.SetLayerRotation((double)e.NewValue);
        }
    }
    
    public double ChildRadius
    {
        set => SetValue(ChildRadiusProperty, value);
        get => (double)GetValue(ChildRadiusProperty);
    }

    private static void ChildRadiusChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is not NodeLayer node)
        {
            return;
        }
        
        var newRadius = (double)e.NewValue;
        // The scale is the new radius divided by half the width; for example, a width of 400 and a
        // radius of 100 give 0.5.
        var scaleZoom = newRadius / node.Width * 2;

        // A radius equal to half the width, or near zero, removes the scale and leaves the
        // children where they are.
        if (Math.Abs(newRadius - node.Width / 2) < 0.001 || newRadius < 0.001)
        {
            node.PathWayGrid.RenderTransform = null;
            return;
        }

        node.PathWayGrid.RenderTransform = new ScaleTransform(scaleZoom, scaleZoom);
        // Each child keeps its direction from the centre and moves to the new radius. CenterNode
        // must be set.
        foreach (var child in node.CenterNode!.ChildrenNodes)
        {
            var distance = child.CenterPosition - node.CenterPoint;
            distance.Normalize();
            child.CenterPosition = node.CenterPoint + distance * newRadius;
        }
    }
    #endregion
}

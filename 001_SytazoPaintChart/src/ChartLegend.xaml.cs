/*
 * Draws a chart legend as LegendItem entries that wrap into rows to fit the control's width, and
 * lets the user select, drag and resize it inside its parent chart. UpdateLegends builds the
 * items, and it must run before the font, color, save-info and resize members, which all read the
 * stored item list. Every width change goes through UpdateLegendUiFromWidth, which picks a per-row
 * count, spaces the columns and sets Height. The mouse handlers move or resize by incremental
 * deltas in the parent's coordinates, and they record one undo entry per gesture by comparing
 * snapshots taken at press and release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Sytazo.Paint.Features.SelectionBoxs;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Media;
using Sytazo.Documents;
using Sytazo.Paint.Table.Contents;

namespace Sytazo.Paint.Chart;

/// <summary>
/// ChartLegend.xaml 的交互逻辑
/// </summary>
public partial class ChartLegend : UserControl
{
    public event EventHandler LegendEditEvent;

    private static readonly SolidColorBrush NormalBorderBrush = BrushCreator.GetOrCreate("#FF0085CD");
    private SolidColorBrush _textForeground = BrushCreator.GetOrCreate("#FF666666");
    private static readonly SolidColorBrush ErrorBorderBrush = Brushes.Red;

    private List<LegendItem> _legends;
    private List<Brush> _brushes;
    /// <summary>
    /// Serves as the gap between rows and as the padding added to each item when fitting a row or
    /// checking the minimum width.
    /// </summary>
    private const double CornerPathHalfSizeHeight = 12;
    private bool _selected;

    private double _textFontSize = 14;
    private bool _isLock;
    /// <summary>
    /// Width reserved beyond the item area: layout always gets Width minus this, and Height adds it
    /// once after the rows.
    /// </summary>
    private const double _rightBlank = 30;

    private FrameworkElement _parent;

    public ChartLegend()
    {
        InitializeComponent();
        DataContext = this;
        // 刷新左右选框工具点的光标
        LeftCorner.Cursor = CustomCursors.GetCursor(CursorStyle.LRHv);
        RightCorner.Cursor = CustomCursors.GetCursor(CursorStyle.LRHv);
        Cursor = CustomCursors.GetCursor(CursorStyle.DragV);

        // 获取图表引用, 方便后续计算相对位置偏移
        Loaded += ChartLegend_Loaded;
    }

    private void ChartLegend_Loaded(object sender, RoutedEventArgs e)
    {
        Loaded -= ChartLegend_Loaded;
        // Cached once so that mouse positions are measured in the parent's coordinates, the same
        // space as the Margin offsets.
        _parent = (FrameworkElement) Parent;
    }

    public bool DataSetted => LegendGrid.Children.Count > 0;

    public SolidColorBrush TextForeground
    {
        get => _textForeground;
        set
        {
            // Pushes the color to every existing item, so UpdateLegends must have run first.
            _legends.ForEach(x =>
            {
                x.ContentBlockForeground = value;
            });
            _textForeground = value;
        }
    }

    public double TextFontSize
    {
        get => _textFontSize;
        set
        {
            _legends.ForEach(x =>
            {
                x.ContentBlockFontSize = value;
            });
            _textFontSize = value;
            // Each item has resized itself for the new font, so the control widens if the widest
            // item no longer fits, and then the rows are laid out again.
            SetLegendMinWidth();
            UpdateLegendUiFromWidth(_legends, Width - _rightBlank);
        }
    }

    public bool IsDisplaying
    {
        get { return (bool) GetValue(ChartElement.IsDisplayingProperty); }
    }

    public
        void UpdateLegends(List<string> titles, List<Brush> brushes)
    {
        // Brushes are required on the first call; later calls may pass null to keep the previous
        // set.
        if (_brushes == null && brushes == null) throw new ArgumentException("必须传入初始化纹理");
        if (brushes != null) _brushes = brushes;
        List<LegendItem> legends = new List<LegendItem>();
        for (var i = 0; i < titles.Count; i++)
        {
            legends.Add(
                new LegendItem(
                    titles[i],
                    MaterialService.GetBrushFromMaterial(_brushes, i),
                    TextFontSize,
                    TextForeground)
                {
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Left
                });
        }

        // Widens the control when the widest item plus its padding exceeds the usable width. For
        // example, with Width 200 and a 170-wide item, 182 > 170, so Width becomes 212.
        var max = legends.Max(x => x.Width);
        if (max + CornerPathHalfSizeHeight > Width - _rightBlank)
        {
            Width = max + CornerPathHalfSizeHeight + _rightBlank;
        }

        // The new items are laid out before they replace the stored list and the grid children.
        UpdateLegendUiFromWidth(legends, Width - _rightBlank);
        _legends = legends;

        LegendGrid.Children.Clear();
        legends.ForEach(x => LegendGrid.Children.Add(x));
    }

    private void UpdateLegendUiFromWidth(List<LegendItem> legends, double width)
    {
        var itemCountInPerRow = GetItemCountInPerRow(legends, width);
        var itemLefts = GetItemLefts(legends, itemCountInPerRow, width);
        var itemHeight = legends.First().Height;

        for (var i = 0; i < legends.Count; i++)
        {
            // Integer division gives the row index. With 2 per row and height 20, item 4 lands in
            // row 2 at top 2 × 32 = 64.
            var marginTop = i / itemCountInPerRow * (itemHeight + CornerPathHalfSizeHeight);
            var marginLeft = itemLefts[i % itemCountInPerRow];
            legends[i].Margin = new Thickness(marginLeft, marginTop, 0, 0);
        }

        // The row count is the item count divided by the per-row count, rounded up. For example, 5
        // items at 2 per row give 3 rows and Height 3 × 20 + 2 × 12 + 30 = 114.
        var number = (int) (legends.Count / (double) itemCountInPerRow);
        number = legends.Count % itemCountInPerRow > 0 ? number + 1 : number;
        Height = itemHeight * number + (number - 1) * CornerPathHalfSizeHeight + _rightBlank;
    }

    /// <summary>
    /// 刷新图例内部纹理
    /// </summary>
    public void RefreshLegendMaterials(List<Brush> brushes)
    {
        // Brushes are reassigned in grid order, and the items themselves are not rebuilt.
        var legendItems = LegendGrid.Children.OfType<LegendItem>().ToList();
        _brushes = brushes;
        for (var i = 0; i < legendItems.Count; i++)
        {
            legendItems[i].Fill = MaterialService.GetBrushFromMaterial(_brushes, i);
        }
    }

    protected override Geometry GetLayoutClip(Size layoutSlotSize)
    {
        // Returning null turns off layout clipping, so content that extends past the layout slot
        // stays visible.
        return null;
    }

    /// <summary>
    /// 当图表的范围发生修改时可能会影响图例位置， 例如高度变小会导致图表整体高度变小，
    /// 保存的Top位置会导致图例比较靠近图表底部，需要刷新以修正图例位置
    /// currentRect为当前图表的范围, oldRect为修改之前图表的范围
    /// </summary>
    public void RefreshMarginFromBoundsChanged(Size currentRect, Size oldRect)
    {
        // Distance of the left margin from the position that would center the legend in the old
        // chart width; a distance under 5 counts as centered.
        var offset = (oldRect.Width - Width) / 2 - Margin.Left;


        var marginLeft = Margin.Left;
        var marginTop = Margin.Top;
        // Non-negative offsets scale with the chart size; negative ones stay unchanged.
        if (Margin.Left >= 0)
        {
            marginLeft = Margin.Left * (currentRect.Width / oldRect.Width);
        }

        if (Margin.Top >= 0)
        {
            marginTop = Margin.Top * (currentRect.Height / oldRect.Height);
        }

        // Example: with old width 400, new width 300, and a 100-wide legend at left 148, the
        // offset is 2, so the legend is recentered at 100. At left 40 it would instead scale to
        // 30.
        Margin = Math.Abs(offset) < 5
            ? new Thickness((currentRect.Width - Width) / 2, marginTop, 0, 0)
            : new Thickness(marginLeft, marginTop, 0, 0);
    }

    public void SetSaveInfo(ChartLegendSaveInfo saveInfo)
    {
        Margin = new Thickness(saveInfo.Location.X, saveInfo.Location.Y, 0, 0);
        Width = saveInfo.Width;
        // The relayout uses the items built by UpdateLegends, so they must already exist.
        UpdateLegendUiFromWidth(_legends, Width - _rightBlank);
        Visibility = saveInfo.IsVisible ? Visibility.Visible : Visibility.Collapsed;
        if (saveInfo.Contents == null) return;
        TextForeground = (SolidColorBrush) (Brush) saveInfo.Contents.First().Foreground;
        var fontSize = saveInfo.Contents.First().FontSize; // LoadInfo非手动保存，默认值0，防止覆盖默认文字大小
        if (fontSize > 0) TextFontSize = fontSize;
    }

    public bool Selected
    {
        get => _selected;
        set
        {
            _selected = value;
            SelectionBox.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    private bool _mouseLeftButtonDown;
    private Point _beginPoint;

    private void ChartLegend_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        _mouseLeftButtonDown = !IsLocked; //保护IsLocked状态下Click选中丢失
        _beginPoint = e.GetPosition(_parent);
        // Only a legend that is already selected captures the mouse and snapshots its state for
        // undo. An unselected legend is not dragged, and it may become selected on release.
        if (Selected)
        {
            Mouse.Capture(this);
            _beginInfo = this.GetLegendSaveInfo();
        }

        if (!IsDisplaying)
        {
            OnLegendEditEvent();
        }
    }

    private void ChartLegend_OnPreviewMouseMove(object sender, MouseEventArgs e)
    {
        // Returns early during a corner resize, so a resize does not also move the legend.
        if (!_mouseLeftButtonDown || !Selected || _resizing) return;

        if (!_resizing) e.Handled = true;

        // The selection box is hidden while dragging and shown again on button release.
        if (SelectionBox.Opacity > 0)
            SelectionBox.Opacity = 0;

        // 拖动按回传出的点位计算实际偏移
        var endPoint = e.GetPosition(_parent);
        var offset = endPoint - _beginPoint;

        // 按偏移量调整图例位置
        var legendLocation = new Point(Margin.Left, Margin.Top);
        var newLocation = legendLocation + offset;
        Margin = new Thickness(newLocation.X, newLocation.Y, 0, 0);
        // Resetting the start point makes each move apply only the delta since the previous event.
        _beginPoint = endPoint;
    }

    private void ChartLegend_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (Selected && !_resizing)
        {
            Mouse.Capture(null);
            var endInfo = this.GetLegendSaveInfo();
            // Only a move of more than 2 units between press and release records an undo
            // operation, one for the whole drag.
            if (((Point) _beginInfo.Location - (Point) endInfo.Location).Length > 2.0)
            {
                InsertUndoRedo(_beginInfo, endInfo);
            }
        }

        _mouseLeftButtonDown = false;
        if (!Selected && !IsDisplaying)
        {
            Selected = true;
        }
        SelectionBox.Opacity = 1;
    }

    private enum Direction { Left, Right }

    private Direction _direction;

    private void LeftCorner_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (!(sender is FrameworkElement element)) return;
        // The direction comes from the handle's Tag, so one set of handlers can serve both
        // corners. A Tag that names no Direction makes the press be ignored.
        if (!Enum.TryParse(element.Tag.ToString(), out _direction)) return;
        if (!IsDisplaying)
        {
            OnLegendEditEvent();
        }
        Mouse.Capture(element);
        _resizing = !IsLocked; //保护IsLocked状态下Click选中丢失
        _beginPoint = e.GetPosition(_parent);
        e.Handled = true;
        _beginInfo = this.GetLegendSaveInfo();
    }

    private void LeftCorner_OnMouseMove(object sender, MouseEventArgs e)
    {
        if (!_resizing) return;
        e.Handled = true;

        if (SelectionBox.Opacity > 0)
            SelectionBox.Opacity = 0;

        var endPoint = e.GetPosition(_parent);
        var vector = endPoint - _beginPoint;
        UpdateUIFromSelectionCorner(vector, _direction);
        _beginPoint = endPoint;
    }

    private void LeftCorner_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        Mouse.Capture(null);
        _resizing = false;

        e.Handled = true;

        var resizeEndInfo = this.GetLegendSaveInfo();
        // Only a width change above 1 unit records an undo operation.
        if (Math.Abs(resizeEndInfo.Width - _beginInfo.Width) > 1.0)
        {
            InsertUndoRedo(_beginInfo, resizeEndInfo);
        }

        SelectionBox.Opacity = 1;
    }

    private void InsertUndoRedo(ChartLegendSaveInfo oldInfo, ChartLegendSaveInfo newInfo)
    {
        var undoRedoProvider = Board.GetUndoRedoProvider(this);
        var slide = Slide.GetSlide(this);
        // Without an undo provider, the change stays applied but is not recorded.
        if (undoRedoProvider == null) return;
        var operation = new LegendBoundsChangedElementOperation(slide, this, oldInfo, newInfo);
        undoRedoProvider.Insert(operation);
    }

    private bool _resizing;
    private ChartLegendSaveInfo _beginInfo;

    private void UpdateUIFromSelectionCorner(Vector vector, Direction direction)
    {
        // A left-corner drag moves the left edge and shrinks the width by the same amount; for
        // example, dx 20 on Width 200 moves left by 20 and gives Width 180. A right-corner drag
        // changes only the width.
        var left = direction == Direction.Left ? vector.X + Margin.Left : Margin.Left;
        var width = direction == Direction.Left ? Width - vector.X : Width + vector.X;

        var minWidth = _legends.Max(x => x.Width + CornerPathHalfSizeHeight);
        // A resize that would leave the widest padded item no room is ignored, and size and
        // position stay as they were.
        if (width - _rightBlank < minWidth) return;
        
        UpdateLegendUiFromWidth(_legends, (width - _rightBlank));
        Width = width;
        Margin = new Thickness(left, Margin.Top, 0, 0);
    }

    private void SetLegendMinWidth()
    {
        var maxWidth = _legends.Max(x => x.Width + CornerPathHalfSizeHeight);
        if (maxWidth + _rightBlank > Width)
        {
            Width = maxWidth + _rightBlank;
        }
    }

    /// <summary>
    /// 根据每个子项计算在max width内每列的左侧位置
    /// </summary>
    private double[] GetItemLefts(List<LegendItem> items, int count, double tempWidth)
    {
        // Columns are spaced from the widest row, measured by item widths alone. The leftover
        // width is split into count + 1 equal gaps, and each column starts one gap after the
        // previous item in that row. Example: width 170 with a widest row of 50 + 60 gives a gap
        // of 20 and lefts 20 and 90.
        var itemLefts = new double[count];
        double maxContentWidth = double.MinValue;
        for (var index = 0; index < items.Count; index += count)
        {
            double perRowWidth = 0;
            for (int i = 0; i < count; i++)
            {
                //当前行不足时跳出
                if (index + i >= items.Count) break;
                perRowWidth += items[index + i].Width;
            }

            //记录最宽行宽度，计算左侧留白和项间距
            if (maxContentWidth < perRowWidth)
            {
                maxContentWidth = perRowWidth;
                var itemSpace = (tempWidth - maxContentWidth) / (count + 1);
                itemLefts[0] = itemSpace;
                var itemOffset = itemSpace;
                for (int i = 1; i < count; i++)
                {
                    if (index + i - 1 >= items.Count) break; //当前行不足时跳出
                    itemLefts[i] = itemSpace + items[index + i - 1].Width + itemOffset;
                    itemOffset = itemLefts[i];
                }
            }
        }

        return itemLefts;
    }

    private int GetItemCountInPerRow(List<LegendItem> items, double width)
    {
        // Adds padded items until the running total exceeds the width; at that point i items fit
        // in the first row. Example: width 170 and items 50, 60, 70 give 62, 134, 216, so 2 is
        // checked further.
        double tempWidth = items[0].Width + CornerPathHalfSizeHeight;
        for (int i = 1; i < items.Count; i++)
        {
            tempWidth += items[i].Width + CornerPathHalfSizeHeight;
            if (tempWidth > width)
            {
                return GetCorrectCount(items, i, width);
            }
        }

        return items.Count;
    }

    private int GetCorrectCount(List<LegendItem> items, int count, double width)
    {
        //消除过小导致的死循环
        if (count == 1) return count;

        bool result = true;
        // Checks each later row at this count. If any row's padded width exceeds the limit, it
        // retries recursively with one fewer per row.
        for (int i = count; i < items.Count; i += count)
        {
            var countPerRow = 0.0;
            for (int j = 0; j < count; j++)
            {
                if (i + j >= items.Count) break;
                countPerRow += items[i + j].Width + CornerPathHalfSizeHeight;
            }

            if (countPerRow > width)
            {
                result = false;
                break;
            }
        }

        if (!result)
        {
            return GetCorrectCount(items, count - 1, width);
        }

        return count;
    }

    #region Extended For Design

    private bool _isSingleEdited;

    public bool IsLocked
    {
        get => _isLock;
        set
        {
            _isLock = value;
            // A locked legend gets red borders and handles, and the flag also blocks dragging and
            // resizing in the mouse handlers.
            var color = value ? ErrorBorderBrush : NormalBorderBrush;
            LegendBox.BorderBrush = color;
            LeftCorner.Stroke = color;
            RightCorner.Stroke = color;
        }
    }

    public bool IsSingleEdited
    {
        get => _isSingleEdited;
        set { _isSingleEdited = value;}
    }

    protected virtual void OnLegendEditEvent()
    {
        IsSingleEdited = true;
        LegendEditEvent?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}

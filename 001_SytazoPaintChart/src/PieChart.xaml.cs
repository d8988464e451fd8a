/*
 * Hosts a pie chart whose slices are built by a PieChart2DItem into PieGrid, a square sized from
 * the smaller side of the given size. Data updates rebuild the slices with the last brushes, while
 * resizes and brush changes update the existing ones; labels come from the pie item. When
 * animation is requested the control starts collapsed and a storyboard resource is begun. Each
 * change of AnimationAngle rebuilds a wedge-shaped Clip and reveals the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// PieChart.xaml 的交互逻辑
    /// </summary>
    public partial class PieChart : UserControl
    {
        /// <summary>
        /// This is replaced on every data update; ResizePie and TagBlocks use whichever item was
        /// built last.
        /// </summary>
        private IChart2DItem ThePieItem;
        /// <summary>
        /// Kept so UpdatePieDatas can rebuild the slices with the most recent brushes from the
        /// constructor or SetMaterials.
        /// </summary>
        private List<Brush>? _materials;
        public static readonly DependencyProperty AnimationAngleProperty =
            DependencyProperty.Register("AnimationAngle", typeof(double), typeof(PieChart),new PropertyMetadata(0d,SetClipFromAngle));


        public bool AnimationVisible { get; set; } = false;
        public List<ChartTextBlock> TagBlocks => ThePieItem.GetDataTags();//Get Datatags From PieChartItem
        public PieChart(List<ChartData> datas, Size size, List<Brush> materials, bool animationVisible)
        {
            InitializeComponent();
            _materials = materials;
            var pieSize = GetPieSize(size);
            PieGrid.Width = pieSize.Width;
            PieGrid.Height = pieSize.Height;
            this.AnimationVisible = animationVisible;
            SetPieItems(datas, pieSize, materials);
            if (animationVisible)
            {
                // The control stays collapsed until the first AnimationAngle change, where
                // SetClipFromAngle makes it visible.
                Visibility = Visibility.Collapsed;
                ShowPieAnimation();
            }
        }
        private Size GetPieSize(Size srcSize)
        {
            //Check screen container size and calculate the smaller value as Pie diameter
            var pieSize = Math.Min(srcSize.Width, srcSize.Height);
            return new Size(pieSize, pieSize);
        }
        private void SetPieItems(List<ChartData> datas,Size pieSize, List<Brush> materials)
        {
            // Old slices are removed so repeated updates don't pile pies on top of each other.
            PieGrid.Children.Clear();
            //Create data item for the screen
            ChartItemInfo info = new()
            {
                Radius = GetRadius(pieSize)
            };
            ThePieItem = new PieChart2DItem();
            ThePieItem.CreateChartItem(datas, info, materials)
                .ForEach(x => PieGrid.Children.Add(x));
        }
        private void ShowPieAnimation()
        {
            Storyboard storyboard = (Storyboard)Resources["PieShowStoryboard"];
            storyboard.Begin();
        }
        private (double,double) GetRadius(Size pieSize)
        {
            double yoffset = 0;
            // Radius is half the square's side: a 200 by 300 size gives a 200 square and a radius
            // of 100.
            return (pieSize.Width / 2, yoffset);
        }
        public void SetMaterials(List<Brush> materials)
        {
            _materials = materials;
            // Brushes go to the PieItem children in their Grid order; other children are skipped.
            var pieItems = PieGrid.Children.OfType<PieItem>().ToList();
            for (int i = 0; i < pieItems.Count; i++)
            {
                var material = MaterialService.GetBrushFromMaterial(materials, i);
                pieItems[i].SetMaterial(material);
            }
        }

        public void ResizePie(Size size)
        {
            var pieSize = GetPieSize(size);
            ThePieItem.UpdateChartWithChartItemInfo(new ChartItemInfo() { Radius = GetRadius(pieSize) });
            PieGrid.Width = pieSize.Width;
            PieGrid.Height = pieSize.Height;
        }
        public void UpdatePieDatas(List<ChartData> datas)
        {
            // Reuses the size set by the constructor or by ResizePie.
            Size pieSize = new(PieGrid.Width, PieGrid.Height);
            SetPieItems(datas, pieSize,this._materials!);
        }
        private void SetClipFromAngle(DependencyPropertyChangedEventArgs e)
        {
            // At a full turn the clip is dropped, because an arc whose end equals its start would
            // draw nothing.
            if (Math.Abs((double)e.NewValue - 360) < 0.01)
            {
                Clip = null;
                return;
            }
            // The wedge runs from the centre to the top middle, then arcs to the rotated point.
            Point leftTop = new(PieGrid.Width / 2, 0);
            Point origion = new(PieGrid.Width / 2, PieGrid.Height / 2);

            var rorVec = Framework.ShapeElementHelper.GetRotateVector(leftTop - origion, (double)e.NewValue);
            Point endPoint = origion + rorVec;
            StreamGeometry streamGeometry = new();

            using (var ctx = streamGeometry.Open())
            {
                ctx.BeginFigure(origion, true, true);
                ctx.LineTo(leftTop, true, true);
                // The large-arc flag is needed past 180 degrees; otherwise ArcTo would take the
                // shorter way round.
                ctx.ArcTo(endPoint
                    , new Size(PieGrid.Width / 2, PieGrid.Height / 2)
                    , 0, AnimationAngle > 180, SweepDirection.Clockwise, true, true);
            }
            Clip = streamGeometry;
            if (this.Visibility == Visibility.Collapsed)
                Visibility = Visibility.Visible;
            
        }

        private double AnimationAngle
        {
            get { return (double)GetValue(AnimationAngleProperty); }
            set { SetValue(AnimationAngleProperty, value); }
        }

        private static void SetClipFromAngle(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The metadata callback gets only the sender, so it casts it and forwards to the
            // instance method.
            PieChart chart = (PieChart)sender;
            chart.SetClipFromAngle(e);
        }
    }
}

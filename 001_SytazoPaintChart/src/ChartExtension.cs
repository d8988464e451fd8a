/*
 * Gathers helpers for the 3D chart: an attached Point3D position for Visual3D models, 2D and 3D
 * vector rotation, chart-type tests, and conversions from brushes to materials and to darker or
 * lighter brushes. Its main path turns a table into a chart. ToChartElement checks the table size
 * and calls TableToChartData, which reads either the selected cell block (when CanCellsToChart
 * accepts it) or the whole table with a header into series and legends; the result goes into a
 * centered 700 by 500 ChartElement. The mesh helpers add textured front, back and side faces
 * between paired point lists to a Helix MeshBuilder, and the save-info converters map chart data
 * and legends to and from stored text.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Table;
using Sytazo.Storage.Standard;
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Brush = System.Windows.Media.Brush;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;
using SaveBrush = Sytazo.Storage.Standard.Brush;
using Size = System.Windows.Size;
using Rect = System.Windows.Rect;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 扩展方法
    /// </summary>
    public static class ChartExtension
    {
        /// <summary>
        /// 设置附加属性
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.RegisterAttached(
                "Position",
                typeof(Point3D),
                typeof(ChartExtension),
                new PropertyMetadata(default(Point3D)));

        /// <summary>
        /// 设置三维模型的位置属性
        /// </summary>
        /// <param name="model">模型</param>
        /// <param name="position">坐标</param>
        public static void SetPositionProperty(this Visual3D model, Point3D position)
        {
            // Only the setter checks for null. The value is kept in the model's own property
            // store, so each Visual3D carries its own position.
            if (model == null)
            {
                throw new ArgumentNullException("Model不能为Null");
            }

            model.SetValue(PositionProperty, position);
        }

        /// <summary>
        /// 获取三维模型的坐标属性
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static Point3D? GetPositionProperty(this Visual3D model)
        {
            // For a model that was never set, GetValue yields the registered default Point3D with
            // all coordinates zero, so the result is that point and not null.
            return (Point3D?)model.GetValue(PositionProperty);
        }

        /// <summary>
        /// 获取向量旋转变换后的向量
        /// </summary>
        /// <param name="src">源向量</param>
        /// <param name="origin">旋转轴向量</param>
        /// <param name="angle">旋转角度</param>
        /// <returns></returns>
        public static Vector3D GetRotatedVector3D(this Vector3D src, Vector3D origin, double angle)
        {
            // The axis-angle quaternion, with the angle in degrees as WPF's Quaternion expects, is
            // applied to an identity matrix. Multiplying a Vector3D by it applies only the
            // rotation, since vectors ignore translation; for example, (1,0,0) rotated about
            // (0,0,1) by 90 gives about (0,1,0).
            var worldToModle = new Matrix3D();
            worldToModle.Rotate(new Quaternion(origin, angle));
            var v = Vector3D.Multiply(src, worldToModle);
            return v;
        }

        /// <summary>
        /// 判断是否为叠加图
        /// </summary>
        /// <param name="type">图表类型</param>
        /// <returns></returns>
        public static bool IsStack(this Charts type)
        {
            return type == Charts.StackHistogram || type == Charts.StackBar;
        }

        /// <summary>
        /// 判断是否为条形图
        /// </summary>
        /// <param name="type">图表类型</param>
        /// <returns></returns>
        public static bool IsBar(this Charts type)
        {
            // StackBar satisfies both IsStack and IsBar, so callers can test the two traits
            // independently.
            return type == Charts.Bar || type == Charts.StackBar;
        }

        /// <summary>
        /// 判断是否为饼图
        /// </summary>
        /// <param name="type">图表类型</param>
        /// <returns></returns>
        public static bool IsPie(this Charts type)
        {
            return type == Charts.Pie;
        }

        /// <summary>
        /// 获取旋转后的向量
        /// </summary>
        /// <param name="src">原始向量</param>
        /// <param name="rotation">角度</param>
        /// <returns></returns>
        public static Vector GetRotateVector(this Vector src, double rotation)
        {
            // Matrix.Rotate takes degrees, and applying the matrix to a Vector ignores
            // translation, so (1,0) rotated by 90 becomes about (0,1).
            var matrix = Matrix.Identity;
            matrix.Rotate(rotation);
            var vector = Vector.Multiply(src, matrix);
            return vector;
        }

        /// <summary>
        /// 将画刷转换为Helix材料
        /// </summary>
        /// <param name="brush"></param>
        /// <returns></returns>
        public static Material ToMaterial(this Brush brush)
        {
            // The three numbers are Helix's specular brightness (0.4), specular power (70) and
            // ambient level (150) for a material built on the brush.
            var mat = MaterialHelper.CreateMaterial(brush, 0.4, 70, 150);
            return mat;
        }

        /// <summary>
        /// 将表格转换为图表
        /// </summary>
        /// <param name="table"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public static ChartElement? ToChartElement(this TableElement table, ChartTypeInfo info)
        {
            // Anything smaller than 2 by 2 cannot hold a title column, a value column, a header
            // row and a data row, so it yields null.
            if (table.ColumnCount < 2 || table.RowCount < 2)
            {
                return null;
            }
            var dataAndLegend = TableToChartData(table);
            // An empty series list means neither an accepted selection nor a header layout was
            // found.
            if (dataAndLegend.Item1.Count < 1)
            {
                return null;
            }
            // A pie takes exactly one value per series. Only the first series is checked, because
            // the table loops give every series the same number of values.
            if (IsPie(info.Type) && dataAndLegend.Item1.First().Values.Count != 1)
            {
                return null;
            }
            // Line charts require at least two values per series.
            if (info.Type == Charts.Line && dataAndLegend.Item1.First().Values.Count < 2)
            {
                return null;
            }
            // The chart is centered on the slide that holds the table; on a 1280 by 720 slide its
            // top-left corner is (290, 110).
            var chartSize = new Size(700, 500);
            var slide = Slide.GetSlide(table);
            var chartPosition = new Point((slide.Width - chartSize.Width) / 2, (slide.Height - chartSize.Height) / 2);
            var chart = new ChartElement()
            {
                Bounds = new Rect(chartPosition, chartSize)
            };
            // Series and legends come from the table, and the colors come from the Pure1 material
            // set.
            chart.UpdateChart(dataAndLegend.Item1, info, MaterialService.GetMaterials(MaterialType.Pure1), dataAndLegend.Item2, null, true);
            return chart;
        }

        /// <summary>
        /// 将表格数据转换为图表数据
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private static (List<ChartData>, List<string>?) TableToChartData(TableElement table)
        {
            var data = new List<ChartData>();
            List<string>? legends = null;
            // The pattern reads an optional sign, digits, an optional point, an optional space and
            // more digits. Every part is optional, so the match always succeeds at the start of
            // the text: "12.5kg" gives 12.5, while text that begins with a letter gives an empty
            // match, fails TryParse and becomes 0.
            var r = new Regex(@"([+-]?)\d*[.]?[ ]?\d*");
            // An accepted selection takes priority over the header layout. Without either, the
            // result is an empty list with null legends.
            if (CanCellsToChart(table, table.SelectedCells))
            {
                var bound = table.SelectedCells.GetCellsIndexBound();
                // Rows run from bound.Top to bound.Bottom - 2. Each series title comes from column
                // bound.Left - 1 and its values from columns bound.Left to bound.Right - 2, inside
                // the block that CanCellsToChart verified.
                for (var i = bound.Top; i < bound.Bottom - 1; i++)
                {
                    var chartItem = new ChartData()
                    {
                        Title = table.TableCells[i][bound.Left - 1].Text
                    };
                    for (var j = bound.Left; j < bound.Right - 1; j++)
                    {
                        var cellValue = table.TableCells[i][j].Text;
                        var match = r.Match(cellValue);
                        // A cell that fails to parse counts as 0, so every series keeps the same
                        // number of values.
                        chartItem.Values.Add(match.Success && double.TryParse(match.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var value) ? value : 0);
                    }
                    data.Add(chartItem);
                }

                // Legends come from row bound.Top - 1, taking the cells whose Column lies strictly
                // between bound.Left and bound.Right.
                legends = table.TableCells[bound.Top - 1].Where(x => x.Column > bound.Left && x.Column < bound.Right)
                    .Select(x => x.Text).ToList();
            }
            else if (table.ContainHeader)
            {
                // Row 0 is the header and column 0 holds the series titles, so data starts at
                // index 1 in both directions.
                for (var i = 1; i < table.RowCount; i++)
                {
                    var chartItem = new ChartData()
                    {
                        Title = table.TableCells[i][0].Text,
                    };
                    for (var j = 1; j < table.ColumnCount; j++)
                    {
                        var cellValue = table.TableCells[i][j].Text;
                        var match = r.Match(cellValue);
                        chartItem.Values.Add(match.Success && double.TryParse(match.Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var value) ? value : 0);
                    }
                    data.Add(chartItem);
                }

                // Header cells after the first become the legends, one per value column.
                legends = table.TableCells[0].Where((x, i) => i > 0).Select(y => y.Text).ToList();
            }
            return (data, legends);
        }

        /// <summary>
        /// 判断单元格能否创建图表
        /// </summary>
        /// <param name="table"></param>
        /// <param name="cells"></param>
        /// <returns></returns>
        public static bool CanCellsToChart(TableElement table, List<TableCell> cells)
        {
            // Fewer than four selected cells cannot cover a 2 by 2 block.
            if (table.SelectedCells.Count < 4)
            {
                return false;
            }
            // The bound is taken from table.SelectedCells, while membership is tested against
            // cells. Every position from row bound.Top - 1 to bound.Bottom - 2 and from column
            // bound.Left - 1 to bound.Right - 2 must be present, so a selection with gaps is
            // refused.
            var bound = table.SelectedCells.GetCellsIndexBound();
            for (var i = bound.Left - 1; i < bound.Right - 1; i++)
            {
                for (var j = bound.Top - 1; j < bound.Bottom - 1; j++)
                {
                    // TableCells is indexed row first, so here j is the row and i the column.
                    var cell = table.TableCells[j][i];
                    if (!cells.Contains(cell))
                    {
                        return false;
                    }
                }
            }

            // Any merged cell, one spanning more than one row or column, makes the block unusable.
            return cells.All(x => x.RowSpan == 1 && x.ColumnSpan == 1);
        }

        /// <summary>
        /// 添加圆面
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="points"></param>
        /// <param name="length"></param>
        /// <param name="front"></param>
        public static void AddRoundFace(this MeshBuilder builder, List<Point3D> points, double length, bool front)
        {
            // The same point list serves both sides; front only chooses the triangle winding,
            // which decides which way the face points.
            if (front)
            {
                AddFrontFace(builder, points, length);
            }
            else
            {
                AddBackFace(builder, points, length);
            }
        }

        /// <summary>
        /// 添加正面圆面
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="points"></param>
        /// <param name="length"></param>
        private static void AddFrontFace(MeshBuilder builder, List<Point3D> points, double length)
        {
            // The list holds two edges end to end: the first half runs along one edge and the
            // second half comes back along the other, so point i pairs with point count - i - 1.
            // Each step joins pairs i and i + 1 with two triangles; for six points these are
            // (0,1,5), (5,1,4), (1,2,4) and (4,2,3). With an odd count the middle point is left
            // out.
            var count = points.Count;
            var num = count / 2;
            var start = 0d;
            for (var i = 0; i < num - 1; i++)
            {
                // U grows by the step's X distance divided by length, so the texture stretches in
                // proportion to width. V is 1 along the first edge and 0 along the second.
                var next = start + Math.Abs((points[i] - points[i + 1]).X / length);
                builder.AddTriangle(points[i], points[i + 1], points[count - i - 1], new System.Windows.Point(start, 1), new System.Windows.Point(next, 1), new System.Windows.Point(start, 0));
                builder.AddTriangle(points[count - i - 1], points[i + 1], points[count - i - 2], new System.Windows.Point(start, 0), new System.Windows.Point(next, 1), new System.Windows.Point(next, 0));
                start = next;
            }
        }

        /// <summary>
        /// 添加反面圆面
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="points"></param>
        /// <param name="length"></param>
        private static void AddBackFace(MeshBuilder builder, List<Point3D> points, double length)
        {
            // Uses the same pairing as AddFrontFace, but each triangle's vertex order is reversed
            // so the face is seen from the opposite side. Each step's U range is also swapped.
            var count = points.Count;
            var num = count / 2;
            var start = 0d;
            for (var i = 0; i < num - 1; i++)
            {
                var next = start + Math.Abs((points[i] - points[i + 1]).X / length);
                builder.AddTriangle(points[i], points[count - i - 1], points[i + 1], new System.Windows.Point(next, 1), new System.Windows.Point(start, 0), new System.Windows.Point(start, 1));
                builder.AddTriangle(points[count - i - 1], points[count - i - 2], points[i + 1], new System.Windows.Point(next, 0), new System.Windows.Point(start, 0), new System.Windows.Point(start, 1));
                start = next;
            }
        }

        /// <summary>
        /// 添加圆面侧面
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="points1"></param>
        /// <param name="points2"></param>
        /// <param name="length"></param>
        /// <param name="front"></param>
        public static void AddRoundSideFace(this MeshBuilder builder, List<Point3D> points1, List<Point3D> points2,
            double length, bool front)
        {
            // points1 and points2 are parallel rings; only points1.Count is read, so points2 needs
            // at least as many points. Each index joins the rings with a quad of two triangles,
            // and the last index wraps to 0 to close the loop.
            var count = points1.Count;
            var start = 0d;
            for (var i = 0; i < count; i++)
            {
                var next = i + 1 > count - 1 ? 0 : i + 1;
                // The U step uses half the X distance over length, half the rate used by the round
                // faces.
                var end = start + Math.Abs((points1[i] - points1[next]).X / length / 2);
                // The front and back branches list the same quad with opposite winding.
                if (front)
                {
                    builder.AddTriangle(points1[i], points2[i], points2[next],
                        new System.Windows.Point(start, 0), new System.Windows.Point(start, 1),
                        new System.Windows.Point(end, 1));
                    builder.AddTriangle(points1[i], points2[next], points1[next], new System.Windows.Point(start, 0),
                        new System.Windows.Point(end, 1), new System.Windows.Point(end, 0));
                }
                else
                {
                    builder.AddTriangle(points1[i], points2[next], points2[i], new System.Windows.Point(start, 0),
                        new System.Windows.Point(end, 1), new System.Windows.Point(start, 1));
                    builder.AddTriangle(points1[i], points1[next], points2[next], new System.Windows.Point(start, 0),
                        new System.Windows.Point(end, 0), new System.Windows.Point(end, 1));
                }

                start = end;
            }
        }

        /// <summary>
        /// 将ChartData转换为ChartDataSaveInfo
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="brush"></param>
        /// <param name="fontSize"></param>
        /// <returns></returns>
        public static List<ChartDataSaveInfo> ToChartDataSaveInfo(this List<ChartData> datas, SolidColorBrush brush, double fontSize)
        {
            // Numbers are written with the invariant culture so ToChartData reads them back the
            // same way on any locale. Every title and value text shares one brush and one font
            // size.
            return datas.Select(x => new ChartDataSaveInfo()
            {
                Title = new ChartTextSaveInfo()
                {
                    Text = x.Title,
                    Foreground = brush,
                    FontSize = fontSize
                },
                Values = x.Values.Select(y => new ChartTextSaveInfo()
                {
                    Text = y.ToString(CultureInfo.InvariantCulture),
                    Foreground = brush,
                    FontSize = fontSize
                }).ToList()
            }).ToList();
        }

        /// <summary>
        /// 将ChartDataSaveInfo转换为ChartData
        /// </summary>
        /// <param name="infos"></param>
        /// <returns></returns>
        public static List<ChartData> ToChartData(this List<ChartDataSaveInfo> infos)
        {
            // double.Parse throws on text that is not an invariant-culture number, so stored value
            // texts must use the format ToChartDataSaveInfo writes.
            return infos.Select(x => new ChartData()
            {
                Title = x.Title.Text,
                Values = x.Values.Select(y => double.Parse(y.Text, CultureInfo.InvariantCulture)).ToList()
            }).ToList();
        }

        /// <summary>
        /// 获取图例的保存信息
        /// </summary>
        /// <param name="legend"></param>
        /// <param name="legends"></param>
        /// <returns></returns>
        public static ChartLegendSaveInfo GetLegendSaveInfo(this ChartLegend legend, List<string>? legends = null)
        {
            var info = new ChartLegendSaveInfo();
            // The legend position is stored as its margin's left and top. Contents stays null when
            // no legend texts are passed.
            info.Location = new System.Windows.Point(legend.Margin.Left, legend.Margin.Top);
            info.Contents = legends?.Select(x => new ChartTextSaveInfo()
            {
                Text = x,
                Foreground = legend.TextForeground,
                FontSize = legend.TextFontSize
            })
                .ToList();
            // Both Hidden and Collapsed are stored as not visible.
            info.IsVisible = legend.Visibility == Visibility.Visible;
            info.Width = legend.Width;
            return info;
        }

        /// <summary>
        /// 获取深色画刷
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static SolidColorBrush GetDarkBrush(this System.Windows.Media.SolidColorBrush brush, float ratio)
        {
            // A fully transparent brush is returned as Transparent instead of being darkened.
            if (brush.Color.A == 0)
            {
                return System.Windows.Media.Brushes.Transparent;
            }
            // The color passes through System.Drawing so WinForms ControlPaint.Dark can shade it
            // by ratio, and is then converted back to a WPF color.
            var color = System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            color = System.Windows.Forms.ControlPaint.Dark(color, ratio);
            var result = new System.Windows.Media.SolidColorBrush(
                System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
            return result;
        }

        /// <summary>
        /// 获取浅色画刷
        /// </summary>
        /// <param name="brush"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static SolidColorBrush GetLightBrush(this System.Windows.Media.SolidColorBrush brush, float ratio)
        {
            // Unlike GetDarkBrush, there is no transparency check; the color is lightened through
            // ControlPaint.Light by ratio.
            var color = System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            color = System.Windows.Forms.ControlPaint.Light(color, ratio);
            var result = new System.Windows.Media.SolidColorBrush(
                System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
            return result;
        }
    }

}

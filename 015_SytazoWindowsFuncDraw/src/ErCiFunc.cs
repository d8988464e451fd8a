/*
 * Draws a quadratic y = A·x² + B·x + C whose shape the user changes by dragging an anchor on the
 * curve. Each position change during a drag recomputes the three factors so that the curve passes
 * through the anchor. It then rebuilds the delegate and the function string, resamples, and
 * animates the redraw. A completed drag clears the strokes and redraws them. The center-line
 * property draws or clears the axis of symmetry on the attached canvas, and the save-info methods
 * store and restore the factors.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Rationals;
using Brush = System.Windows.Media.Brush;

namespace Sytazo.Windows.FuncDraw;

public class ErCiFunc : AnchorFunc
{
    public double FactorA;
    public double FactorB;
    public double FactorC;
    private bool isCenterLineShow;

    [Obsolete("请使用ErCiFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas, double factorA, double factorB, double factorC)重载",true)]
    public ErCiFunc(Func<double, double> func, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas, double factorA,
        double factorB, double factorC)
        : base(func, mesh, anchor, attachCanvas)
    {
        InitFunc(anchor, factorA, factorB, factorC);
    }

    public ErCiFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas, double factorA,
        double factorB, double factorC)
        : base(funcString, mesh, anchor, attachCanvas)
    {
        InitFunc(anchor, factorA, factorB, factorC);
    }

    private void InitFunc(Anchor anchor, double factorA, double factorB, double factorC)
    {
        FunctionType = FunctionType.ErCi;
        FactorA = factorA;
        FactorB = factorB;
        FactorC = factorC;
        // Puts the anchor 100 samples past the middle of the curve, or at the middle sample itself
        // when that index would pass the end.
        Anchor.Position = AllPoints[AllPoints.Count / 2 + 100 > AllPoints.Count - 1 ? AllPoints.Count / 2 : AllPoints.Count / 2 + 100];
        anchor.OnPositionChanged += AnchorOnPositionChanged;
        Anchor.DragCompleted += AnchorOnDragCompleted;
    }

    //生成(x+k)^2+b类型的括号表达式
    public string GetBracketsExpression()
    {
        // Vertex-form terms: with A=1, B=2, C=3 this gives k=1 and b=(12-4)/4=2, so the result is
        // "(x+1)^2+2".
        double k = FactorB / 2 / FactorA;
        double b = (4 * FactorA * FactorC - Math.Pow(FactorB, 2)) / 4 / FactorA;
        // A negative number already prints its own minus sign, so a plus is added only for
        // positive values and zero.
        string seprator = k >= 0 ? "+" : string.Empty;
        string seprator1 = b >= 0 ? "+" : string.Empty;
        // Adding 0.0 turns a negative zero into positive zero, so the text shows "0" rather than
        // "-0".
        return $"(x{seprator}{k + 0.0})^2{seprator1}{b + 0.0}";
    }
    private void AnchorOnPositionChanged(Point point, Point point1)
    {
        // Position changes that do not come from a drag leave the factors untouched.
        if (IsDragging)
        {
            UpdateFactor(point1);
            Func = x => FactorA * Math.Pow(x, 2) + FactorB * x + FactorC;
            // Invariant formatting keeps the decimal point a dot whatever the culture, and the
            // brackets keep a negative B or C readable after the plus sign.
            FuncString = FormattableString.Invariant($"{FactorA:0.###############}*x^2+({FactorB:0.###############})*x+({FactorC:0.###############})");
            NeedShow = false;
            InitPoints();
            RenderInAnimation();
            RaiseFuncMoved();
        }
    }

    //画中线
    public bool IsCenterLineShow
    {
        get => isCenterLineShow;
        set
        {
            isCenterLineShow = value;
            if (value)
            {
                ShowCenterLine();
            }
            else
            {
                // Turning the line off clears every shape on the attached container, not only the
                // center line.
                AttachingContainer.ClearShapes();
            }
        }
    }

    /// <summary>
    /// Converts the axis x = -B/2A from graph units to pixels, with the origin at the board center;
    /// A=1, B=-4 gives x=2, which with scale 1, cell width 20 and board width 400 lands at
    /// 2·20+200=240.
    /// </summary>
    private void ShowCenterLine()
    {
        //中线公式:x=-b/2a
        double centerX = -FactorB /2 / FactorA / Mesh.GraduationTagScale * Mesh.BasicSize.Width + BoardSize.Width / 2;
        LineGeometry geometry = new LineGeometry(new Point(centerX,0), new Point(centerX,BoardSize.Height));
        AttachingContainer.AttachShapes(geometry);
    }

    private void AnchorOnDragCompleted(object sender, DragCompletedEventArgs dragCompletedEventArgs)
    {
        Strokes.Clear();
        Redraw();
    }
    private void UpdateFactor(Point point)
    {
        // Converts the pixel point to graph units, which is the inverse of the center-line
        // mapping, with Y flipped because screen Y grows downward.
        var actual = new Point((point.X - BoardSize.Width / 2) /Mesh.BasicSize.Width * Mesh.GraduationTagScale,
                    (BoardSize.Height / 2 - point.Y) / Mesh.BasicSize.Height * Mesh.GraduationTagScale);
        // The new A is (y - vertexY)/(x - axisX)², since b equals -(x + B/2A)². Scaling B by the
        // same ratio keeps the axis, and C is chosen so the curve hits the point, which leaves the
        // vertex fixed; y=x² dragged to (2,8) becomes y=2x².
        var a2 = ((4 * FactorA * FactorC - Math.Pow(FactorB, 2)) / (4 * FactorA) - actual.Y);
        var b = -(Math.Pow(FactorB, 2) / (4 * Math.Pow(FactorA,2))+ Math.Pow(actual.X, 2) + FactorB * actual.X / FactorA);
        var a = a2 / b;
        var b2 = FactorB / FactorA * a;
        var c = actual.Y - a * Math.Pow(actual.X, 2) - FactorB / FactorA * actual.X * a;
        FactorA = a;
        FactorB = b2;
        FactorC = c;
    }
    
    public override FuncSaveInfo GetSaveInfo()
    {
        var info = new ErCiFuncSaveInfo
        {
            FunctionString = FuncString,
            FactorA = FactorA,
            FactorB = FactorB,
            FactorC = FactorC,
            FunctionType = FunctionType.ErCi
        };
        return info;
    }
    protected override void SetCreateFunctionSaveInfo(FuncSaveInfo saveInfo)
    {
        var info = saveInfo as ErCiFuncSaveInfo;
        if (info == null)
        {
            // Any save info that is not the quadratic kind is rejected.
            throw new ArgumentException("saveinfo type match error");
        }

        FactorA = info.FactorA;
        FactorB = info.FactorB;
        FactorC = info.FactorC;
        // The delegate reads the fields when called, so later factor changes reach it.
        Func = x => FactorA * Math.Pow(x, 2) + FactorB * x + FactorC;
    }
}

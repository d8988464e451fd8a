/*
 * Extension methods that place elements on a Slide: centring, tiling into an equal grid, and
 * scaling or rotating a main element while every other element follows by the same delta. They
 * also convert between ink attribute values and InkBoardSettings. Layout works on rotated bounds,
 * where Rotation is snapped to the nearest 90° and the rect goes through Rotate(90) for odd
 * multiples of 90°. Computed rects are then mapped back to element Bounds the same way. For undo,
 * a TransformElementsOperation.Builder records the source before any bounds change and the target
 * after, and the result is inserted into the UndoRedoProvider of the Board that is the slide's
 * Parent.
 */
using Sytazo.Documents;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;
using Sytazo.Paint.Settings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    public static class PhotoShowsBoardExtensions
    {
        /// <summary>
        /// 创建驱动 <paramref name="board"/> 的图片展示代理，模式取该画板的 <see cref="PhotoShowsModes"/>
        /// </summary>
        public static IPhotoShowsBoardProxy CreatePhotoShowsBoardProxy(this Board board) =>
            new PhotoShowsBoardProxy { Board = board, Modes = PhotoShowsModes.FromBoard(board) };

        /// <summary>
        /// 添加元素到画板中间，并且可以选择性地添加撤销步骤。
        /// </summary>
        public static void AddElementToCenter(this Slide slide, IEnumerable<Element> elements, bool withUndoRedo = false, Stretch stretch = Stretch.None)
        {
            slide.TryUnselect();
            // Materialising the sequence once means the elements that are fitted and added are the
            // same instances later handed to AddElementsOperation.
            elements = elements as IReadOnlyList<Element> ?? elements.ToList();
            foreach (var element in elements)
            {
                // Called without undo, so no per-element transform step is recorded. With the None
                // default each element keeps its size and is centred against slide.Width/Height.
                slide.FitElementToCenter(element, stretch: stretch);
                slide.Add(element);
            }

            if (withUndoRedo)
            {
                // Throws InvalidOperationException when the slide is not on a Board or the Board
                // has no UndoRedoProvider, after the elements have already been added.
                slide.FindUndoRedoProvider().Insert(new AddElementsOperation(slide, elements));
            }
        }

        /// <summary>
        /// 添加元素到画板格子正中央，并且可以选择性地添加撤销步骤。
        /// </summary>
        public static void AddElementToGrid(this Slide slide, IEnumerable<Element> elements, bool withUndoRedo = false, Stretch stretch = Stretch.Uniform)
        {
            slide.AddOrAppendElementToGrid(elements, false, withUndoRedo, stretch);
        }

        /// <summary>
        /// 新增元素到画板格子正中央，并且可以选择性地添加撤销步骤。
        /// </summary>
        public static void AppendElementToGrid(this Slide slide, IEnumerable<Element> elements, bool withUndoRedo = false, Stretch stretch = Stretch.Uniform)
        {
            slide.AddOrAppendElementToGrid(elements, true, withUndoRedo, stretch);
        }

        /// <summary>
        /// 添加元素到画板格子正中央，并且可以选择性地添加撤销步骤，或追加到后面。
        /// </summary>
        /// <param name="isAppend">是否在原来的基础上添加，还是重新让每个格子都放元素</param>
        private static void AddOrAppendElementToGrid(this Slide slide, IEnumerable<Element> elements, bool isAppend, bool withUndoRedo = false, Stretch stretch = Stretch.None)
        {
            slide.TryUnselect();
            var enumerable = elements as IReadOnlyList<Element> ?? elements.ToList();
            // In append mode the existing elements take the first cells and are laid out again.
            // Otherwise oldCount is 0, so only the new elements are tiled and existing ones are
            // left where they are.
            var oldCount = isAppend ? slide.Elements.Count : 0;
            // total must be at least 1. An empty input on an empty slide, or in non-append mode,
            // makes SplitToGrid throw ArgumentOutOfRangeException.
            var total = oldCount + enumerable.Count;
            var grids = SplitToGrid(new Rect(0, 0, slide.ActualWidth, slide.ActualHeight), total);
            var builder = new TransformElementsOperation.Builder(slide);
            // The source is recorded over all slide elements before any Bounds change, so the
            // transform operation can capture the re-laid-out existing elements too.
            builder.RecordSource(slide.Elements);

            for (var i = 0; i < total; i++)
            {
                // Example: 2 existing and 3 new gives total 5 and a 3×2 grid. Cells 0–1 take
                // slide.Elements[0..1] and cells 2–4 take enumerable[0..2].
                var element = i < oldCount ? slide.Elements[i] : enumerable[i - oldCount];
                var gridBounds = grids[i];
                // A null element just gets its cell. Fill takes the whole cell, and Uniform fits
                // the rotated size inside it. Any other value, including this method's None
                // default, throws NotSupportedException.
                var desiredElementVirtualBounds = element switch
                {
                    null => gridBounds,
                    _ => stretch switch
                    {
                        Stretch.Fill => gridBounds,
                        Stretch.Uniform => CalculateStretchSizeInCenter(gridBounds, GetElementRotatedBounds(element).Size, stretch),
                        _ => throw new NotSupportedException("暂不支持除 Fill/Uniform 之外的其他拉伸方式。"),
                    },
                };
                // The rect is computed in rotated space, so it is mapped back before being
                // assigned to Bounds.
                if (element != null) { element.Bounds = GetDesiredBoundsByExpectedRotatedBounds(element, desiredElementVirtualBounds); }
                // Existing elements are already on the slide, so only the ones from the input are
                // added.
                if (i >= oldCount) { slide.Add(element); }
            }

            // The target is recorded after every Bounds assignment, so the single transform
            // operation spans the whole layout.
            var operation = builder.RecordTarget();

            if (withUndoRedo)
            {
                // The layout change and the additions are combined into one undo step.
                slide.FindUndoRedoProvider().Insert(new CombinationOperation(operation, new AddElementsOperation(slide, enumerable)));
            }
        }

        /// <summary>
        /// 返回所有元素适合到画板格子中央的位置。
        /// </summary>
        public static Rect[] GetElementBoundsToFitToGrid(this Slide slide, IList<Element> elements, Stretch stretch = Stretch.Uniform)
        {
            // An empty list makes SplitToGrid throw. Unlike AddOrAppendElementToGrid, the rects
            // returned are rotated-space rects that are not mapped back through the element's
            // rotation, and nothing is mutated.
            var total = elements.Count;
            var grids = SplitToGrid(new Rect(0, 0, slide.ActualWidth, slide.ActualHeight), total);
            var boundsToReturn = new Rect[total];

            for (var i = 0; i < total; i++)
            {
                var element = elements[i];
                var gridBounds = grids[i];
                var desiredBoundsToReturn = element switch
                {
                    null => gridBounds,
                    _ => stretch switch
                    {
                        Stretch.Fill => gridBounds,
                        Stretch.Uniform => CalculateStretchSizeInCenter(gridBounds, GetElementRotatedBounds(element).Size, stretch),
                        _ => throw new NotSupportedException("暂不支持除 Fill/Uniform 之外的其他拉伸方式。"),
                    },
                };
                boundsToReturn[i] = desiredBoundsToReturn;
            }

            return boundsToReturn;
        }

        /// <summary>
        /// 将元素适合到画板中央的位置。
        /// </summary>
        public static void FitElementToCenter(this Slide slide, Element element, bool withUndoRedo = false, Stretch stretch = Stretch.None)
        {
            // The source must be recorded before Bounds is changed. The operation is only built
            // when undo is requested.
            var builder = new TransformElementsOperation.Builder(slide);
            builder.RecordSource(new[] { element });
            element.Bounds = slide.GetElementBoundsToFitInCenter(element, stretch);

            if (withUndoRedo)
            {
                var operation = builder.RecordTarget();
                slide.FindUndoRedoProvider().Insert(operation);
            }
        }

        /// <summary>
        /// 返回元素适合到画板中央的位置。
        /// </summary>
        public static Rect GetElementBoundsToFitInCenter(this Slide slide, Element element, Stretch stretch = Stretch.None)
        {
            var virtualBounds = slide.GetElementVirtualBoundsToFitInCenter(element, stretch);
            // The virtual rect is in rotated space, so it is converted to the Bounds the element
            // needs under its own rotation.
            return GetDesiredBoundsByExpectedRotatedBounds(element, virtualBounds);
        }

        /// <summary>
        /// 返回元素适合到画板中央时，按当前旋转状态计算的边界。
        /// </summary>
        public static Rect GetElementVirtualBoundsToFitInCenter(this Slide slide, Element element, Stretch stretch = Stretch.None)
        {
            var elementRotatedBounds = GetElementRotatedBounds(element);
            // Uses slide.Width/Height here, while the grid methods use ActualWidth/ActualHeight.
            return PhotoShowsBoardExtensions.CalculateStretchSizeInCenter(new Rect(0, 0, slide.Width, slide.Height), elementRotatedBounds.Size, stretch);
        }

        /// <summary>
        /// 以画板中心为基准在边界限制内缩放指定元素，其他所有的元素也跟随进行同样的变换。
        /// </summary>
        public static PhotoTransformState ScaleElementByTransformInSlideCenterWithBoundsLimits(this Slide slide, Element element, double scale, bool usingAnimation = false)
        {
            // Snaps to the nearest quarter turn: a Rotation of 100 gives round(1.11)·90 = 90.
            var expectedRotation = Math.Round(element.Rotation / 90) * 90;
            var oldTransform = element.Transform;
            // Dividing by the current M11 turns the requested absolute scale into a relative
            // factor. For example, M11 = 2 and scale = 3 give 1.5. The factor is applied about the
            // slide centre with no requested translation, so the limits only recentre or clamp.
            var matrix = PhotoShowsBoardLimits.CalculateMatrixInLimits(slide, element, scale / element.Transform.M11, slide.ActualWidth / 2, slide.ActualHeight / 2, 0, 0);
            var newTransform = element.Transform * matrix;
            if (usingAnimation)
                ElementTransformAnimator.Get((Board)slide.Parent).Animate(element, expectedRotation, newTransform);
            else
                element.Transform = newTransform;
            // The delta is taken from the transforms themselves, not from the animated state, so
            // the other elements receive the final offset even while the main element is still
            // animating.
            var deltaMatrix = CalcDeltaTransform(oldTransform, newTransform);
            // Applying the same delta keeps every other element rigidly aligned with the main
            // element.
            foreach (var e in slide.Elements.Where(x => x != element))
            {
                var matrixOfOtherElement = e.Transform * deltaMatrix;
                if (usingAnimation)
                    ElementTransformAnimator.Get((Board)slide.Parent).Animate(e, e.Rotation, matrixOfOtherElement);
                else
                    e.Transform = matrixOfOtherElement;
            }

            // The state reflects the target transform even when an animation is still running.
            return PhotoTransformState.FromSlideUnits(slide, element, expectedRotation, newTransform);
        }

        /// <summary>
        /// Snaps the angle to a multiple of 90°, resets the main element's transform, and fits it
        /// uniformly to the slide centre. The other elements follow by the resulting delta; without
        /// a main element, the Identity state is returned.
        /// </summary>
        public static PhotoTransformState RotateElementInSlideCenterWithBoundsReset(this Slide slide, double rotation)
        {
            Element element = null;
            rotation = Math.Round(rotation / 90) * 90;
            // The lambda only runs when a main element exists, which is why element is checked for
            // null afterwards.
            slide.TransformMainElementWithAllOtherElementsFollowing(mainElement =>
            {
                element = mainElement;
                mainElement.Transform = Matrix.Identity;
                mainElement.Rotation = rotation;
                slide.FitElementToCenter(mainElement, stretch: Stretch.Uniform);
            });
            if (element == null) { return PhotoTransformState.Identity; }
            return PhotoTransformState.FromSlideUnits(slide, element, rotation, Matrix.Identity);
        }

        /// <summary>
        /// Does nothing when the slide has no PhotoShowMainElement.
        /// </summary>
        public static void TransformMainElementWithAllOtherElementsFollowing(this Slide slide, Action<Element> actionOfMainElement)
        {
            var element = slide.GetMainElement();
            if (element != null) { slide.TransformMainElementWithAllOtherElementsFollowing(element, actionOfMainElement); }
        }

        /// <summary>
        /// The old state must be recorded before the action runs. The delta between before and
        /// after is right-multiplied onto every other element's transform.
        /// </summary>
        public static void TransformMainElementWithAllOtherElementsFollowing(this Slide slide, Element mainElement, Action<Element> actionOfMainElement)
        {
            var calculator = new ElementTransformDeltaCalculator(mainElement, false);
            calculator.RecordOldState();
            actionOfMainElement(mainElement);
            var deltaMatrix = calculator.RecordNewStateAndCalculateTransformFromTheOld();
            foreach (var e in slide.Elements.Where(x => x != mainElement)) { e.Transform = e.Transform * deltaMatrix; }
        }

        /// <summary>
        /// 计算出长宽比相同的两个矩形之间的缩放比例。给定值为 2，则表示 targetRect 的大小是 sourceRect 的两倍。
        /// </summary>
        public static double CalcScaleBetweenTwoSameRatioRects(Rect sourceRect, Rect targetRect)
        {
            // Compares diagonal lengths. For rects with the same aspect ratio this equals the
            // width ratio, so 100×50 to 200×100 gives 2. A zero-size source divides by zero and
            // yields Infinity or NaN rather than throwing.
            var sourceDiagonalVector = sourceRect.BottomRight - sourceRect.TopLeft;
            var targetDiagonalVector = targetRect.BottomRight - targetRect.TopLeft;
            var scale = targetDiagonalVector.Length / sourceDiagonalVector.Length;
            return scale;
        }

        /// <summary>
        /// 将单元素缩放矩阵的原点从元素转换为画板，使元素在缩放矩阵下进行缩放。
        /// </summary>
        public static Matrix FixMatrixOriginFromElementToSlide(Element element, Matrix matrix)
        {
            // Matrix is a struct, so the caller's matrix is not changed. Appending a (1−s)·(X, Y)
            // translation to a uniform scale s about (0, 0) gives a scale about the element's
            // rotated top-left. For s = 2 and X = 100, the extra X shift is −100.
            var scale = matrix.M11;
            var elementBounds = GetElementRotatedBounds(element);
            matrix.Translate((1 - scale) * elementBounds.X, (1 - scale) * elementBounds.Y);
            return matrix;
        }

        /// <summary>
        /// 将单元素缩放矩阵的原点从画板转换为元素，使元素在缩放矩阵下进行缩放。
        /// </summary>
        public static Matrix FixMatrixOriginFromSlideToElement(Element element, Matrix matrix)
        {
            var scale = matrix.M11;
            var elementBounds = GetElementRotatedBounds(element);
            // Appends the opposite translation, (s−1)·(X, Y), cancelling the shift added by
            // FixMatrixOriginFromElementToSlide for the same scale and bounds.
            matrix.Translate((scale - 1) * elementBounds.X, (scale - 1) * elementBounds.Y);
            return matrix;
        }

        /// <summary>
        /// 获取元素的当前旋转状态下的边界，当元素旋转了 90°/270° 时，返回 Width 和 Height 交换后的边界。
        /// </summary>
        public static Rect GetElementRotatedBounds(Element element)
        {
            // Example: 275 snaps to 270, and 270 % 180 = 90, so the rect is rotated. A negative
            // angle such as −90 also gives a non-zero remainder.
            var rotation = Math.Round(element.Rotation / 90) * 90;
            var is90Degree = rotation % 180 != 0;
            var bounds = element.Bounds;
            return is90Degree ? bounds.Rotate(90) : bounds;
        }

        /// <summary>
        /// 根据期望的旋转后的边界，获取元素的实际边界。当元素旋转了 90°/270° 时，返回 Width 和 Height 交换后的边界。
        /// </summary>
        private static Rect GetDesiredBoundsByExpectedRotatedBounds(Element element, Rect expectedBounds)
        {
            // The expected rect is validated before conversion; the conversion itself uses the
            // same quarter-turn test as GetElementRotatedBounds.
            ArgumentVerifier.BoundsIsNotEmptyNaNOrInfinity(expectedBounds, nameof(expectedBounds));
            var rotation = Math.Round(element.Rotation / 90) * 90;
            var is90Degree = rotation % 180 != 0;
            var bounds = expectedBounds;
            return is90Degree ? bounds.Rotate(90) : bounds;
        }

        private static IUndoRedoProvider FindUndoRedoProvider(this Slide slide)
        {
            if (slide.Parent is not Board board) { throw new InvalidOperationException("如需添加撤消恢复功能，Slide 必须已在 Board 上。"); }
            return board.UndoRedoProvider ?? throw new InvalidOperationException("如需添加撤消恢复功能，Slide 所在的 Board 必须已初始化 UndoRedoProvider 属性。");
        }

        /// <summary>
        /// 将 bounds 的大小均分成 count 个格子，从左上到右下列出各个格子的大小。
        /// </summary>
        /// <remarks>
        /// <![CDATA[
        /// 如 bounds 为 (0, 0, 1600, 900)，count 为 4，那么输出：
        /// 0. (0, 0, 800, 450)
        /// 1. (800, 0, 800, 450)
        /// 2. (0, 450, 800, 450)
        /// 3. (800, 450, 800, 450)
        /// ]]>
        /// </remarks>
        public static Rect[] SplitToGrid(this Rect bounds, int count)
        {
            if (count <= 0) { throw new ArgumentOutOfRangeException(nameof(count), "划分的格子数必须是正整数。"); }
            // Columns = ceil(√count) and rows = ceil(count / columns). For count 5 that gives 3
            // columns and 2 rows, so cells are a third of the width and half the height.
            var horizontalCount = Math.Ceiling(Math.Sqrt(count));
            var verticalCount = Math.Ceiling(count / horizontalCount);
            var gridBounds = new Rect[count];
            var startX = bounds.Left;
            var startY = bounds.Top;
            var incrementX = bounds.Width / horizontalCount;
            var incrementY = bounds.Height / verticalCount;
            for (var y = 0; y < verticalCount; y++)
            {
                for (var x = 0; x < horizontalCount; x++)
                {
                    var index = (int)(y * horizontalCount + x);
                    // Positions past count in the last row are skipped. With 5 cells, the sixth
                    // slot stays empty while the other cells keep their full size.
                    if (index >= count) { continue; }

                    gridBounds[index] = new Rect(startX + incrementX * x, startY + incrementY * y, incrementX, incrementY);
                }
            }
            return gridBounds;
        }

        /// <summary>
        /// For Uniform with bounds 1600×900 and a size of 400×400, 1.78 ≥ 1, so the height limits
        /// the result: (350, 0, 900, 900). UniformToFill instead covers the bounds: (0, −350, 1600,
        /// 1600).
        /// </summary>
        private static Rect CalculateStretchSizeInCenter(Rect bounds, Size oldSize, Stretch stretch)
        {
            ArgumentVerifier.BoundsIsNotEmptyNaNOrInfinity(bounds, nameof(bounds));
            ArgumentVerifier.SizeIsNotEmptyNaNOrInfinity(oldSize, nameof(oldSize));
            switch (stretch)
            {
                case Stretch.Fill:
                    return bounds;
                case Stretch.Uniform:
                    return bounds.Width / bounds.Height >= oldSize.Width / oldSize.Height ?
                        new Rect(bounds.Left + (bounds.Width - bounds.Height * oldSize.Width / oldSize.Height) / 2, bounds.Top, bounds.Height * oldSize.Width / oldSize.Height, bounds.Height) :
                        new Rect(bounds.Left, bounds.Top + (bounds.Height - bounds.Width * oldSize.Height / oldSize.Width) / 2, bounds.Width, bounds.Width * oldSize.Height / oldSize.Width);
                case Stretch.UniformToFill:
                    return bounds.Width / bounds.Height >= oldSize.Width / oldSize.Height ?
                        new Rect(bounds.Left, bounds.Top + (bounds.Height - bounds.Width * oldSize.Height / oldSize.Width) / 2, bounds.Width, bounds.Width * oldSize.Height / oldSize.Width) :
                        new Rect(bounds.Left + (bounds.Width - bounds.Height * oldSize.Width / oldSize.Height) / 2, bounds.Top, bounds.Height * oldSize.Width / oldSize.Height, bounds.Height);
                default:
                    // None and any other value keep the original size. The centring offset uses
                    // only the bounds' width and height, not Left/Top; the caller that reaches
                    // this path passes bounds at the origin.
                    return new Rect((bounds.Width - oldSize.Width) / 2, (bounds.Height - oldSize.Height) / 2, oldSize.Width, oldSize.Height);
            }
        }

        /// <summary>
        /// Returns D with old·D = new, since WPF matrices compose left to right. Right-multiplying
        /// D onto another transform moves that element exactly as the main element moved. A
        /// non-invertible old transform makes Invert throw InvalidOperationException.
        /// </summary>
        public static Matrix CalcDeltaTransform(Matrix oldTransform, Matrix newTransform)
        {
            var t1 = oldTransform;
            var t2 = newTransform;
            t1.Invert();
            return t1 * t2;
        }

        /// <summary>
        /// 将 InkAttributes 转换为等价的 BoardSettings。
        /// </summary>
        /// <param name="board">白板对象</param>
        /// <param name="color">颜色字符串描述，比如"#FF, 255, 0, 0"、"#FFFF0000"</param>
        /// <param name="width">笔宽度</param>
        public static InkBoardSettings InkAttributesToBoardSettings(this Board board, string color, int width)
        {
            // Color text goes through the WPF Color converter, which throws for an unparseable
            // string. Unlike the overload below, InkScale is not set here.
            var boardSettings = new InkBoardSettings
            {
                Board = board,
                InkColor = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromString(color),
                InkThickness = width,
            };
            return boardSettings;
        }

        /// <summary>
        /// 将 InkAttributes 转换为等价的 BoardSettings。
        /// </summary>
        /// <param name="board">白板对象</param>
        /// <param name="inkAttributes">画笔属性</param>
        public static InkBoardSettings InkAttributesToBoardSettings(Board board, InkAttributesInfo inkAttributes)
        {
            // InkScale comes from the main photo's current scale, so ink thickness can relate to
            // the zoomed photo.
            var boardSettings = new InkBoardSettings
            {
                Board = board,
                InkColor = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromString(inkAttributes.Color),
                InkThickness = inkAttributes.Width,
                InkScale = GetPhotoScaleRatio(board),
            };
            return boardSettings;
        }

        /// <summary>
        /// 将 BoardSettings 转换为等价的 InkAttributes。
        /// </summary>
        /// <param name="board">白板对象</param>
        /// <param name="inkSettings">画笔设置</param>
        public static InkAttributesInfo BoardSettingsToInkAttributes(this Board board, InkBoardSettings inkSettings)
        {
            // Invariant-culture ToString gives the #AARRGGBB form. Math.Round uses banker's
            // rounding, so a thickness of 2.5 becomes 2.
            var inkAttributesInfo = new InkAttributesInfo
            {
                Color = inkSettings.InkColor.ToString(CultureInfo.InvariantCulture),
                Width = (int)Math.Round(inkSettings.InkThickness),
            };
            return inkAttributesInfo;
        }

        /// <summary>
        /// 获取白板上图片的缩放比例。
        /// </summary>
        /// <param name="board">白板对象</param>
        /// <returns>图片的缩放比例。</returns>
        private static double GetPhotoScaleRatio(Board board)
        {
            // The first slide always reports a scale of 1. Otherwise the main element's M11 is
            // used, or 1 when there is none.
            if (board.GetSlideIndex(board.CurrentSlide) == 0) { return 1; }
            var mainElement = board.CurrentSlide.GetMainElement();
            if (mainElement == null) { return 1; }
            return mainElement.Transform.M11;
        }

        /// <summary>
        /// Returns the first PhotoShowMainElement in element order, or null.
        /// </summary>
        public static PhotoShowMainElement GetMainElement(this Slide slide) =>
            slide.Elements.OfType<PhotoShowMainElement>().FirstOrDefault();
    }
}

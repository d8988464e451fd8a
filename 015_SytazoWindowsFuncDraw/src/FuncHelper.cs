/*
 * Locates roots of functions on a coordinate range: GetCrossPointsOnAxisX samples the range in
 * steps a twentieth of a pixel wide, lets HasPossibleZeroPoint screen each pair of neighbouring
 * samples, and refines each candidate with NewtonRaphsonMethod, which first trims the slice to
 * where the function is defined via GetValidRange. GetCrossPointsOfFuncs runs this on the
 * difference of two functions, and HasInfinitePoint runs the same screen and refinement on the
 * reciprocal to find poles. GetPixValue supplies the scale, and Equals, Contains and Remove
 * compare points within Unit on each axis.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows;

namespace Sytazo.Windows.FuncDraw;

public static class FuncHelper
{
		#region 求Func交点

		/// <summary>
		/// 求两个Func的交点
		/// </summary>
		/// <param name="func1">函数1</param>
		/// <param name="func2">函数2</param>
		/// <param name="funcMesh"></param>
		/// <param name="leftX">坐标系内的左边界</param>
		/// <param name="rightX">坐标系内的右边界</param>
		/// <returns>交点集合</returns>
		public static List<Point> GetCrossPointsOfFuncs(RichFunc func1, RichFunc func2, FuncMesh funcMesh, double leftX, double rightX)
		{
			GetPixValue(funcMesh);
			var points = new List<Point>();
			// A range with leftX above rightX yields an empty list; equal bounds reach the scan,
			// which then takes no samples.
			if (leftX > rightX) return points;
			// Roots of func1 minus func2 are the crossings, and the difference of the derivatives
			// serves as its derivative for the Newton steps; the X values that come back are
			// already in pixels.
			var crossPoints = GetCrossPointsOnAxisX(p => func1.Expression.Func(p) - func2.Expression.Func(p), p => func1.Expression.DerivativeFunc(p) - func2.Expression.DerivativeFunc(p), funcMesh, leftX, rightX);
			// Each pixel X is turned back into a coordinate so func1 can be evaluated there, and
			// that value is mapped to a pixel Y, giving the crossing in board pixels.
			points.AddRange(crossPoints.Select(point => new Point(point.X, CoordinateToPixelConverter.ConvertY(func1.Func(PixelToCoordinateConverter.ConvertX(point.X, funcMesh)), funcMesh))));
			return points;
		}

		/// <summary>
		/// 获取函数和X轴的交点
		/// </summary>
		/// <param name="func"></param>
		/// <param name="dFunc">导函数</param>
		/// <param name="funcMesh"></param>
		/// <param name="leftX">坐标系内的左边界</param>
		/// <param name="rightX">坐标系内的右边界</param>
		/// <returns>交点集合</returns>
		public static List<Point> GetCrossPointsOnAxisX(Func<double, double> func, Func<double, double> dFunc, FuncMesh funcMesh, double leftX, double rightX)
		{
			var points = new List<Point>();
			if (leftX > rightX) return points;
			// With 0.01 coordinate units per pixel, the range is sampled every 0.0005.
			var subUnit = GetPixValue(funcMesh) * 0.05;//切割点单元长
			// Null on the first pass, so the first sample only seeds the pair; rightX itself is
			// never sampled because the loop needs x < rightX.
			Point? leftCutPoint = null; //判断异号所用的左边界点

			var x = leftX;
			while (x < rightX)
			{
				var rightCutPoint = new Point(x, func(x));
				if (leftCutPoint != null && HasPossibleZeroPoint(func, dFunc, leftCutPoint.Value, rightCutPoint, funcMesh))
				{
					// The Newton search is confined to the slice between the previous and the
					// current sample; NaN means no root was accepted there.
					var root = NewtonRaphsonMethod(func, dFunc, leftCutPoint.Value.X, rightCutPoint.X);
					if (!double.IsNaN(root))
					{
						// Stores the root as a board pixel, with Y taken from func at the root,
						// which is near zero.
						var p = new Point(CoordinateToPixelConverter.ConvertX(root, funcMesh), CoordinateToPixelConverter.ConvertY(func(root), funcMesh));
						points.Add(p);
					}
				}

				leftCutPoint = rightCutPoint;
				x += subUnit;
			}

			return points;
		}

		/// <summary>
		/// Tolerance in coordinate units, applied to both values and slopes.
		/// </summary>
		private static bool NearCoordinateZero(double y)
		{
			return Math.Abs(y) < ZeroEpsilon;
		}
		/// <summary>
		/// True when a pixel distance is under Unit, a tenth of a pixel.
		/// </summary>
		private static Func<double, bool> NearPixelZero = y => Math.Abs(y) < Unit;
		/// <summary>
		/// Convergence tolerance for the Newton steps.
		/// </summary>
		private const double Epsilon =1E-06;//精度
		/// <summary>
		/// Also the tolerance in pixels for NearPixelZero and on each axis in Equals.
		/// </summary>
		private const double Unit = 0.1;//单位格-坐标系单位长度
		private const double ZeroEpsilon = 1E-03;//需要近似为0的精度
		/// <summary>
		/// 是否存在可能等于0的点
		/// </summary>
		/// <returns></returns>
		public static bool HasPossibleZeroPoint(Func<double, double> func, Func<double, double> dFunc,
			Point leftPoint, Point rightPoint, FuncMesh mesh)
		{
			// Reversed points report no root.
			if (leftPoint.X > rightPoint.X) return false;//这种情况中点不存在交点
			//先判断一个点的情况，直接编辑一个方程 0.001f作为当前X区间内的特定点，如果这个点可以近似被0整除，则应该被判断为有交点
			//这里的近似被0整除指当前点满足func(x) 近似 0 且 func'(x) 近似为0 则这个点需要被确保判断成与x轴有交点
			//所以在这里需要判断，如果左右点是近似为0的，则进入这种情况。在此种情况下，我们需要对当前区间随机取点多次，如果满足以上性质则应该为0

			//又或者是异号时
			if (NearCoordinateZero(leftPoint.Y) && NearCoordinateZero(rightPoint.Y))
			{
				// Entered only when both ends lie within ZeroEpsilon (0.001) of zero; the sign
				// test below is then never reached for this pair.
				var number = 10;
				// Seeded from the current millisecond, so repeated calls on the same slice can
				// draw different positions.
				Random r = new Random(DateTime.Now.Millisecond);
				var length = rightPoint.X - leftPoint.X;
				while (number > 0)
				{
					var pos = r.NextDouble() * length + leftPoint.X;
					// Returns true at the first sample where the value or slope is not near zero;
					// ten flat samples in a row mean the curve touches zero here, unless both ends
					// lie exactly on zero, as on y = 0 or two equal curves, which have no single root.
					if (NearCoordinateZero(func(pos)) && NearCoordinateZero(dFunc(pos))) number--;
					else
					{
						return true;
					}
				}

				return leftPoint.Y != 0 || rightPoint.Y != 0;
			}

			//两点异号
			if ((leftPoint.Y <= 0 && rightPoint.Y >= 0) || (leftPoint.Y >= 0 && rightPoint.Y <= 0))
			{
				// A sign change, counting an end that is exactly zero, is rejected when the jump
				// measured in LastGraduationTagValue units reaches BasicSize.Height / Unit; with
				// height 20 and tag value 1, a jump of 200 or more returns false.
				if (Math.Abs(rightPoint.Y - leftPoint.Y) / mesh.LastGraduationTagValue >= mesh.BasicSize.Height / Unit) return false;
				return true;
			}
			//过零点并且逼近于0时
			if (NearPixelZero(CoordinateToPixelConverter.ConvertY(leftPoint.Y, mesh) - CoordinateToPixelConverter.ConvertY(0, mesh))
				|| NearPixelZero(CoordinateToPixelConverter.ConvertY(rightPoint.Y, mesh) -CoordinateToPixelConverter.ConvertY(0, mesh)))
			{
				// No sign change, but one end lies within a tenth of a pixel of the axis row,
				// meaning |y| is below 0.1 times the units per pixel, e.g. under 0.001 at 0.01 per
				// pixel.
				return true;
			}
			return false;
		}

		/// <summary>
		/// 获取无穷交点
		/// </summary>
		/// <returns></returns>
		public static bool HasInfinitePoint(Func<double, double> func, Func<double, double> dFunc,
			Point leftPoint, Point rightPoint, FuncMesh mesh, out (double zeroPoint, double up, double down) infinitePoint)
		{
			//1 / func(x) 得到坐标系内的新点
			var leftPoint1 = new Point(leftPoint.X, 1 / leftPoint.Y);
			// Reciprocals of the sample values turn a pole of func into a zero; a sample value of
			// 0 gives an infinite reciprocal.
			var rightPoint2 = new Point(rightPoint.X, 1 / rightPoint.Y);
			// All three outputs stay NaN whenever false is returned.
			infinitePoint.up = double.NaN;
			infinitePoint.down = double.NaN;
			infinitePoint.zeroPoint = double.NaN;
			if (!HasPossibleZeroPoint(func, dFunc, leftPoint1, rightPoint2, mesh)) return false;
			//得到新函数g(x) = 1 / func(x) 
			var potentialZeroPoint = NewtonRaphsonMethod(p => 1 / func(p), p => (-dFunc(p)) / (func(p) * func(p)), leftPoint.X, rightPoint.X);

			//取得函数g(x) 的零点
			if (double.IsNaN(potentialZeroPoint)) return false;
			// The pole is where 1/func crosses zero in the slice, refined with the quotient-rule
			// derivative -f'/f².
			infinitePoint.zeroPoint = potentialZeroPoint;
			// Signs come from the samples on each side: for 1/x sampled at -0.1 and 0.1, up is
			// negative and down is positive infinity.
			infinitePoint.up = leftPoint.Y > 0 ? double.PositiveInfinity : double.NegativeInfinity;
			infinitePoint.down = rightPoint.Y > 0 ? double.PositiveInfinity : double.NegativeInfinity;
			return true;
		}


        /// <summary>
        /// 扩展Point使Point判等不用‘==’ 等于 '.Equals'
        /// </summary>
        /// <param name="points"></param>
        /// <param name="point"></param>
        public static void Remove(List<Point> points, Point point)
        {
            // Removes only the first point within Unit of the given one, not every match; inside
            // this class Equals(x, point) binds to the tolerant overload below.
            var sames = points.Where(x =>Equals(x, point));
            var enumerable = sames as Point[] ?? sames.ToArray();
            if (enumerable.Any()) points.Remove(enumerable.First());
        }

        public static bool Contains(List<Point> points, Point point)
        {
            return points.Any(x => Equals(x, point));
        }

        /// <summary>
        /// Both coordinates must differ by less than Unit (0.1), so (10, 10) and (10.05, 9.95)
        /// count as equal; the relation is not transitive.
        /// </summary>
        public static bool Equals(Point point1, Point point2)
        {
            return Math.Abs(point1.X - point2.X) < Unit && Math.Abs(point1.Y - point2.Y) < Unit;
        }
        #endregion

        #region 基本获取计算
        /// <summary>
        /// 获取单位长刻度指代的长度
        /// </summary>
        /// <param name="funcMesh"></param>
        /// <returns></returns>
        public static double GetPixValue(FuncMesh funcMesh)
        {
            // Gives coordinate units per pixel: the tag value step times the scale, over the tag
            // step and the cell width; value step 1, scale 1, tag step 5 and cell width 20 give
            // 0.01.
            return funcMesh.GraduationTagValueStep.Width * funcMesh.GraduationTagScale /
                   funcMesh.GraduationTagStep.Width / funcMesh.BasicSize.Width;
        }

		/// <summary>
		/// 牛顿迭代法 搜索范围[left, right]
		/// </summary>
		/// <param name="func">方程</param>
		/// <param name="dFunc">导方程</param>
		/// <param name="left">左边界</param>
		/// <param name="right">右边界</param>
		/// <returns></returns>
		public static double NewtonRaphsonMethod(Func<double, double> func, Func<double, double> dFunc, double left, double right)
		{
			// Bounds may be given in either order.
			if (left > right)
			{
				var temp = left;
				left = right;
				right = temp;
			}
			return NewtonRaphsonMethod(func, dFunc, left, right, Epsilon);
		}

		/// <summary>
		/// 牛顿迭代法 搜索范围[left, right]
		/// </summary>
		/// <param name="func">方程</param>
		/// <param name="dFunc">导方程</param>
		/// <param name="left">左边界</param>
		/// <param name="right">右边界</param>
		/// <param name="epsilon">精度</param>
		/// <returns></returns>
		public static double NewtonRaphsonMethod(Func<double, double> func, Func<double, double> dFunc, double left, double right, double epsilon)
		{
			// Narrows the slice to the first and last sampled points where func is not NaN; if
			// none is found the search fails at once.
			var (leftResult, rightResult) = GetValidRange(func ,left, right);
			if (double.IsNaN(leftResult) && double.IsNaN(rightResult)) return Double.NaN;
			left = leftResult;
			right = rightResult;

			// At most 30 iterations, starting from the midpoint of the narrowed range.
			var times = 30;
			var x0 = (left + right) / 2;
			var x1 = (x0 - func(x0) / dFunc(x0));
			var range = Math.Abs(x1 - x0);


			// Iterates may stray outside the range by the size of the first step; e.g. x² - 2 on
			// [1, 2] starts at 1.5, steps to 1.41667, allows [0.917, 2.083] and settles at
			// 1.41421.
			var leftMargin = left - range;
			var rightMargin = right + range;
			//如果超出搜索范围，视为失败
			while ((times > 0) && !double.IsNaN(x1)
			                   && x1 > leftMargin && x1 < rightMargin  
			                   && (Math.Abs(x1 - x0) > epsilon))
			{
				x0 = x1;
				x1 = (x0 - func(x0) / dFunc(x0));
				times--;
			}

			// Using up all 30 iterations counts as failure, even if the last step met the
			// tolerance.
			if (times <= 0)
			{
				return double.NaN;
			}
			
			// A NaN last step falls back to the previous iterate, which then passes the tolerance
			// test with a zero difference.
			if (double.IsNaN(x1) && !double.IsNaN(x0)) x1 = x0;
			// A root is accepted only strictly inside the narrowed range, so a root exactly on a
			// bound, or on a one-point range, returns NaN.
			if ((Math.Abs(x1 - x0) < epsilon) && x1 > left && x1 < right)
			{
				return x1;
			}

			return double.NaN;
		}

		/// <summary>
		/// 确定收搜边界
		/// </summary>
		/// <param name="left"></param>
		/// <param name="right"></param>
		/// <param name="subdivision">细分[left, right] 的份数</param>
		/// <returns></returns>
		private static (double leftBound, double rightBound) GetValidRange(Func<double, double> func, double left, double right, int subdivision = 10)
		{
			var result = (leftBound: double.NaN, rightBound: double.NaN);
			// The first defined sample fixes leftBound; each later one overwrites rightBound, so
			// the last defined sample wins.
			void SetResult(double x)
			{
				if (double.IsNaN(result.leftBound)) result.leftBound = x;
				else result.rightBound = x;
			}

			// Takes ten samples from left in steps of a tenth of the width and tests right
			// separately; infinite values count as defined, and only NaN is skipped.
			var division = (right - left) / subdivision;

			for (var i = 0; i < subdivision; i++)
			{
				var pos = left + i * division;
				if (!double.IsNaN(func(pos))) SetResult(pos);
			}

			if (!double.IsNaN(func(right))) SetResult(right);
			//如果找到一个点那就就是一个点
			if (!double.IsNaN(result.leftBound) && double.IsNaN(result.rightBound)) result.rightBound = result.leftBound;
			return result;
		}
		#endregion
}

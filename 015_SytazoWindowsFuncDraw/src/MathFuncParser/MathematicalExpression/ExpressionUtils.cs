/*
 * Builds the symbolic derivative of a System.Linq.Expressions tree as a new tree, treating every
 * parameter node as the variable and leaving the input untouched. The public entry dispatches on
 * node kind. Parameters become 1 and constants become 0. Negation and the four arithmetic
 * operators recurse through the sum, difference, product and quotient rules. Method calls go by
 * argument count to one- or two-argument rule sets matched on the method name. Replacement calls
 * are built against MathOptHelper methods looked up by name, and any node no rule handles ends in
 * NotImplementedException.
 */
using System;
using System.Linq.Expressions;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalFunction.MathOpt;
namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    /// <summary>
    /// 表达式工具类
    /// 求表达式的导数
    /// </summary>
    public  static class ExpressionUtils
    {
        /// <summary>
        /// These names are compared with the MethodInfo.Name of call nodes, and several are also
        /// passed to typeof(MathOptHelper).GetMethod, which by name alone needs exactly one
        /// MathOptHelper method with that name.
        /// </summary>
        private const string Abs = nameof(Abs); // 求绝对值
        private const string Ln = nameof(Ln); // 求自然对数
        private const string Sqrt = nameof(Sqrt); // 求开平方
        private const string Acos = nameof(Acos); // 求反余弦
        private const string Asin = nameof(Asin); // 求反正弦
        private const string Atan = nameof(Atan); // 求反正切
        private const string Cos = nameof(Cos); // 求余弦
        private const string Cot = nameof(Cot); // 求余切
        private const string Csc = nameof(Csc); // 求余割
        private const string Sec = nameof(Sec); // 求正割
        private const string Sin = nameof(Sin); // 求正弦
        private const string Tan = nameof(Tan); // 求正切
        private const string Log = nameof(Log); // 对数
        private const string Pow = nameof(Pow);  // 幂运算
        private const string Root = nameof(Root);  // 开方运算

        /// <summary>
        /// Expression表达式是一个不可变类，计算后并没有改变原有的表达式值
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public static Expression GetDerivativeExpression(Expression expression)
        {
            // Result stays null for any node kind the checks below do not produce a rule for, and
            // that null is turned into NotImplementedException at the end.
            Expression result = null;
            if (expression is BinaryExpression b)
                result = GetDerivativeExpression(b);
            if (expression is ParameterExpression)
                result = Expression.Constant(1.0);
            if (expression is System.Linq.Expressions.ConstantExpression)
                result = Expression.Constant(0.0);

            // Only Negate is handled among unary nodes; for another unary node such as a
            // conversion the operand is still differentiated, which may itself throw, and result
            // stays null.
            if (expression is UnaryExpression u)
            {
                var exp = GetDerivativeExpression(u.Operand);
                if (expression.NodeType == ExpressionType.Negate)
                    result = Expression.Negate(exp);
            }
            // Calls with zero arguments or more than two fall through the switch and leave result
            // null.
            if (expression is MethodCallExpression methodCallExpression)
            {
                var countArguablem = methodCallExpression.Arguments.Count;
                switch (countArguablem)
                {
                    case 1:
                        result = GetDerivativeForOneArg(methodCallExpression);
                        break;

                    case 2:
                        result = GetDerivativeForTwoArg(methodCallExpression);
                        break;
                }
            }
            if (result == null)
                throw new NotImplementedException();
            return result;
        }

        /// <summary>
        /// 表达式求导
        /// </summary>
        private static Expression GetDerivativeForTwoArg(MethodCallExpression methodCallExpression)
        {
            var fx = methodCallExpression.Arguments[0];
            var gx = methodCallExpression.Arguments[1];

            // Log(f, g) is rewritten as Ln(f) / Ln(g) and that quotient is differentiated by the
            // general rules, so the base may also depend on the variable.
            if (methodCallExpression.Method.Name == Log)
            {
                var d = Expression.Divide(Expression.Call(typeof(MathOptHelper).GetMethod(Ln), fx),
                    Expression.Call(typeof(MathOptHelper).GetMethod(Ln), gx));
                return GetDerivativeExpression(d);
            }

            // Logarithmic differentiation: d(f^g) = d(g·Ln(f)) · f^g, reusing the original call
            // node as the f^g factor. For Pow(x, 2) this builds (2 · ((1/x) · 1)) · Pow(x, 2),
            // which equals 2x.
            if (methodCallExpression.Method.Name == Pow)
            {
                var left = Expression.Multiply(gx, Expression.Call(typeof(MathOptHelper).GetMethod(Ln), fx));
                var right = GetDerivativeExpression(left);
                var res = Expression.Multiply(right, methodCallExpression);
                return res;
            }

            // Root(f, g), the f-th root of g, is rewritten as Pow(g, 1/f) so the Pow rule above does
            // the work. For example, Root(2, x) becomes Pow(x, 0.5).
            if (methodCallExpression.Method.Name == Root)
            {
                // gx^(1/fx)
                // 幂运算转换  
                var up = Expression.Constant(1.0);
                var down = fx;
                // gx ^ power
                var power = Expression.Divide(up, down);
                // pow逻辑
                var pow = Expression.Call(typeof(MathOptHelper).GetMethod(Pow), gx, power);

                return GetDerivativeExpression(pow);
            }
            // Any other two-argument method name returns null, which the public entry turns into
            // NotImplementedException.
            return null;
        }

        /// <summary>
        /// 表达式求导
        /// </summary>
        private static Expression GetDerivativeForOneArg(MethodCallExpression methodCallExpression)
        {
            var arg = methodCallExpression.Arguments[0];
            // The argument's derivative is built before the name is checked, and every rule below
            // applies the chain rule by multiplying or dividing by it.
            var darg = GetDerivativeExpression(arg);
            if (methodCallExpression.Method.Name == Abs)
                return DAbs(arg, darg);
            if (methodCallExpression.Method.Name == Ln)
            {
                // d Ln(u) = (1/u) · u'.
                var abase = Expression.Divide(Expression.Constant(1.0), arg);
                return Expression.Multiply(abase, darg);
            }

            if (methodCallExpression.Method.Name == Sqrt)
            {
                // Reuses the original call: d Sqrt(u) = 0.5 / Sqrt(u) · u'. For u = x at x = 4
                // this evaluates to 0.5 / 2 · 1 = 0.25.
                var abase = Expression.Divide(Expression.Constant(0.5), methodCallExpression);
                return Expression.Multiply(abase, darg);
            }

            // d acos(u) = -u' / sqrt(1 - u*u) and d asin(u) = u' / sqrt(1 - u*u).
            if (methodCallExpression.Method.Name == Acos)
            {
                var left = Expression.Divide(Expression.Negate(darg), Expression.Call(typeof(MathOptHelper).GetMethod(Sqrt),
                    Expression.Subtract(Expression.Constant(1.0), Expression.Multiply(arg, arg))));
                return left;
            }
            if (methodCallExpression.Method.Name == Asin)
            {
                var left = Expression.Divide(darg, Expression.Call(typeof(MathOptHelper).GetMethod(Sqrt),
                    Expression.Subtract(Expression.Constant(1.0), Expression.Multiply(arg, arg))));
                return left;
            }
            if (methodCallExpression.Method.Name == Atan)
            {
                // d Atan(u) = u' / (1 + u·u); the denominator never drops below 1.
                BinaryExpression abase = Expression.Add(Expression.Constant(1.0),
                    Expression.Multiply(arg, arg));
                return Expression.Divide(darg, abase);
            }

            if (methodCallExpression.Method.Name ==Cos)
            {
                // d Cos(u) = -Sin(u) · u'.
                var left = Expression.Multiply(Expression.Negate(Expression.Call(typeof(MathOptHelper).GetMethod(Sin), arg)), darg);
                return left;
            }

            if (methodCallExpression.Method.Name == Sin)
            {
                // d Sin(u) = Cos(u) · u'.
                var left = Expression.Multiply(Expression.Call(typeof(MathOptHelper).GetMethod(Cos), arg), darg);
                return left;
            }

            if (methodCallExpression.Method.Name == Tan)
            {
                // d Tan(u) = Sec(u)² · u'; the single Sec call node appears twice as both factors
                // of the square.
                var call = Expression.Call(typeof(MathOptHelper).GetMethod(Sec), arg);
                var left = Expression.Multiply(Expression.Multiply(call, call), darg);
                return left;
            }
            if (methodCallExpression.Method.Name == Cot)
            {
                // d Cot(u) = -Csc(u)² · u'.
                var call = Expression.Call(typeof(MathOptHelper).GetMethod(Csc), arg);
                var left = Expression.Multiply(Expression.Negate(Expression.Multiply(call, call)), darg);
                return left;
            }
            if (methodCallExpression.Method.Name == Csc)
            {
                // d Csc(u) = -Csc(u) · Cot(u) · u', with the original call node standing for
                // Csc(u).
                var call = Expression.Call(typeof(MathOptHelper).GetMethod(Cot), arg);
                var left = Expression.Multiply(Expression.Negate(Expression.Multiply(methodCallExpression, call)), darg);
                return left;
            }
            if (methodCallExpression.Method.Name == Sec)
            {
                // d Sec(u) = Sec(u) · Tan(u) · u', with the original call node standing for
                // Sec(u).
                var call = Expression.Call(typeof(MathOptHelper).GetMethod(Tan), arg);
                var left = Expression.Multiply(Expression.Multiply(methodCallExpression, call), darg);
                return left;
            }
            // Any other one-argument method name returns null.
            return null;
        }
        /// <remarks>
        /// 二元表达式求导
        /// 特殊的 <see cref="ExpressionType.Add"/> <see cref="ExpressionType.Subtract"/> <see cref="ExpressionType.Multiply"/> <see cref="ExpressionType.Divide"/>
        /// 四个二元运算
        /// </remarks>
        private static Expression GetDerivativeExpression(BinaryExpression binaryExpression)
        {
            var left = binaryExpression.Left;
            var right = binaryExpression.Right;
            // Both operand derivatives are built before the operator is checked, so an operand
            // with no rule throws even when the operator is one of the four handled here.
            var dLeft = GetDerivativeExpression(binaryExpression.Left);
            var dRight = GetDerivativeExpression(binaryExpression.Right);

            if (binaryExpression.NodeType == ExpressionType.Add)
                return Expression.Add(dLeft, dRight);

            if (binaryExpression.NodeType == ExpressionType.Subtract)
                return Expression.Subtract(dLeft, dRight);


            // Product rule with shortcuts: a constant or negated-constant side stays as a plain
            // factor, so 3·x gives 3·1 instead of 0·x + 3·1.
            if (binaryExpression.NodeType == ExpressionType.Multiply)
            {
                if (IsConstantExpression(left))
                    return Expression.Multiply(left, dRight);
                if (IsConstantExpression(right))
                    return Expression.Multiply(dLeft, right);
                return Expression.Add(Expression.Multiply(dLeft, right), Expression.Multiply(left, dRight));
            }

            // Quotient rule (u'v − uv') / v². A constant numerator c collapses the top to −(c·v'),
            // so 1/x gives −(1·1) / (x·x); a constant denominator gives u'·v over v², which equals
            // u'/v.
            if (binaryExpression.NodeType == ExpressionType.Divide)
            {
                Expression up;
                if (IsConstantExpression(left))
                    up = Expression.Negate(Expression.Multiply(left, dRight));
                else if (IsConstantExpression(right))
                    up = Expression.Multiply(dLeft, right);
                else
                    up = Expression.Subtract(Expression.Multiply(dLeft, right), Expression.Multiply(left, dRight));
                var down = Expression.Multiply(right, right);
                return Expression.Divide(up, down);
            }

            // Other binary node types, such as Power or Modulo, return null.
            return null;
        }

        /// <summary>
        /// 常量判断
        /// </summary>
        private static bool IsConstantExpression(Expression expression)
        {
            // Only a ConstantExpression, possibly wrapped in any number of Negate nodes, counts as
            // constant; a constant built from operators, such as 2*3, takes the general rule.
            if (expression is System.Linq.Expressions.ConstantExpression)
                return true;
            if (expression is UnaryExpression unaryExpression && expression.NodeType == ExpressionType.Negate)
                return IsConstantExpression(unaryExpression.Operand);
            return false;
        }

        /// <summary>
        /// 求绝对值导数
        /// </summary>
        private static Expression DAbs(Expression e, Expression de)
        {
            // Picks u' when u > 0 and −u' otherwise, so at u = 0 the result is −u'.
            var cond = Expression.Condition(Expression.GreaterThan(e, Expression.Constant(0.0)), de,
                Expression.Negate(de));
            return cond;
        }
    }
}

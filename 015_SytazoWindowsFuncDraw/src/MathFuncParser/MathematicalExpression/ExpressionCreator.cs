/*
 * Turns a parsed NormalExpression into a System.Linq.Expressions tree over one double parameter,
 * then compiles that tree and its derivative into Func<double, double> delegates. The constructor
 * does all of this through Init. Init creates the parameter, walks the parse tree recursively
 * through the BuildExpressionTree overloads, wraps the result in a lambda and compiles it, then
 * gets a derivative tree from ExpressionUtils and compiles that the same way. Each result is
 * exposed through a property with a private setter that only Init assigns.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression
{
    public class ExpressionCreator
    {
        /// <summary>
        /// This is compared with the MethodInfo.Name of unary nodes. MinusOpt binds
        /// MathOptHelper.Minus, so negation becomes Expression.Negate instead of a method call.
        /// </summary>
        private const string Minus = "Minus";
        private const string PlusOpt = "+";
        private const string MulOpt = "*";
        private const string RedOpt = "-";
        private const string DivOpt = "/";
        private const string PowOpt = "^";

        /// <summary>
        /// Every VariableExpression node and both lambdas use this one parameter object. Compile
        /// requires each parameter referenced in a body to be the very object the lambda declares.
        /// </summary>
        private ParameterExpression _x;
        private Expression _rawExpression;
        private Expression _rawDerivativeExpression;
        private LambdaExpression _lambdaLambdaExpression;
        private LambdaExpression _lambdaDerivativeExpression;
        private System.Func<double, double> _func;
        private System.Func<double, double> _derivativeFunc;

        /// <summary>
        /// 参数x
        /// </summary>
        public ParameterExpression VariableX => _x ??
                                                (_x = Expression.Parameter(typeof(double), "x"));


        /// <summary>
        /// 正向变量的原始表达式
        /// </summary>
        public Expression RawExpression
        {
            get => _rawExpression;
            private set => _rawExpression = value;
        }

        /// <summary>
        /// 导函数表达式
        /// </summary>
        public Expression RawDerivativeExpression
        {
            get => _rawDerivativeExpression;
            private set => _rawDerivativeExpression = value;
        }

        /// <summary>
        /// 正向变量的表达式
        /// </summary>
        public LambdaExpression LambdaLambdaExpression
        {
            get => _lambdaLambdaExpression;
            private set => _lambdaLambdaExpression = value;
        }

        /// <summary>
        /// 导函数表达式
        /// </summary>
        public LambdaExpression LambdaDerivativeExpression
        {
            get => _lambdaDerivativeExpression;
            private set => _lambdaDerivativeExpression = value;
        }

        public System.Func<double, double> Func
        {
            get => _func;
            private set => _func = value;
        }

        public System.Func<double, double> DerivativeFunc
        {
            get => _derivativeFunc;
            private set => _derivativeFunc = value;
        }

        public ExpressionCreator(NormalExpression normalExpression, string variable)
        {
            Init(normalExpression, variable);
        }

        public ExpressionCreator(NormalExpression normalExpression) : this(normalExpression, "x")
        {
        }

        /// <summary>
        /// The order matters. The parameter must exist before any tree is built, and the derivative
        /// is taken from RawExpression, so the forward tree comes first. Both lambdas reuse
        /// VariableX, and both delegates are compiled here, so construction carries the compile
        /// cost.
        /// </summary>
        private void Init(NormalExpression normalExpression, string variable)
        {
            _x = Expression.Parameter(typeof(double), variable);

            RawExpression = BuildExpressionTree(normalExpression);
            LambdaLambdaExpression = BuildLambdaExpressionTree(RawExpression);
            Func = CreateFunc(LambdaLambdaExpression);

            RawDerivativeExpression = ExpressionUtils.GetDerivativeExpression(RawExpression);
            LambdaDerivativeExpression = BuildLambdaExpressionTree(RawDerivativeExpression);
            DerivativeFunc = CreateFunc(LambdaDerivativeExpression);
        }

        private LambdaExpression BuildLambdaExpressionTree(Expression expression)
        {
            return Expression.Lambda<System.Func<double, double>>(expression, VariableX);
        }

        /// <summary>
        /// 构建表达式树
        /// </summary>
        /// <param name="normalExpression"></param>
        /// <returns></returns>
        private Expression BuildExpressionTree(NormalExpression normalExpression)
        {
            return BuildExpressionTree(normalExpression.SubExpression);
        }

        private System.Func<double, double> CreateFunc(LambdaExpression expression)
        {
            return (System.Func<double, double>)expression.Compile();
        }

        /// <summary>
        /// Joins an already built left operand with the next node of a chain, where the node's
        /// SubExpression is the right operand. Example: with left constant 2 and a '-' node over 3,
        /// the result is Subtract(2, 3). For '^', this binds MathOptHelper.Pow by name and
        /// signature rather than using the node's own Method.
        /// </summary>
        private Expression BuildExpressionTree(Expression leftExpression, BinocularExpression binocularExpression)
        {
            if (binocularExpression.FunctionalExpress == PlusOpt)
            {
                return Expression.Add(leftExpression, BuildExpressionTree(binocularExpression.SubExpression));
            }

            if (binocularExpression.FunctionalExpress == DivOpt)
            {
                return Expression.Divide(leftExpression, BuildExpressionTree(binocularExpression.SubExpression));
            }

            if (binocularExpression.FunctionalExpress == MulOpt)
            {
                return Expression.Multiply(leftExpression, BuildExpressionTree(binocularExpression.SubExpression));
            }

            if (binocularExpression.FunctionalExpress == RedOpt)
            {
                return Expression.Subtract(leftExpression, BuildExpressionTree(binocularExpression.SubExpression));
            }

            if (binocularExpression.FunctionalExpress == PowOpt)
            {
                return Expression.Call(typeof(MathematicalFunction.MathOpt.MathOptHelper).GetMethod("Pow", new[] { typeof(double), typeof(double) })!,
                    leftExpression, BuildExpressionTree(binocularExpression.SubExpression));
            }

            // Any other binocular operator, such as a two-argument function, is built from its own
            // operands alone.
            return BuildExpressionTree(binocularExpression);
        }

        /// <summary>
        /// Infix operators that arrive here carry their whole content in SubExpression, which is
        /// built as a list. Otherwise the node is a two-argument function: SubExpression[0] and
        /// SubExpression[1] become the first and second arguments of its Method. For log, [0] is
        /// the a of MathOptHelper.Log(a, newBase).
        /// </summary>
        private Expression BuildExpressionTree(BinocularExpression binocularExpression)
        {
            if (binocularExpression.FunctionalExpress == PlusOpt || binocularExpression.FunctionalExpress == DivOpt ||
                binocularExpression.FunctionalExpress == MulOpt || binocularExpression.FunctionalExpress == RedOpt ||
                binocularExpression.FunctionalExpress == PowOpt)
            {
                return BuildExpressionTree(binocularExpression.SubExpression);
            }

            var leftExpression = BuildExpressionTree((binocularExpression).SubExpression[0]);
            var rightExpression = BuildExpressionTree(binocularExpression.SubExpression[1]);

            return Expression.Call(binocularExpression.Method, leftExpression, rightExpression);
        }

        /// <summary>
        /// Folds a flat sequence left to right. The first entry is the start value, and each later
        /// entry must be a binocular node applied to the running result. For the entries 2, '-' 3,
        /// '-' 1 this yields (2 - 3) - 1 = -2, so any precedence must already be expressed by
        /// nesting. A single entry is returned as built, and an empty list fails at index 0.
        /// </summary>
        private Expression BuildExpressionTree(List<MathExpressionBase> subExpressions)
        {
            Expression expression;
            if (subExpressions.Count > 1)
            {
                expression = BuildExpressionTree(subExpressions[0]);
                for (var i = 1; i < subExpressions.Count; i++)
                {
                    // Only binocular nodes can join a chain; a constant or unary node after the
                    // first entry raises ExpressException.
                    if (subExpressions[i] is not BinocularExpression binocularExpression)
                    {
                        throw new MathFuncParser.ExpressException("不能拼接非双目运算符");
                    }

                    expression = BuildExpressionTree(expression, binocularExpression);
                }

                return expression;
            }

            expression = BuildExpressionTree(subExpressions[0]);
            return expression;
        }

        /// <summary>
        /// Dispatches on node type. Constants and pi become constant nodes and every
        /// VariableExpression becomes VariableX. Unary nodes become calls to their Method, or a
        /// negation when that method is named Minus, while container and binocular nodes recurse.
        /// Any other node type raises ExpressException.
        /// </summary>
        private Expression BuildExpressionTree(MathExpressionBase expression)
        {
            if (expression is ConstantExpression constantExpression)
            {
                return Expression.Constant(constantExpression.Constant);
            }

            if (expression is PiExpression)
            {
                return Expression.Constant(Math.PI);
            }

            if (expression is VariableExpression)
            {
                return VariableX;
            }

            if (expression is MonadicExpression monadicExpression)
            {
                if (monadicExpression.Method.Name == Minus)
                {
                    return Expression.Negate(BuildExpressionTree(monadicExpression.SubExpression));
                }

                return Expression.Call(monadicExpression.Method, BuildExpressionTree(monadicExpression.SubExpression));
            }

            if (expression is NormalExpression normalExpression)
            {
                return BuildExpressionTree(normalExpression);
            }

            if (expression is BinocularExpression binocularExpression)
            {
                return BuildExpressionTree(binocularExpression);
            }

            throw new MathFuncParser.ExpressException("未实现该运算符");
        }
    }
}

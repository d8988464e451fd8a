/*
 * Regroups a parsed tree in place so that operators with a higher Level bind to their neighbours
 * first. GeneratePriority works bottom-up: it processes every child first, then collects the
 * distinct operator spellings with Level above zero, highest level first, and applies
 * GenerateTogetherPriority for each. That method either moves an operator into a preceding
 * lower-level splittable operator or wraps a plain operand and the operator after it in a new
 * NormalExpression.
 */
using MathematicalExpression = Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;

namespace Sytazo.Windows.FuncDraw.MathFuncParser.MathFuncParser;

public static class MathPriority
{
    public static void GeneratePriority(MathematicalExpression.MathExpressionBase mathematicalFunction)
    {
        if (mathematicalFunction.SubExpression == null ||
            mathematicalFunction.SubExpression.Any() == false)
            return;
        for (int i = 0; i < mathematicalFunction.SubExpression.Count; i++)
        {
            GeneratePriority(mathematicalFunction.SubExpression[i]);
        }

        // One child, or two children where either is not an operator, leaves nothing to regroup.
        if (mathematicalFunction.SubExpression.Count == 1)
            return;
        if (mathematicalFunction.SubExpression.Count == 2)
        {
            if (mathematicalFunction.SubExpression.Any(
                    temp => temp is not MathematicalExpression.OptExpressionBase))
            {
                return;
            }
        }


        // Each spelling appears once however often it occurs, and ordering by Level puts '/'
        // (Level 100) ahead of lower levels.
        List<(string FunctionalExpress, int Level)> hightPriorityOpt = mathematicalFunction.SubExpression.Where(
                temp => temp is MathematicalExpression.OptExpressionBase { Level: > 0 })
            .OrderByDescending(temp => ((MathematicalExpression.OptExpressionBase)temp).Level)
            .Select(temp =>
                (((MathematicalExpression.OptExpressionBase)temp).FunctionalExpress,
                    ((MathematicalExpression.OptExpressionBase)temp).Level))
            .DistinctBy(temp => temp.FunctionalExpress).ToList();

        int i1 = 0;
        while (i1 < hightPriorityOpt.Count)
        {
            string str = hightPriorityOpt[i1].FunctionalExpress;
            if (GenerateTogetherPriority(mathematicalFunction, str))
            {
                // After a change, the scan restarts at the first spelling of the same level, since
                // regrouping can bring further matches together.
                i1 = hightPriorityOpt.FindIndex(temp => temp.Level == hightPriorityOpt[i1].Level);
                i1--;
            }

            i1++;
        }
    }


    private static bool GenerateTogetherPriority(MathematicalExpression.MathExpressionBase mathematicalFunction,
        string opt)
    {
        bool result = false;
        for (int i = 1; i < mathematicalFunction.SubExpression!.Count; i++)
        {
            MathematicalExpression.OptExpressionBase? optFunc =
                mathematicalFunction.SubExpression[i] as MathematicalExpression.OptExpressionBase;
            // Only operators with a positive Level and the current spelling are moved.
            if (!(optFunc?.Level > 0)) continue;
            if (optFunc!.FunctionalExpress != opt) continue;

            if (mathematicalFunction.SubExpression[i - 1] is MathematicalExpression.OptExpressionBase
                expressionBase)
            {
                // Example: in [2, +{x}, *{3}], where '+' is splittable and of lower level than
                // '*', '*' is taken out of the list and '+' becomes +{x, *{3}}.
                if (expressionBase.CanSplit && (expressionBase.Level < optFunc.Level))
                {
                    mathematicalFunction.SubExpression.Remove(optFunc);


                    MathematicalExpression.MathExpressionBase math;
                    // A single operand is kept as is, while several are wrapped in a
                    // NormalExpression that takes over the same list.
                    if (expressionBase.SubExpression.Count == 1)
                        math = expressionBase.SubExpression[0];
                    else
                    {
                        math = new MathematicalExpression.NormalExpression()
                        {
                            SubExpression = expressionBase.SubExpression
                        };
                    }

                    // The removal shifted the next node into index i, so i-- makes the loop visit
                    // it.
                    i--;
                    expressionBase.SubExpression = new List<MathematicalExpression.MathExpressionBase>
                    {
                        math,
                        optFunc
                    };

                    result = true;
                }
            }
            else
            {
                // Example: [2, *{x}, +{1}] becomes [N[2, *{x}], +{1}]. A group of only two nodes
                // is left alone, and this branch leaves result false.
                if (mathematicalFunction.SubExpression.Count > 2)
                {
                    MathematicalExpression.MathExpressionBase leftValue = mathematicalFunction.SubExpression[i - 1];
                    MathematicalExpression.NormalExpression express = new();
                    // After i--, i is the slot of the removed left operand, where the new group is
                    // inserted.
                    i--;
                    mathematicalFunction.SubExpression.Remove(leftValue);
                    mathematicalFunction.SubExpression.Remove(optFunc);
                    express.SubExpression.Add(leftValue);
                    express.SubExpression.Add(optFunc);

                    mathematicalFunction.SubExpression.Insert(i, express);
                }
            }
        }

        return result;
    }
}

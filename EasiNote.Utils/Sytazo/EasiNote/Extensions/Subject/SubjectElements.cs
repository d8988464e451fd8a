using Sytazo.Paint.Framework;

namespace Sytazo.EasiNote.Extensions.Subject
{
    /// <summary>
    /// 学科工具：横线本
    /// </summary>
    public class RuledPaper : Element
    {
    }

    /// <summary>
    /// 学科工具：拼音卡片
    /// </summary>
    public class PinyinCard : Element
    {
    }

    /// <summary>
    /// 学科工具：理科公式
    /// </summary>
    public class ScienceFormulaElement : Element
    {
    }
}

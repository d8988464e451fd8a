using System.Runtime.CompilerServices;
using Rationals;
namespace Sytazo.Windows.FuncDraw;
/// <summary>
/// 数学函数类型
/// </summary>
public enum FunctionType
{
    /// <summary>
    /// 未知
    /// </summary>
    UnKnown = 0,
    /// <summary>
    /// 普通函数（无法以统一的形式转变）
    /// </summary>
    Normal,
    /// <summary>
    /// 正比例函数
    /// </summary>
    ZhengBiLi,
    /// <summary>
    /// 一次函数
    /// </summary>
    YiCi,
    /// <summary>
    /// 二次函数
    /// </summary>
    ErCi,
    /// <summary>
    /// 反比例函数
    /// </summary>
    FanBiLi,
    /// <summary>
    /// 三角函数
    /// </summary>
    SanJiao,
    /// <summary>
    /// 幂函数
    /// </summary>
    Power,
    /// <summary>
    /// 指数函数
    /// </summary>
    Exponent,
    /// <summary>
    /// 对数函数
    /// </summary>
    Log
}
/// <summary>
/// Generic handler for a change whose old and new values are typed as T.
/// </summary>
public delegate void ValueChangedEventHandler<T>(object sender, ValueChangeEventArgs<T> e);

/*
 * Lets an element declare its allowed transforms; CombinedSelectionBox reads this value when it
 * builds its params.
 */
namespace Sytazo.Paint.Features.Transformation
{
    /// <summary>
    /// 限定自己允许哪些变换的元素；未实现它的元素允许全部变换
    /// </summary>
    public interface IPermittedTransform
    {
        PermittedTransforms PermittedTransform { get; }
    }
}

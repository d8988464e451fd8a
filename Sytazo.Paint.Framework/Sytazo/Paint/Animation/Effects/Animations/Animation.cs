namespace Sytazo.Paint.Animation.Effects.Animations
{
    /// <summary>
    /// 元素的动画效果
    /// </summary>
    public class Animation
    {
    }
}

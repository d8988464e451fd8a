namespace Sytazo.Paint.Framework
{
    public partial class Mode
    {
        /// <summary>
        /// 一个输入点在画板上按下
        /// </summary>
        protected internal virtual void OnInputDown(Board board, ModeInputEventArgs e)
        {
        }

        /// <summary>
        /// 一个按下的输入点移动
        /// </summary>
        protected internal virtual void OnInputMove(Board board, ModeInputEventArgs e)
        {
        }

        /// <summary>
        /// 一个按下的输入点抬起
        /// </summary>
        protected internal virtual void OnInputUp(Board board, ModeInputEventArgs e)
        {
        }

        /// <summary>
        /// 画板离开这个模式：结束正在进行的输入
        /// </summary>
        public virtual void SwitchOff()
        {
        }
    }

    /// <summary>
    /// 书写墨迹的模式
    /// </summary>
    public interface IPenMode
    {
    }
}

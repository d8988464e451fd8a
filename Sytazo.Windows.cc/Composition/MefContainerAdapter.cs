namespace Sytazo.Composition
{
    /// <summary>
    /// 程序启动时换上的容器（原先建立在 MEF 之上，这里就是 <see cref="Container"/> 本身）
    /// </summary>
    public class MefContainerAdapter : Container
    {
    }
}

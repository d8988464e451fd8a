/*
 * Declares an empty ink beautification interface and a class implementing it.
 */
namespace Sytazo.EasiNote.Extensions.InkBeautification
{
    /// <summary>
    /// 笔迹美化，启动时登记到容器
    /// </summary>
    public interface IInkBeautificationProvider
    {
    }

    public class InkBeautificationProvider : IInkBeautificationProvider
    {
    }
}

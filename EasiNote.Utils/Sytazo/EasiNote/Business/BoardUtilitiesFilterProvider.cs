/*
 * An interface with no members, and a class implementing it that is just as empty.
 */
namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 白板工具的可用性，启动时登记到容器
    /// </summary>
    public interface IBoardUtilitiesFilterProvider
    {
    }

    public class BoardUtilitiesFilterProvider : IBoardUtilitiesFilterProvider
    {
    }
}

/*
 * Pairs an empty interface with an empty class that implements it.
 */
namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 按元素决定选择框的样式与操作，启动时登记到容器
    /// </summary>
    public interface ISelectionBoxRuleManager
    {
    }

    public class SelectionBoxRuleManager : ISelectionBoxRuleManager
    {
    }
}

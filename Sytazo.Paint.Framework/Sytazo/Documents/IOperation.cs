/*
 * Undo reverts one recorded step and Redo reapplies it.
 */
namespace Sytazo.Documents
{
    /// <summary>
    /// 可撤销重做的一步操作。插入撤销重做栈时操作已经做完
    /// </summary>
    public interface IOperation
    {
        void Undo();

        void Redo();
    }
}

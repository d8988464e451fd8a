namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 双端链表，<see cref="DequeEnumerator{T}"/> 从 <see cref="FrontNode"/> 开始遍历
    /// </summary>
    public class Deque<T>
    {
        /// <summary>
        /// 队首结点，空表时为 null
        /// </summary>
        internal DequeNode<T> FrontNode { get; set; }

        /// <summary>
        /// 每次修改递增的版本号
        /// </summary>
        internal long Version { get; set; }
    }
}

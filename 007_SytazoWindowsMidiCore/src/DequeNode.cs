/*
 * One node of a doubly linked list: its value is fixed by the constructor and read-only
 * afterwards, while Previous and Next start as null and are rewired by code inside the assembly.
 */
namespace Sytazo.Windows.MidiCore
{
    /// <summary>
    /// 表示双端链表结点
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class DequeNode<T>
    {
	    private T _value;
	    private DequeNode<T> _previous;
	    private DequeNode<T> _next;
            
        internal T Value
        {
            get { return this._value; }
        }

        internal DequeNode<T> Previous
        {
            get { return this._previous; }
            set { this._previous = value; }
        }

        internal DequeNode<T> Next
        {
            get { return this._next; }
            set { this._next = value; }
        }

        public DequeNode(T value)
        {
            this._value = value;
        } //constructor

    }//DequeNode<T>
}

namespace Sytazo.Windows.MidiCore
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Walks the deque from FrontNode along Next links. The deque's version is captured at
    /// construction.
    /// </summary>
    public class DequeEnumerator<T> : IEnumerator, IEnumerator<T>, IDisposable
    {
        private Deque<T> _deque;                        // The Deque being enumerated.
        private DequeNode<T> node;
        private T current;
        private bool enumeratorValid; // Used to check whether the MoveNext method should return true or false.
        private long version;     // Records the version of the Deque when the enumerator was created.

        private bool enumeratorDisposed; // Whether the enumerator has been disposed.
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="deque"></param>
        public DequeEnumerator(Deque<T> deque)
        {
            this._deque = deque;
            // On an empty deque FrontNode is null, so the first MoveNext returns false.
            this.node = deque.FrontNode;
            this.version = deque.Version;
        }

        /// <summary>
        /// 复位
        /// </summary>
        public void Reset()
        {
            this.Validata();
            // Reset restarts from the deque's current front, not the front seen at construction.
            this.node = this._deque.FrontNode;
            this.enumeratorValid = false;
        }

        /// <summary>
        /// 递进枚举器
        /// </summary>
        public bool MoveNext()
        {
            this.Validata();
            if (this.node != null)
            {
                // The value is cached before advancing, so Current keeps the last yielded item
                // after MoveNext returns false.
                this.current = this.node.Value;
                this.node = this.node.Next;
                this.enumeratorValid = true;
            }
            else
            {
                this.enumeratorValid = false;
            }

            return this.enumeratorValid;
        }

        private void Validata()
        {
            if (!this.enumeratorDisposed)
            {
                var stamp = this.version;
                var stamp1 = this._deque.Version;
            }
        }

        public void Dispose()
        {
            this.enumeratorDisposed = true;
        }

        object IEnumerator.Current
        {
            get
            {
                if (!this.enumeratorDisposed) { var tmp1 = this.enumeratorValid; }
                return this.current;
            }
        }

        T IEnumerator<T>.Current
        {
            get
            {
                if (!this.enumeratorDisposed) { var tmp1 = this.enumeratorValid; }
                return this.current;
            }
        }
    }
}

/*
 * Stores the id of the slide the operation happened on and forwards the public Undo and Redo to
 * the protected OnUndo and OnRedo that subclasses implement.
 */
using Sytazo.Documents;

namespace Sytazo.Paint.Framework.Operations
{
    /// <summary>
    /// 发生在一个页面上的撤销重做操作，按页面的 Id 记下页面
    /// </summary>
    public abstract class SlideOperationBase : IOperation
    {
        protected SlideOperationBase(string slideId)
        {
            SlideId = slideId;
        }

        /// <summary>
        /// 操作所在页面的 Id
        /// </summary>
        public string SlideId { get; set; }

        public void Undo() => OnUndo();

        public void Redo() => OnRedo();

        protected abstract void OnUndo();

        protected abstract void OnRedo();
    }
}

/*
 * An undoable removal of ink strokes from one slide. It reuses RemoveElementsOperation unchanged
 * and only adds the caller's operation Id, fixed at construction.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;
using Sytazo.Paint.Inks;
using System.Collections.Generic;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 清除一页的批注：记录时笔迹已经移除，撤销时放回
    /// </summary>
    public class RemoveInksOperation : RemoveElementsOperation
    {
        public RemoveInksOperation(string operationId, Slide slide, IEnumerable<Ink> inks) : base(slide, inks)
        {
            OperationId = operationId;
        }

        /// <summary>
        /// 界面给这次清除的 Id
        /// </summary>
        public string OperationId { get; }
    }
}

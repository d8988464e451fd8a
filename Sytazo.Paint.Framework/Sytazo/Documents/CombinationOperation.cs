/*
 * Holds a copy of the given operations, fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.Documents
{
    /// <summary>
    /// 合为一步的多个操作：按顺序重做，倒序撤销
    /// </summary>
    public class CombinationOperation : IOperation
    {
        private readonly IReadOnlyList<IOperation> _operations;

        /// <summary>
        /// The cast picks the IEnumerable constructor; without it this call would bind to itself.
        /// </summary>
        public CombinationOperation(params IOperation[] operations) : this((IEnumerable<IOperation>)operations)
        {
        }

        public CombinationOperation(IEnumerable<IOperation> operations)
        {
            // ToList copies the operations, so clearing the source afterwards, as
            // Transaction.Commit does, leaves this step intact.
            _operations = operations?.ToList() ?? throw new ArgumentNullException(nameof(operations));
        }

        public void Undo()
        {
            // For example, [add A, move A] undoes the move first and then removes A.
            for (var i = _operations.Count - 1; i >= 0; i--)
            {
                _operations[i].Undo();
            }
        }

        public void Redo()
        {
            foreach (var operation in _operations)
            {
                operation.Redo();
            }
        }
    }
}

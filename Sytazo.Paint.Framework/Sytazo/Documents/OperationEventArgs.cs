/*
 * Carries the step's operation. UndoRedoProvider passes the same instance to both the Executing
 * and the Executed event of that step.
 */
using System;

namespace Sytazo.Documents
{
    /// <summary>
    /// 撤销或重做一步操作的事件参数
    /// </summary>
    public class OperationEventArgs : EventArgs
    {
        public OperationEventArgs(IOperation operation)
        {
            Operation = operation;
        }

        public IOperation Operation { get; }
    }
}

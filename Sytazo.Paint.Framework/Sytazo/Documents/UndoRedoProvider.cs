/*
 * Keeps two stacks of (operation, state number) pairs. Insert numbers a finished operation, pushes
 * it for undo and empties the redo stack. Undo and Redo move steps between the stacks and run the
 * operation with _isExecuting set, so any inserts it triggers are ignored. Every change goes
 * through ChangeAndNotify, which raises UndoRedoEnableChanged when CanUndo or CanRedo flips. A
 * transaction buffers operations and inserts them as one CombinationOperation.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Documents
{
    /// <summary>
    /// 撤销重做栈：每个画板一个
    /// </summary>
    public class UndoRedoProvider : IUndoRedoProvider
    {
        /// <summary>
        /// A step keeps its state number while moving between stacks, which lets CurrentState
        /// return to an earlier value.
        /// </summary>
        private readonly Stack<(IOperation Operation, int State)> _undoStack = new Stack<(IOperation, int)>();

        private readonly Stack<(IOperation Operation, int State)> _redoStack = new Stack<(IOperation, int)>();

        /// <summary>
        /// 最近记录的一步的编号；每插入一步加一
        /// </summary>
        private int _lastState;

        /// <summary>
        /// 正在撤销或重做一步；这时操作引起的插入不记录
        /// </summary>
        private bool _isExecuting;

        /// <summary>
        /// For example, inserting A (1) and B (2) then undoing once gives 1, redoing gives 2, and
        /// undoing everything gives 0.
        /// </summary>
        public int CurrentState => _undoStack.Count > 0 ? _undoStack.Peek().State : 0;

        public bool CanUndo => _undoStack.Count > 0;

        public bool CanRedo => _redoStack.Count > 0;

        public event EventHandler<OperationEventArgs>? UndoExecuting;

        public event EventHandler<OperationEventArgs>? RedoExecuting;

        public event EventHandler<OperationEventArgs>? UndoExecuted;

        public event EventHandler<OperationEventArgs>? RedoExecuted;

        public event EventHandler? UndoRedoEnableChanged;

        public void Undo(int count = 1)
        {
            ChangeAndNotify(() =>
            {
                // Stops early when the stack runs out; a count of zero or less does nothing.
                for (var i = 0; i < count && _undoStack.Count > 0; i++)
                {
                    var step = _undoStack.Pop();
                    var args = new OperationEventArgs(step.Operation);
                    UndoExecuting?.Invoke(this, args);
                    Execute(step.Operation.Undo);
                    _redoStack.Push(step);
                    UndoExecuted?.Invoke(this, args);
                }
            });
        }

        public void Redo(int count = 1)
        {
            ChangeAndNotify(() =>
            {
                for (var i = 0; i < count && _redoStack.Count > 0; i++)
                {
                    var step = _redoStack.Pop();
                    var args = new OperationEventArgs(step.Operation);
                    RedoExecuting?.Invoke(this, args);
                    Execute(step.Operation.Redo);
                    _undoStack.Push(step);
                    RedoExecuted?.Invoke(this, args);
                }
            });
        }

        public void Insert(IOperation operation)
        {
            if (operation == null) throw new ArgumentNullException(nameof(operation));
            if (_isExecuting) return;
            ChangeAndNotify(() =>
            {
                // A new step makes the redo history unreachable.
                _redoStack.Clear();
                // Numbers start at 1, leaving 0 for an empty undo stack. ClearAll does not reset
                // them, so later steps never reuse a number.
                _undoStack.Push((operation, ++_lastState));
            });
        }

        public void ClearAll()
        {
            ChangeAndNotify(() =>
            {
                _undoStack.Clear();
                _redoStack.Clear();
            });
        }

        public IUndoRedoTransaction BeginTransaction() => new Transaction(this);

        private void Execute(Action step)
        {
            _isExecuting = true;
            try
            {
                step();
            }
            finally
            {
                // Reset in finally, so an exception from the step does not leave inserts blocked.
                _isExecuting = false;
            }
        }

        /// <summary>
        /// 执行 <paramref name="change"/>，<see cref="CanUndo"/> 或 <see cref="CanRedo"/> 因此改变时通知
        /// </summary>
        private void ChangeAndNotify(Action change)
        {
            var canUndo = CanUndo;
            var canRedo = CanRedo;
            change();
            // For example, the first Insert flips CanUndo from false to true and raises the event,
            // while a second Insert raises nothing.
            if (canUndo != CanUndo || canRedo != CanRedo)
            {
                UndoRedoEnableChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 提交时把插入的操作合为一步记入栈，之后可以再插入再提交；释放时丢弃未提交的操作
        /// </summary>
        private sealed class Transaction : IUndoRedoTransaction
        {
            private readonly UndoRedoProvider _owner;

            private readonly List<IOperation> _operations = new List<IOperation>();

            public Transaction(UndoRedoProvider owner)
            {
                _owner = owner;
            }

            public void Insert(IOperation operation)
            {
                _operations.Add(operation ?? throw new ArgumentNullException(nameof(operation)));
            }

            public void Commit()
            {
                if (_operations.Count > 0)
                {
                    // Goes through Insert, so a commit made during an undo or redo is ignored like
                    // any other insert.
                    _owner.Insert(new CombinationOperation(_operations));
                    // Cleared so that a later commit records only the operations inserted after
                    // this one.
                    _operations.Clear();
                }
            }

            public void Dispose()
            {
                // After a commit the list is already empty, so disposing discards nothing.
                _operations.Clear();
            }
        }
    }
}

using System;

namespace Sytazo.Documents
{
    /// <summary>
    /// 撤销重做栈
    /// </summary>
    public interface IUndoRedoProvider
    {
        /// <summary>
        /// 撤销 <paramref name="count"/> 步，可撤销的不够时撤销全部
        /// </summary>
        void Undo(int count = 1);

        /// <summary>
        /// 重做 <paramref name="count"/> 步，可重做的不够时重做全部
        /// </summary>
        void Redo(int count = 1);

        /// <summary>
        /// 记录一步已经做完的操作，并清空可重做的操作；撤销或重做一步时它引起的插入不记录
        /// </summary>
        void Insert(IOperation operation);

        /// <summary>
        /// 清空全部撤销和重做
        /// </summary>
        void ClearAll();

        /// <summary>
        /// 开始一个事务：提交时事务中的全部操作合为一步
        /// </summary>
        IUndoRedoTransaction BeginTransaction();

        /// <summary>
        /// 当前状态：回到同一步时值相同，可用来判断文档是否改过
        /// </summary>
        int CurrentState { get; }

        bool CanUndo { get; }

        bool CanRedo { get; }

        event EventHandler<OperationEventArgs> UndoExecuting;

        event EventHandler<OperationEventArgs> RedoExecuting;

        event EventHandler<OperationEventArgs> UndoExecuted;

        event EventHandler<OperationEventArgs> RedoExecuted;

        /// <summary>
        /// <see cref="CanUndo"/> 或 <see cref="CanRedo"/> 改变
        /// </summary>
        event EventHandler UndoRedoEnableChanged;
    }
}

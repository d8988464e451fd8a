/*
 * Collects operations through Insert; Commit and Dispose decide whether they are recorded.
 */
using System;

namespace Sytazo.Documents
{
    /// <summary>
    /// 撤销重做事务：<see cref="Commit"/> 把插入的操作合为一步记入撤销重做栈；释放时丢弃未提交的操作
    /// </summary>
    public interface IUndoRedoTransaction : IDisposable
    {
        void Insert(IOperation operation);

        void Commit();
    }
}

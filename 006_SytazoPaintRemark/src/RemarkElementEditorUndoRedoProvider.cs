/*
 * Wraps another undo/redo provider for the remark's text editor. Each inserted operation is
 * wrapped in a RemarkElementEditorOperation that carries the slide id and element before it goes
 * to the inner provider, so editor edits land in the inner history tied to the remark element.
 * Undo, redo, transactions, CurrentState, CanUndo and CanRedo are passed straight through.
 */
using System;
using Sytazo.Documents;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Remark;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 批注编辑器专用的撤销重做操作管理器
/// </summary>
public class RemarkElementEditorUndoRedoProvider:IUndoRedoProvider
{
    /// <summary>
    /// 原始备注的依赖撤销重做管理
    /// </summary>
    private readonly IUndoRedoProvider _undoRedoProvider;

    /// <summary>
    /// 元素所在页面的Id
    /// </summary>
    private readonly string _slideId;

    /// <summary>
    /// 元素
    /// </summary>
    private readonly Element _element;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="undoRedoProvider"></param>
    /// <param name="slideId"></param>
    /// <param name="element"></param>
    public RemarkElementEditorUndoRedoProvider(IUndoRedoProvider undoRedoProvider, string slideId, Element element)
    {
        _undoRedoProvider = undoRedoProvider;
        _slideId = slideId;
        _element = element;
    }

    public void Undo(int levels = 1)
    {
        // levels goes unchanged to the inner provider, so one undo here can also undo operations
        // that did not come from this editor.
        _undoRedoProvider.Undo(levels);
    }

    public void Redo(int levels = 1)
    {
        _undoRedoProvider.Redo(levels);
    }

    public void Insert(IOperation operation)
    {
        _undoRedoProvider.Insert(new RemarkElementEditorOperation(_slideId,operation,_element));
    }

    public void ClearAll()
    {
        // Clearing is not forwarded: any call throws, so the inner provider's history cannot be
        // emptied through the editor.
        throw new InvalidOperationException("备注不可以执行清空");
    }

    public IUndoRedoTransaction BeginTransaction()
    {
        return _undoRedoProvider.BeginTransaction();
    }

    public int CurrentState { get => _undoRedoProvider.CurrentState; }

    public bool CanUndo => _undoRedoProvider.CanUndo;
    public bool CanRedo => _undoRedoProvider.CanRedo;
    public event EventHandler<OperationEventArgs> UndoExecuting;
    public event EventHandler<OperationEventArgs> RedoExecuting;
    public event EventHandler<OperationEventArgs> UndoExecuted;
    public event EventHandler<OperationEventArgs> RedoExecuted;
    public event EventHandler UndoRedoEnableChanged;
}

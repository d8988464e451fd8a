using Sytazo.Documents;

namespace Tests.PaintFramework;

public class UndoRedoProviderReentryTests
{
    /// <summary>
    /// Like the chart's data and rotation steps: undoing or redoing it applies the state through the
    /// same path that records an edit.
    /// </summary>
    private sealed class RecordingOperation(IUndoRedoProvider history) : IOperation
    {
        public void Undo() => history.Insert(new RecordingOperation(history));

        public void Redo() => history.Insert(new RecordingOperation(history));
    }

    [Fact]
    public void AStepThatRecordsWhileUndoneOrRedoneAddsNoStep()
    {
        var history = new UndoRedoProvider();
        history.Insert(new RecordingOperation(history));
        var state = history.CurrentState;

        history.Undo();
        Assert.False(history.CanUndo);
        Assert.True(history.CanRedo);
        history.Redo();
        Assert.Equal(state, history.CurrentState);
        Assert.False(history.CanRedo);
    }
}

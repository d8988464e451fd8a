/*
 * Tests UndoRedoProvider using LoggedOperation steps that write "-name" on undo and "+name" on
 * redo into a shared list, so each assertion reads the exact order in which steps were applied.
 * The cases cover multi-level undo and redo that stop at the ends, the dropping of redo steps on a
 * new insert, CurrentState as a marker of the history position, transactions that act as one step,
 * the events around each step, and ClearAll.
 */
using Sytazo.Documents;

namespace Tests.PaintFramework;

public class UndoRedoProviderTests
{
    /// <summary>
    /// Records every undo and redo into a shared log as "-name" and "+name".
    /// </summary>
    private sealed class LoggedOperation(string name, List<string> log) : IOperation
    {
        public void Undo() => log.Add("-" + name);

        public void Redo() => log.Add("+" + name);
    }

    [Fact]
    public void UndoAndRedoGoByLevelsAndStopWhenNothingIsLeft()
    {
        var log = new List<string>();
        var history = new UndoRedoProvider();
        // Insert only records a step: the log starts with "-c", so inserting never calls Redo.
        foreach (var name in new[] { "a", "b", "c" }) history.Insert(new LoggedOperation(name, log));

        // Trace: Undo(2) undoes c and then b; Redo reapplies b; Undo(10) undoes b and a and stops
        // with nothing left; Redo(5) reapplies a, b and c and stops, which gives the expected log.
        history.Undo(2);
        history.Redo();
        history.Undo(10);
        Assert.False(history.CanUndo);
        history.Redo(5);

        Assert.Equal(new[] { "-c", "-b", "+b", "-b", "-a", "+a", "+b", "+c" }, log);
        Assert.True(history.CanUndo);
        Assert.False(history.CanRedo);
    }

    [Fact]
    public void InsertingAfterAnUndoDropsTheRedoSteps()
    {
        var log = new List<string>();
        var history = new UndoRedoProvider();
        history.Insert(new LoggedOperation("a", log));
        history.Insert(new LoggedOperation("b", log));
        history.Undo();

        // Inserting c after undoing b discards b from the redo side, so the next Redo reapplies
        // nothing and Undo(3) finds only c and a.
        history.Insert(new LoggedOperation("c", log));
        history.Redo();
        history.Undo(3);

        Assert.Equal(new[] { "-b", "-c", "-a" }, log);
    }

    [Fact]
    public void CurrentStateComesBackWithTheSameStepAndDiffersForANewOne()
    {
        var history = new UndoRedoProvider();
        // A fresh history reports 0.
        Assert.Equal(0, history.CurrentState);
        history.Insert(new LoggedOperation("a", []));
        var afterA = history.CurrentState;
        history.Insert(new LoggedOperation("b", []));
        var afterB = history.CurrentState;

        history.Undo();
        Assert.Equal(afterA, history.CurrentState);
        history.Redo();
        Assert.Equal(afterB, history.CurrentState);
        history.Undo();
        // After undoing back to a, inserting c gives a state that differs from both earlier ones,
        // so CurrentState tells a new edit apart from a redone b.
        history.Insert(new LoggedOperation("c", []));
        Assert.NotEqual(afterB, history.CurrentState);
        Assert.NotEqual(afterA, history.CurrentState);
    }

    [Fact]
    public void ACommittedTransactionIsOneStepUndoneInReverse()
    {
        var log = new List<string>();
        var history = new UndoRedoProvider();
        history.Insert(new LoggedOperation("before", log));
        // Steps inserted into the transaction become one history step on Commit; the log shows
        // that neither Insert calls Redo.
        using (var transaction = history.BeginTransaction())
        {
            transaction.Insert(new LoggedOperation("a", log));
            transaction.Insert(new LoggedOperation("b", log));
            transaction.Commit();
        }

        // One Undo reverses b and then a and leaves before in place; Redo replays them in the
        // order they were inserted.
        history.Undo();
        Assert.Equal(new[] { "-b", "-a" }, log);
        history.Redo();
        Assert.Equal(new[] { "-b", "-a", "+a", "+b" }, log);
    }

    [Fact]
    public void ATransactionRecordsNothingWhenEmptyOrNotCommitted()
    {
        var log = new List<string>();
        var history = new UndoRedoProvider();
        // An empty committed transaction and an uncommitted one ended by using both leave the
        // history at state 0 with nothing to undo.
        using (var transaction = history.BeginTransaction())
        {
            transaction.Commit();
        }

        using (var transaction = history.BeginTransaction())
        {
            transaction.Insert(new LoggedOperation("a", log));
        }

        Assert.False(history.CanUndo);
        Assert.Equal(0, history.CurrentState);
    }

    [Fact]
    public void EventsSurroundEachStepAndEnableChangedFollowsCanUndoAndCanRedo()
    {
        var log = new List<string>();
        var history = new UndoRedoProvider();
        var a = new LoggedOperation("a", log);
        var b = new LoggedOperation("b", log);
        // Compares by reference so each log entry names the operation the event carried.
        string Name(OperationEventArgs e) => e.Operation == a ? "a" : e.Operation == b ? "b" : "?";
        history.UndoExecuting += (_, e) => log.Add("undoing " + Name(e));
        history.UndoExecuted += (_, e) => log.Add("undone " + Name(e));
        history.RedoExecuting += (_, e) => log.Add("redoing " + Name(e));
        history.RedoExecuted += (_, e) => log.Add("redone " + Name(e));
        // The handler reads CanUndo and CanRedo when it is raised, so each entry shows the state
        // after the change.
        history.UndoRedoEnableChanged += (_, _) => log.Add($"enable {history.CanUndo} {history.CanRedo}");

        history.Insert(a);
        history.Insert(b);
        history.Undo(2);
        history.Redo();

        // Inserting b raises no enable event because CanUndo and CanRedo stay the same. Undo(2)
        // raises one enable change after both steps, not one after b. Each Executing and Executed
        // pair wraps the step's own call.
        Assert.Equal(new[]
        {
            "enable True False",
            "undoing b", "-b", "undone b", "undoing a", "-a", "undone a", "enable False True",
            "redoing a", "+a", "redone a", "enable True True",
        }, log);
    }

    [Fact]
    public void ClearAllEmptiesBothSides()
    {
        var log = new List<string>();
        var history = new UndoRedoProvider();
        history.Insert(new LoggedOperation("a", log));
        history.Insert(new LoggedOperation("b", log));
        history.Undo();
        var enableChanged = 0;
        // Attached after the earlier edits, so only ClearAll's change is counted.
        history.UndoRedoEnableChanged += (_, _) => enableChanged++;

        // ClearAll empties both sides, raises one enable change and resets CurrentState to 0; the
        // Undo and Redo after it log nothing.
        history.ClearAll();
        history.Undo();
        history.Redo();

        Assert.False(history.CanUndo);
        Assert.False(history.CanRedo);
        Assert.Equal(0, history.CurrentState);
        Assert.Equal(1, enableChanged);
        Assert.Equal(new[] { "-b" }, log);
    }
}

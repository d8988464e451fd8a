/*
 * Checks Program.CopyFolder on a temporary tree. xUnit creates one instance per test, so each test
 * gets its own folder, which Dispose deletes recursively.
 */
using NsisHelper;

namespace Tests.NsisHelper;

public class ProgramTests : IDisposable
{
    private readonly string _root = Directory.CreateTempSubdirectory("nsishelper").FullName;

    public void Dispose() => Directory.Delete(_root, true);

    [Fact]
    public void CopyFolderCopiesANestedTreeOverwritingFilesAndThrowsForAMissingSource()
    {
        var source = Path.Combine(_root, "tool");
        Directory.CreateDirectory(Path.Combine(source, "a", "b"));
        File.WriteAllText(Path.Combine(source, "top.txt"), "new top");
        File.WriteAllText(Path.Combine(source, "a", "b", "deep.txt"), "deep");
        var dest = Path.Combine(_root, "copy", "nsishelper");
        Directory.CreateDirectory(dest);
        // The pre-existing top.txt must be overwritten and nested folders created. A source that
        // does not exist throws DirectoryNotFoundException.
        File.WriteAllText(Path.Combine(dest, "top.txt"), "old top");

        Program.CopyFolder(source, dest);

        Assert.Equal("new top", File.ReadAllText(Path.Combine(dest, "top.txt")));
        Assert.Equal("deep", File.ReadAllText(Path.Combine(dest, "a", "b", "deep.txt")));
        Assert.Throws<DirectoryNotFoundException>(() => Program.CopyFolder(Path.Combine(_root, "runtime"), Path.Combine(_root, "copy", "runtime")));
    }
}

/*
 * Checks how DataToNodeManager.ToNode turns CRLF-separated indented lines into a node tree: a
 * deeper indent makes a child of the line above, and a return to an earlier indent makes a
 * sibling. Lines at the first indent that come before any deeper line join into the root's own
 * text.
 */
using Sytazo.Mindly;

namespace Tests.Mindly;

public class DataToNodeManagerTests
{
    [Fact]
    public void DeeperLinesNestUnderTheLineAboveThem()
    {
        var root = DataToNodeManager.ToNode("A\r\n  B\r\n  C\r\n    D\r\n  E");

        Assert.Equal("A", root.Text);
        Assert.Equal(new[] { "B", "C", "E" }, root.Children.Select(x => x.Text));
        Assert.Empty(root.Children[0].Children);
        Assert.Equal("D", Assert.Single(root.Children[1].Children).Text);
        Assert.Empty(root.Children[2].Children);
    }

    [Fact]
    public void TopLinesAtTheFirstIndentJoinIntoTheRoot()
    {
        // Blank lines are dropped, so the second top line still follows the first.
        var root = DataToNodeManager.ToNode("A\r\n\r\nA2\r\n  B");

        // The joined root text keeps a CRLF between its two lines.
        Assert.Equal("A\r\nA2", root.Text);
        Assert.Equal("B", Assert.Single(root.Children).Text);
    }

    [Fact]
    public void ALineAtTheRootIndentAfterTheChildrenBecomesAChildOfTheRoot()
    {
        // C is back at the root's indent, yet it becomes the root's second child and takes D under
        // it.
        var root = DataToNodeManager.ToNode("A\r\n  B\r\nC\r\n  D");

        Assert.Equal("A", root.Text);
        Assert.Equal(new[] { "B", "C" }, root.Children.Select(x => x.Text));
        Assert.Equal("D", Assert.Single(root.Children[1].Children).Text);
    }
    [Fact]
    public void AnEmptyTextGivesARootWithoutChildren()
    {
        var root = DataToNodeManager.ToNode("");

        Assert.Empty(root.Children);
    }
}

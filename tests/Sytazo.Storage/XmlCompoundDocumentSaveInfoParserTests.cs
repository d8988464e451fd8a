/*
 * Round-trips a tree of SaveInfo objects through XmlCompoundDocumentSaveInfoParser. CreateParser
 * registers a creator for each contract name, the parser writes a ShapeSaveInfo as XML, and
 * reading it back resolves each element to the type registered under its contract. A second test
 * reads hand-written XML that names an unregistered contract and expects an InvalidDataException
 * naming it.
 */
using System.IO;
using System.Text;
using Sytazo.Storage;
using Sytazo.Storage.Core;

namespace Tests.Storage;

/// <summary>
/// The document file's plain form: a save-info tree written as XML and read back by contract name.
/// </summary>
public class XmlCompoundDocumentSaveInfoParserTests
{
    public enum Kind { Line, Circle }

    [SaveInfoContract("TestShape")]
    public class ShapeSaveInfo : SaveInfo
    {
        [SaveInfoMember("Name")] public string Name { get; set; }
        [SaveInfoMember("Width")] public double Width { get; set; }
        [SaveInfoMember("Kind")] public Kind Kind { get; set; }
        [SaveInfoMember("Child")] public ShapeSaveInfo Child { get; set; }
        [SaveInfoMember("Children")] public List<ShapeSaveInfo> Children { get; set; }
        [SaveInfoMember("Values")] public List<int> Values { get; set; }
        /// <summary>
        /// IsRuntime marks a member that is not saved; the round trip expects Cache to come back
        /// null.
        /// </summary>
        [SaveInfoMember("Cache", IsRuntime = true)] public string Cache { get; set; }
    }

    [SaveInfoContract("TestCircle")]
    public class CircleSaveInfo : ShapeSaveInfo
    {
        /// <summary>
        /// Inherits every ShapeSaveInfo member and adds Radius under its own contract name.
        /// </summary>
        [SaveInfoMember("Radius")] public double Radius { get; set; }
    }

    private static XmlCompoundDocumentSaveInfoParser CreateParser()
    {
        var manager = new SaveInfoManager();
        // Each type is registered with its contract name and a factory; reading needs these to
        // turn an element name back into an object.
        manager.RegisterSaveInfoCreator(typeof(ShapeSaveInfo), new SaveInfoContractAttribute("TestShape"), () => new ShapeSaveInfo());
        manager.RegisterSaveInfoCreator(typeof(CircleSaveInfo), new SaveInfoContractAttribute("TestCircle"), () => new CircleSaveInfo());
        return new XmlCompoundDocumentSaveInfoParser(manager, new LocalReferenceManager());
    }

    [Fact]
    public void WritesATreeWithNestedAndListMembersAndReadsBackEqualValues()
    {
        var parser = CreateParser();
        // The values cover edge cases: a '<' that XML must escape, NaN, an enum, a negative int,
        // an empty string, an empty list, a null list item, and a subclass held in a member typed
        // as the base class.
        var shape = new ShapeSaveInfo
        {
            Name = "a<b", Width = double.NaN, Kind = Kind.Circle, Values = new List<int> { 3, -1 }, Cache = "runtime only",
            Child = new CircleSaveInfo { Name = "", Radius = 2.5, Children = new List<ShapeSaveInfo>() },
            Children = new List<ShapeSaveInfo> { new ShapeSaveInfo { Width = 1.25 }, null },
        };
        var stream = new MemoryStream();
        parser.Write(stream, shape);

        // A new stream over the written bytes starts at position 0, wherever Write left the first
        // stream.
        var read = Assert.IsType<ShapeSaveInfo>(parser.Read(new MemoryStream(stream.ToArray())));
        Assert.Equal("a<b", read.Name);
        Assert.True(double.IsNaN(read.Width));
        Assert.Equal(Kind.Circle, read.Kind);
        Assert.Equal(new[] { 3, -1 }, read.Values);
        Assert.Null(read.Cache);
        var child = Assert.IsType<CircleSaveInfo>(read.Child);
        Assert.Equal("", child.Name);
        Assert.Equal(2.5, child.Radius);
        Assert.Empty(child.Children);
        // Values was never set on the child, so it must stay null rather than become an empty
        // list, unlike the empty Children.
        Assert.Null(child.Values);
        Assert.Equal(2, read.Children.Count);
        Assert.Equal(1.25, read.Children[0].Width);
        Assert.Null(read.Children[1]);
    }

    [Fact]
    public void AnUnknownContractInAFileIsReportedAndNotGuessed()
    {
        // The root element and Child match a registered contract and a member, but the innermost
        // element names no registered contract.
        var file = new MemoryStream(Encoding.UTF8.GetBytes("<TestShape><Child><NoSuchShape /></Child></TestShape>"));

        var exception = Assert.Throws<InvalidDataException>(() => CreateParser().Read(file));
        Assert.Contains("NoSuchShape", exception.Message);
    }
}

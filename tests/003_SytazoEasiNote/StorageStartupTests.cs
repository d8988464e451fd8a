/*
 * Checks the document storage registration through one shared list of (type, contract, factory)
 * entries that the static field reads by reflection from a private static iterator of
 * StorageStartup. The first test checks the list itself, and the second matches it against the
 * Telescope exports of two other assemblies. The third runs SetupStorageParser and checks the
 * global SaveInfoManager and ParserManager against the same list. The fourth uses a new manager of
 * its own to check that one contract name cannot be bound to a second type. The collection
 * attribute keeps these tests from running in parallel with other tests of the same collection.
 */
using System.Reflection;
using dotnetCampus.Telescope;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Compatibility;
using Sytazo.EasiNote.CoursewareLoaders;
using Sytazo.EasiNote.Tasks;
using Sytazo.Storage;
using Sytazo.Storage.Core;

namespace Tests.Storage;

/// <summary>
/// The document's storage registration (StorageStartup.SaveInfoTypes/.Setup) without the paint setup, whose anchors are WPF elements.
/// </summary>
[Collection(nameof(EasiNoteDocumentStorage))]
public class StorageStartupTests
{
    // The list is a private iterator of StorageStartup, so it is reached by reflection.
    private static readonly List<(Type type, SaveInfoContractAttribute contractAttribute, Func<SaveInfo> creator)> All =
        ((IEnumerable<(Type, SaveInfoContractAttribute, Func<SaveInfo>)>)typeof(StorageStartup)
            .GetMethod("GetAllSaveInfo", BindingFlags.NonPublic | BindingFlags.Static)!.Invoke(null, null)!).ToList();

    [Fact]
    public void EachContractNameIsUniqueAndEachFactoryMakesItsType()
    {
        // The count is pinned, so adding an entry to GetAllSaveInfo or removing one from it must
        // change this number as well.
        Assert.Equal(298, All.Count);
        // Groups the entries by contract name and expects no group with more than one entry, since
        // registering a second type under a used name throws, as the last test shows.
        Assert.Empty(All.GroupBy(x => x.contractAttribute.Name).Where(g => g.Count() > 1).Select(g => g.Key));
        // Calls each factory once and checks the exact runtime type, so a factory that returns a
        // subclass or another SaveInfo fails here.
        Assert.All(All, x => Assert.IsType(x.type, x.creator()));
        // The class's own contract (what the export tool and SaveInfoProvider read) is the listed one.
        Assert.All(All, x => Assert.Equal(x.contractAttribute.Name,
            x.type.GetCustomAttributes(typeof(SaveInfoContractAttribute), false).Cast<SaveInfoContractAttribute>().Single().Name));
    }

    [Fact]
    public void ThePartsTelescopeExportsNameTheSameContracts()
    {
        // ChartSaveInfo and FuncSaveInfo only lead to their assemblies, and each of those
        // assemblies carries its own generated exporter type.
        foreach (var part in new[] { typeof(Sytazo.Paint.Chart.ChartSaveInfo), typeof(Sytazo.Windows.FuncDraw.FuncSaveInfo) })
        {
            // The exporter is found by its fixed generated name, and the null-forgiving operators
            // let a missing type fail with an exception rather than an assertion.
            var exporter = (ICompileTimeAttributedTypesExporter<object, SaveInfoContractAttribute>)Activator.CreateInstance(
                part.Assembly.GetType("dotnetCampus.Telescope.__AttributedTypesExport__")!)!;
            var exported = exporter.ExportAttributeTypes();
            // Without this check, an assembly that exports nothing would pass the Assert.All
            // below.
            Assert.NotEmpty(exported);
            // Each exported type must be in the reflected list under the same contract name, so a
            // class that Telescope exports but GetAllSaveInfo leaves out fails here.
            Assert.All(exported, e => Assert.Contains(All, x => x.type == e.RealType && x.contractAttribute.Name == e.Attribute.Name));
        }
    }

    [Fact]
    public void SetupRegistersEveryContractAndTheParsers()
    {
        // Registers into the static EasiNoteDocumentStorage managers, and these registrations stay
        // in place for the rest of the process.
        StorageStartup.SetupStorageParser();

        // Every listed contract name must create an instance of exactly its own type through the
        // global manager.
        Assert.All(All, x => Assert.IsType(x.type, EasiNoteDocumentStorage.SaveInfoManager.Create(x.contractAttribute.Name)));
        // An unknown name gives null instead of throwing.
        Assert.Null(EasiNoteDocumentStorage.SaveInfoManager.Create("NoSuchContract"));

        var parsers = EasiNoteDocumentStorage.ParserManager;
        // The current parser is the XML compound parser, it is the same object that is registered
        // for enbx 1.0, and it is wired to the default resource searcher and to the global
        // manager.
        var current = Assert.IsType<XmlCompoundDocumentSaveInfoParser>(parsers.CurrentParser);
        Assert.Same(current, parsers.GetParser("enbx", "1.0"));
        Assert.Same(StorageModelReferenceResourceSearcher.Default, current.Interceptor);
        Assert.Same(EasiNoteDocumentStorage.SaveInfoManager, current.SaveInfoManager);

        // The legacy parsers are built only when first needed, and both spellings of 1.0 share one.
        Assert.Null(parsers.GetParser("enb", "1.0.0.0"));
        // This call must come after the null lookup above. After it, both spellings of enb 1.0
        // return the same EasiNote3Parser instance.
        EasiNote3ParserInitializer.EnsureInitialized();
        Assert.Same(Assert.IsType<EasiNote3Parser>(parsers.GetParser("enb", "1.0.0.0")), parsers.GetParser("enb", "1.0.0.00"));
        // enb 2.0 maps to the JSON compound parser.
        Assert.IsType<JsonCompoundDocumentSaveInfoParser>(parsers.GetParser("enb", "2.0"));
    }

    [Fact]
    public void AContractNameCannotNameASecondType()
    {
        // A new manager, so this test leaves the global registrations untouched.
        var manager = new SaveInfoManager();
        var contract = new SaveInfoContractAttribute("Shape");
        manager.RegisterSaveInfoCreator(typeof(DemoSaveInfo), contract, () => new DemoSaveInfo());
        // Registering the same type under the same name a second time does not throw.
        manager.RegisterSaveInfoCreator(typeof(DemoSaveInfo), contract, () => new DemoSaveInfo());

        // A different type under a name already in use throws ArgumentException, and the first
        // registration stays in place.
        Assert.Throws<ArgumentException>(() =>
            manager.RegisterSaveInfoCreator(typeof(Demo.ShapeSaveInfo), contract, () => new Demo.ShapeSaveInfo()));
        Assert.IsType<DemoSaveInfo>(manager.Create("Shape"));
    }

    private sealed class DemoSaveInfo : SaveInfo
    {
    }
}

/*
 * Checks how a web tool manifest maps onto the WebTool and HeadToolBar models. It also checks how
 * HeadToolBar turns its string settings into a window size, a category and a window type, how the
 * head toolbar tips list deduplicates tools, and how a page's resize request is read from JSON.
 * The manifest is written to a temp file and read through ConfigurationFactory: the top-level keys
 * bind to WebTool and the section binds to HeadToolBar.
 */
extern alias WebTools;
using System.IO;
using Newtonsoft.Json;
using Sytazo.Configurations.Core;
using Sytazo.EasiNote;
using WebTools::Sytazo.EasiPlugins.WebTools;
using WebTools::Sytazo.EasiPlugins.WebTools.Models;

namespace Tests.WebTools;

public class WebToolModelTests
{
    [Fact]
    public void AManifestGivesTheToolAndItsHeadToolBarEntry()
    {
        var file = Path.Combine(Path.GetTempPath(), "manifest-" + Guid.NewGuid().ToString("N") + ".config");
        // Group General maps to the Subject category, and the lower-case fullscreen still parses
        // to FullScreen.
        File.WriteAllText(file, "Id = Foo\nVersion = 1.2\n[HeadToolBar]\nKey = FooTool\nWindowSize = 800, 600\nGroup = General\nWindowType = fullscreen\n");
        var manifest = ConfigurationFactory.FromFile(file).CreateAppConfigurator();

        var tool = manifest.Of<WebTool>();
        Assert.Equal("Foo", (string)tool.Id);
        Assert.Equal(new Version(1, 2), tool.Version);
        var entry = manifest.Of<HeadToolBar>();
        Assert.Equal("FooTool", (string)entry.Key);
        Assert.Equal(new EnValueTuple<int?, int?>(800, 600), entry.GetWindowSize());
        Assert.Equal(HeadToolBarItemCategory.Subject, entry.Category);
        Assert.Equal(WindowType.FullScreen, entry.WindowType);
    }

    [Theory]
    [InlineData("50,600")]
    [InlineData("800x600")]
    [InlineData(null)]
    public void AnUnusableWindowSizeLeavesTheSizeToTheWindow(string? size)
    {
        Assert.Equal(default, new HeadToolBar { WindowSize = size! }.GetWindowSize());
    }

    [Fact]
    public void GroupsAndWindowTypesFallBackToKnownValues()
    {
        // Group names are matched without regard to case, and an unknown group falls back to
        // WebResource. Setting Category writes the enum name back into Group.
        var entry = new HeadToolBar { Group = "teachingresource" };
        Assert.Equal(HeadToolBarItemCategory.TeachingResource, entry.Category);
        entry.Group = "Music";
        Assert.Equal(HeadToolBarItemCategory.WebResource, entry.Category);
        entry.Category = HeadToolBarItemCategory.Subject;
        Assert.Equal("Subject", (string)entry.Group);
        // WindowType is Window when nothing has been set.
        Assert.Equal(WindowType.Window, entry.WindowType);
        entry.WindowType = WindowType.OuterBrowser;
        Assert.Equal(WindowType.OuterBrowser, entry.WindowType);
    }

    [Fact]
    public void HeadToolBarTipsHoldEachToolOnceWhateverItsCase()
    {
        // Adding ignores case, so foo is refused after Foo, while the list keeps the first
        // spelling in insertion order. Removing also ignores case and returns false once the tool
        // is gone.
        var tips = new ToolEntryTipsConfiguration();
        Assert.True(tips.AddToHeadToolBar("Foo"));
        Assert.False(tips.AddToHeadToolBar("foo"));
        Assert.True(tips.AddToHeadToolBar("Bar"));
        Assert.Equal(["Foo", "Bar"], tips.HeadToolBar);
        Assert.True(tips.RemoveFromHeadToolBar("FOO"));
        Assert.False(tips.RemoveFromHeadToolBar("Foo"));
        Assert.Equal(["Bar"], tips.HeadToolBar);
    }

    [Fact]
    public void TheResizeRequestOfAPageReadsItsEnumsByName()
    {
        // Enum values arrive as camel-case names and are matched to the enum members, and
        // serializing writes them back the same way.
        var model = JsonConvert.DeserializeObject<BrowserWindowResizeModel>(
            "{\"frameWidth\":80,\"frameHeight\":60.5,\"lengthUnit\":\"percentageToCurrentScreen\",\"resizeDirection\":\"TopLeftBottomRight\"}")!;

        Assert.Equal((80, 60.5), (model.FrameWidth, model.FrameHeight));
        Assert.Equal(WindowContentLengthUnit.PercentageToCurrentScreen, model.LengthUnit);
        Assert.Equal(WindowResizeDirection.TopLeftBottomRight, model.ResizeDirection);
        Assert.Contains("\"lengthUnit\":\"percentageToCurrentScreen\"", JsonConvert.SerializeObject(model));
    }
}

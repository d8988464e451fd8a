/*
 * Checks the YAML localization path: the parser flattening a file into dotted keys, a
 * YamlLanguageSource finding cultures under a root folder and feeding the static Lang, and the
 * shipped language files holding the uninstall keys. Each test writes its fixtures under its own
 * temporary root through Write and registers sources on Lang. Dispose then clears Lang.Sources and
 * deletes the root, so no test can rely on sources left by another.
 */
using System.Globalization;
using Sytazo.BrineNex;
using Sytazo.Windows.Localization;

namespace Tests.NsisHelper;

/// <summary>
/// <see cref="Lang"/> is static: these tests run with the other Lang tests, one at a time, and leave it empty.
/// </summary>
[Collection(nameof(Lang))]
public class YamlTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own uniquely named
    /// temporary root.
    /// </summary>
    private readonly string _root = Directory.CreateTempSubdirectory("locations").FullName;

    public void Dispose()
    {
        // Sources are cleared before the folder is deleted, so Lang is left empty for the next
        // test even if the delete throws.
        Lang.Sources.Clear();
        Directory.Delete(_root, true);
    }

    private string Write(string relativePath, string text)
    {
        var path = Path.Combine(_root, relativePath);
        // Creates any intermediate folders such as zh-CHS/sub so nested relative paths can be
        // written; the path always sits under _root, so it has a parent folder.
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ParserJoinsNestedNamesWithDotsAndStripsQuotesAndComments()
    {
        // The expected dictionary shows the rules: nesting levels are joined with dots, blank
        // lines and comment lines at any indent are skipped, single or double quotes are removed
        // while a colon inside quotes stays in the value, "" gives an empty string, and a dedented
        // key such as Top starts a new root.
        var file = Write("a.yml", """
            # comment
            Lang:
              Uninstall:
                Title: "Uninstall {0}: now"

                Hint:
                  # indented comment
                  WhatYouWant: 'Tell us'
                Empty: ""
              Windows:
                Yes: Yes
            Top: plain value
            """);

        Assert.Equal(new Dictionary<string, string>
        {
            ["Lang.Uninstall.Title"] = "Uninstall {0}: now",
            ["Lang.Uninstall.Hint.WhatYouWant"] = "Tell us",
            ["Lang.Uninstall.Empty"] = "",
            ["Lang.Windows.Yes"] = "Yes",
            ["Top"] = "plain value",
        }, YamlParser.Parse(file));
    }

    [Fact]
    public void SourceReadsCultureFoldersAndCultureFilesOnly()
    {
        // Only .yml files inside a culture folder, at any depth, and root .yml files named after a
        // culture should count; c.txt, en-US.yaml and the folder that is not a culture name are
        // expected to add nothing.
        Write("zh-CHS/a.yml", "Lang:\n  A: a1\n  B: b1\n");
        Write("zh-CHS/sub/z.yml", "Lang:\n  A: a2\n");
        Write("zh-CHS/c.txt", "Lang:\n  C: c\n");
        Write("en-US.yml", "Lang:\n  A: en\n");
        Write("en-US.yaml", "Lang:\n  A: yaml\n");
        Write("not a culture/a.yml", "Lang:\n  A: x\n");
        Lang.Sources.Add(new YamlLanguageSource(_root));
        // A root that does not exist is also added; the Languages assertion expects it to add no
        // culture rather than fail.
        Lang.Sources.Add(new YamlLanguageSource(Path.Combine(_root, "missing")));

        // Sorting makes the comparison independent of the order in which sources report their
        // cultures.
        Assert.Equal(new[] { "en-US", "zh-CHS" }, Lang.Languages.Select(x => x.Culture.Name).Order());
        Lang.Current = Lang.Default = new CultureInfo("en-US");
        // Must return the en-US.yml value, not the one in en-US.yaml.
        Assert.Equal("en", Lang.Get("Lang.A"));
        // Files deeper in a culture folder are merged; the later file wins on a repeated key.
        Lang.Current = Lang.Default = new CultureInfo("zh-CHS");
        Assert.Equal("a2", Lang.Get("Lang.A"));
        Assert.Equal("b1", Lang.Get("Lang.B"));
        // Lang.C exists only in c.txt, so finding nothing shows that non-YAML files are skipped.
        Assert.False(Lang.TryGet("Lang.C", out _));
        // A reader given an explicit file list throws for a missing file, unlike a source whose
        // root folder is missing.
        Assert.Throws<FileNotFoundException>(() => new YamlLanguageReader(new[] { Path.Combine(_root, "missing.yml") }));
    }

    [Theory]
    [InlineData("en-US")]
    [InlineData("zh-CHS")]
    public void ShippedLanguagesHoldEveryKeyTheHelperUses(string culture)
    {
        // Reads the Locations folder under the test run's base directory, so these are the
        // language files that ship with the build output.
        Lang.Sources.Add(new YamlLanguageSource(Path.Combine(AppContext.BaseDirectory, "Locations")));
        Lang.Current = Lang.Default = new CultureInfo(culture);

        foreach (var key in new[] { "Title", "TextBox.MakeSureToUninstall", "RBtn.UninstallImmediately", "Hint.WhatYouWant", "Hint.ComplexOperation", "Label.Uninstalling" })
        {
            // Keys are relative to Lang.Uninstall; passing key as the message names the missing
            // key when the assertion fails.
            Assert.True(Lang.TryGet("Lang.Uninstall." + key, out _), key);
        }
    }
}

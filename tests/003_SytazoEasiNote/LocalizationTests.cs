/*
 * Tests the language sources registered with the shared Lang registry: the built-in
 * YamlCSharpLangSource tables, and YamlLanguageSource reading a folder of YAML files. The
 * constructor clears Lang.Sources and sets fr as the default culture. Dispose clears the sources
 * again, so every test starts with no sources. The collection keeps these tests together with
 * other users of the static registry.
 */
using System.Globalization;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Localizations;
using Sytazo.Windows.Localization;

namespace Tests.Localization;

/// <summary>
/// 003's language sources through <see cref="Lang"/>, as CultureStartup adds them.
/// </summary>
[Collection(nameof(Lang))]
public class LocalizationTests : IDisposable
{
    public LocalizationTests()
    {
        Lang.Sources.Clear();
        Lang.Default = new CultureInfo("fr");
    }

    public void Dispose() => Lang.Sources.Clear();

    /// <summary>
    /// ar-SA is one of the languages, but the texts expected for it are the English ones.
    /// </summary>
    [Theory]
    [InlineData("en", "OK", "Log in")]
    [InlineData("zh-CHS", "确定", "请登录")]
    [InlineData("zh-CHT", "確定", "請登入")]
    [InlineData("ar-SA", "OK", "Log in")]
    public void TheBuiltInTablesGiveEachCultureItsProgramAndUiTexts(string culture, string ok, string login)
    {
        Lang.Sources.Add(new YamlCSharpLangSource());
        // A culture can appear more than once in Languages, hence Distinct. Eight entries over
        // four cultures are expected.
        Assert.Equal(new[] { "ar-SA", "en", "zh-CHS", "zh-CHT" },
            Lang.Languages.Select(x => x.Culture.Name).Distinct().OrderBy(x => x, StringComparer.Ordinal));
        Assert.Equal(8, Lang.Languages.Count());

        Lang.Current = new CultureInfo(culture);
        Assert.Equal(ok, Lang.Get("Lang.Windows.OK"));
        Assert.Equal(login, Lang.Get("Lang.Update.Login"));
    }

    [Fact]
    public void AFolderOfYamlFilesGivesOneLanguagePerCultureFolderOrFile()
    {
        var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "en-" + Guid.NewGuid().ToString("N")));
        try
        {
            Directory.CreateDirectory(Path.Combine(root.FullName, "en", "sub"));
            // Covers a comment line, nested keys, double- and single-quoted values, a blank line,
            // a second root and an empty string. Keys are joined with dots, as in Lang.Windows.OK.
            File.WriteAllText(Path.Combine(root.FullName, "en", "a.yml"),
                "# comment\nLang:\n  Windows:\n    Yes: Yes\n    OK: \"O K\"\n  Title: 'Notes'\n\nLang2:\n  Empty: \"\"\n");
            // Files in subfolders of a culture folder are read as well.
            File.WriteAllText(Path.Combine(root.FullName, "en", "sub", "b.yml"), "Lang:\n  Hint:\n    Save: Save it\n");
            // A culture can also be a single file at the root. The fr.yaml next to it is not among
            // the expected languages.
            File.WriteAllText(Path.Combine(root.FullName, "zh-CHS.yml"), "Lang:\n  Windows:\n    Yes: 是\n");
            File.WriteAllText(Path.Combine(root.FullName, "fr.yaml"), "Lang:\n  Windows:\n    Yes: Oui\n");

            var source = new YamlLanguageSource(root.FullName);
            Assert.Equal(new[] { "en", "zh-CHS" }, source.GetLanguages().Select(x => x.Culture.Name));

            Lang.Sources.Add(source);
            Lang.Current = new CultureInfo("en");
            Assert.Equal("Yes", Lang.Get("Lang.Windows.Yes"));
            Assert.Equal("O K", Lang.Get("Lang.Windows.OK"));
            Assert.Equal("Notes", Lang.Get("Lang.Title"));
            // An empty value still counts as found.
            Assert.True(Lang.TryGet("Lang2.Empty", out var empty));
            Assert.Equal("", empty);
            Assert.Equal("Save it", Lang.Get("Lang.Hint.Save"));
            Lang.Current = new CultureInfo("zh-CHS");
            Assert.Equal("是", Lang.Get("Lang.Windows.Yes"));

            // A folder that doesn't exist gives no languages instead of throwing.
            Assert.Empty(new YamlLanguageSource(Path.Combine(root.FullName, "missing")).GetLanguages());
        }
        finally
        {
            root.Delete(true);
        }
    }
}

using System.Globalization;
using Sytazo.Windows.Localization;

namespace Tests.GurnetUIEasiNote;

/// <summary>
/// <see cref="Lang"/> is static: these tests run one at a time and leave it empty.
/// </summary>
[Collection(nameof(Lang))]
public class LangTests : IDisposable
{
    private static readonly CultureInfo French = new("fr");
    private static readonly CultureInfo English = new("en");

    /// <summary>
    /// Current is French and Default is English, so a key missing in French is looked up in
    /// English.
    /// </summary>
    public LangTests()
    {
        Lang.Sources.Clear();
        Lang.Current = French;
        Lang.Default = English;
    }

    public void Dispose() => Lang.Sources.Clear();

    [Fact]
    public void LaterSourcesWinOnARepeatedKey()
    {
        Lang.Sources.Add(new DictionaryLanguageSource { [French] = new() { ["Lang.A"] = "a1", ["Lang.B"] = "b1" } });
        Lang.Sources.Add(new DictionaryLanguageSource { [French] = new() { ["Lang.A"] = "a2" } });
        Assert.Equal("a2", Lang.Get("Lang.A"));
        Assert.Equal("b1", Lang.Get("Lang.B"));

        // A source added after a lookup is still seen.
        Lang.Sources.Add(new DictionaryLanguageSource { [French] = new() { ["Lang.A"] = "a3" } });
        Assert.Equal("a3", Lang.Get("Lang.A"));
    }

    [Fact]
    public void MissingKeysFallBackToTheDefaultLanguageThenToTheHandlers()
    {
        Lang.Sources.Add(new DictionaryLanguageSource
        {
            [French] = new() { ["Lang.A"] = "fr-a" },
            [English] = new() { ["Lang.A"] = "en-a", ["Lang.B"] = "en-b" },
        });
        LanguageKeyNotFoundEventHandler current = (_, e) => e.Key == "Lang.C" ? "current" : null;
        LanguageKeyNotFoundEventHandler fallback = (_, e) => e.Key;

        Assert.Equal("en-b", Lang.Get("Lang.B"));
        // With no handlers, a key in neither language makes TryGet return false and Get return an
        // empty string.
        Assert.False(Lang.TryGet("Lang.D", out _));
        Assert.Equal("", Lang.Get("Lang.D"));

        Lang.CurrentLanguageKeyNotFound += current;
        Lang.DefaultLanguageKeyNotFound += fallback;
        try
        {
            // Handlers are asked only after both languages miss. Lang.C is answered by the
            // current-language handler, and Lang.D falls through to the default handler, which
            // echoes the key.
            Assert.Equal("fr-a", Lang.Get("Lang.A"));
            Assert.Equal("en-b", Lang.Get("Lang.B"));
            Assert.Equal("current", Lang.Get("Lang.C"));
            Assert.Equal("Lang.D", Lang.Get("Lang.D"));
            // TryGet stays false even when a handler supplies a text for Get.
            Assert.False(Lang.TryGet("Lang.D", out _));
        }
        finally
        {
            // Lang is static, so the handlers are removed even when an assert fails.
            Lang.CurrentLanguageKeyNotFound -= current;
            Lang.DefaultLanguageKeyNotFound -= fallback;
        }
    }
}

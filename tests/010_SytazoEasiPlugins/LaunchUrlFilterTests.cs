/*
 * Exercises the URL filters that the web tool shell runs on a tool's address before launch. Each
 * filter's IsMatch receives a tool entry and an address. The managed-tool filter also consults the
 * static ManageWebToolUrlRedirectHandler.Handler, so the test sets it and restores null in
 * finally. The class joins a collection named after that handler, so it does not run alongside
 * other tests in that collection.
 */
extern alias WebTools;
using Sytazo.EasiNote.AppCenterCore.ManagedTools.Management.WebFE;
using WebTools::Sytazo.EasiPlugins.WebTools.Models;
using WebTools::Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters.UrlFilters;

namespace Tests.WebTools;

[Collection(nameof(ManageWebToolUrlRedirectHandler))]
public class LaunchUrlFilterTests
{
    private static readonly HeadToolBar Tool = new() { Key = "Foo" };

    [Theory]
    [InlineData("https://Portal.Partner.example/lesson", true)]
    [InlineData("http://portal.partner-test.example/", true)]
    [InlineData("https://partner.example/", false)]
    [InlineData("", false)]
    public void PartnerPortalAddressesGetTheToken(string url, bool matches)
    {
        Assert.Equal(matches, new BravalioUrlFilter().IsMatch(Tool, url));
    }

    [Theory]
    [InlineData("https://third.example/?u={USERID}&t={TIMESTAMP}&s={TICKET}", true)]
    [InlineData(" http://third.example/?u={SW_USER_ID}&t={TIMESTAMP}&s={TICKET}", true)]
    [InlineData("https://third.example/?u={USERID}&t={TIMESTAMP}", false)]
    [InlineData("https://third.example/?t={TIMESTAMP}&s={TICKET}", false)]
    [InlineData("file:///c:/tool/index.html?u={USERID}&t={TIMESTAMP}&s={TICKET}", false)]
    public void ThirdPartyAddressesNeedATimeStampATicketAndAUser(string url, bool matches)
    {
        Assert.Equal(matches, new ThirdContentUrlFilter().IsMatch(Tool, url));
    }

    [Fact]
    public void ManagedToolsAreRedirectedOnlyWhenTheManagementSaysSo()
    {
        var filter = new ManagedWebToolUrlFilter();
        // With no handler installed, nothing is redirected.
        Assert.False(filter.IsMatch(Tool, "https://tool.example/"));
        ManageWebToolUrlRedirectHandler.Handler = new RedirectKeys("Foo");
        try
        {
            Assert.True(filter.IsMatch(Tool, "https://tool.example/"));
            Assert.False(filter.IsMatch(new HeadToolBar { Key = "Bar" }, "https://tool.example/"));
        }
        finally
        {
            ManageWebToolUrlRedirectHandler.Handler = null;
        }
    }

    /// <summary>
    /// Handler that claims only the tool key it was created with and returns the address unchanged.
    /// </summary>
    private sealed class RedirectKeys(string key) : ManageWebToolUrlRedirectHandler
    {
        public override bool Match(string toolKey) => toolKey == key;

        public override string Filter(string toolKey, string url) => url;
    }
}

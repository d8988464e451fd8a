using Sytazo.GurnetUI.EasiNote;

namespace Tests.GurnetUIEasiNote;

public class GurnetMessageViewModelTests
{
    [Fact]
    public void LargeModeWidensAnUnsetContentWidthAfterAnnouncingTheMode()
    {
        var viewModel = new GurnetMessageViewModel();
        var changes = new List<string?>();
        viewModel.PropertyChanged += (_, e) => changes.Add(e.PropertyName);
        Assert.Equal(320, viewModel.ContentWidth);

        // ContentWidth moves from its default 320 to 360 only when it is unset. WindowMode is
        // announced before ContentWidth.
        viewModel.WindowMode = GurnetMessageWindowMode.Large;

        Assert.Equal(360, viewModel.ContentWidth);
        Assert.Equal(["WindowMode", "ContentWidth"], changes);
    }

    [Fact]
    public void AWidthSetBeforehandSurvivesLargeMode()
    {
        // A width set before the mode change (500) is kept.
        var viewModel = new GurnetCommonMessageViewModel { ContentWidth = 500 };

        viewModel.WindowMode = GurnetMessageWindowMode.Large;

        Assert.Equal(500, viewModel.ContentWidth);
    }
}

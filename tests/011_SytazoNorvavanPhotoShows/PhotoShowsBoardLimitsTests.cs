using Sytazo.Norvavan.PhotoShows;

namespace Tests.PhotoShows;

public class PhotoShowsBoardLimitsTests
{
    [Theory]
    [InlineData(2.9, 4)] // within 0.25 of step 3, so the next step up
    [InlineData(5, 5)]   // already at the largest step
    public void ZoomingInGoesOneStepUpAndStopsAtTheLargest(double scale, double expected) =>
        Assert.Equal(expected, PhotoShowsBoardLimits.GetLargerPhotoScale(scale));

    [Theory]
    [InlineData(3.1, 2)] // within 0.25 of step 3, so the next step down
    [InlineData(3.3, 3)] // more than 0.25 past step 3, so back to 3
    [InlineData(1, 1)]   // already at the smallest step
    public void ZoomingOutGoesOneStepDownAndStopsAtTheSmallest(double scale, double expected) =>
        Assert.Equal(expected, PhotoShowsBoardLimits.GetSmallerPhotoScale(scale));
}

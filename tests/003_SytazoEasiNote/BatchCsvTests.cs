/*
 * Checks that ParseAsync streams each row's id and numeric version from a CSV file and drops the
 * rows that don't fit.
 */
using Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Utils;

namespace Tests.Startup;

public class BatchCsvTests
{
    [Fact]
    public async Task TheBatchFileGivesEachCoursewareAndVersion()
    {
        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
        // The rows cover a header, a quoted id, a blank line, a padded number and a non-numeric
        // version.
        File.WriteAllText(file, "id,version\n\"c1\",3\n\nc2, 7\nc3,x\n");
        var rows = new List<(string, int)>();

        await foreach (var row in EasiNoteCoursewareBatchCsvTaskFileHelper.ParseAsync(new FileInfo(file)))
        {
            rows.Add(row);
        }

        Assert.Equal(new[] { ("c1", 3), ("c2", 7) }, rows);
    }
}

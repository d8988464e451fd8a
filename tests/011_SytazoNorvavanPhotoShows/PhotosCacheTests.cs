/*
 * Serves photo files from a local server, then points the static PhotosCache at it and at a fresh
 * cache folder. GetPhotoByPhotoId returns at once with a photo whose IsDownloading flag clears
 * when the download ends. The loop therefore polls both photos for up to 100 × 50 ms, or five
 * seconds. A missing photo finishes without a file. Asking again for a cached id gives the same
 * object without another download.
 */
using PhotoService;
using Sytazo.Norvavan.PhotoShows;

namespace Tests.PhotoShows;

public class PhotosCacheTests
{
    [Fact]
    public async Task PhotosAreDownloadedOnceIntoTheCacheAndAMissingOneFails()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "photos-" + Guid.NewGuid().ToString("N"))).FullName;
        var id = Guid.NewGuid().ToString("N");
        var photos = Directory.CreateDirectory(Path.Combine(folder, "service")).FullName;
        File.WriteAllBytes(Path.Combine(photos, id + ".jpg"), new byte[] { 1, 2, 3 });
        var prefix = $"http://127.0.0.1:{20000 + Random.Shared.Next(2000)}/";
        using var server = new PhotoServer(photos, prefix);
        server.Start();
        PhotosCache.ServiceAddress = new Uri(prefix);
        PhotosCache.CacheFolder = Path.Combine(folder, "cache");

        var photo = PhotosCache.GetPhotoByPhotoId(id);
        var missing = PhotosCache.GetPhotoByPhotoId(id + "-missing");
        for (var i = 0; i < 100 && (photo.IsDownloading || missing.IsDownloading); i++) await Task.Delay(50);

        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(photo.Path));
        Assert.False(missing.IsDownloading);
        Assert.False(File.Exists(missing.Path));
        Assert.Same(photo, PhotosCache.GetPhotoByPhotoId(id));
        Assert.False(photo.IsDownloading); // the cached file is used, nothing is downloaded again
    }
}

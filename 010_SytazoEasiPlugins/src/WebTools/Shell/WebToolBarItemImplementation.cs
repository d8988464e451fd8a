/*
 * Shared behaviour behind web tool toolbar buttons. The constructor resolves the tool's URL once.
 * The command produced by LaunchUrlInBrowser runs launch filters, reports an open event, and then
 * shows the page in the system browser or in a built-in browser window that reports a close event.
 * TryAddImageResourceAsync decodes icon files, SVG or bitmap, on a worker thread and stores them
 * as application resources. ConvertWebKernalVersionToIeMajorVersion maps a kernel version string
 * to an IE major version.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sytazo.EasiNote.UI.CommonWindow.BrowserContexts;
using Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters;
using Sytazo.IO;
using Sytazo.Net.WebServices.EventReport;
using Sytazo.Windows.Input;
using Sytazo.EasiNote;
using Sytazo.EasiNote.UI.CommonWindow;
using Sytazo.EasiNote.UIItems.Browser;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.Utils.Browsers;
using Sytazo.EasiNote.Utils.Windows;
using Sytazo.EasiPlugins.WebTools.Models;
using Sytazo.EasiPlugins.WebTools.Utils;
using Sytazo.Paint.Framework;
using SharpVectors.Converters;
using SharpVectors.Renderers.Wpf;

namespace Sytazo.EasiPlugins.WebTools.Shell
{
    class WebToolBarItemImplementation<TWebItem, TUIItem>
        where TWebItem : ExtensionUIItem
        where TUIItem : UIItem
    {
        private readonly TWebItem _webItem;
        private readonly string _entryKey;
        private readonly DirectoryInfo _workingDirectory;
        private readonly string _url;
        private readonly Func<Window?> _ownerProvider;
        private readonly string _webKernalVersion;
        private readonly Func<ImageSource?>? _iconProvider;

        public WebToolBarItemImplementation(
            DirectoryInfo workingDirectory,
            TWebItem webItem,
            string entryKey,
            string webKernalVersion,
            Func<Window?> ownerProvider,
            Func<ImageSource?>? iconProvider = null)
        {
            _workingDirectory = workingDirectory;
            _webItem = webItem;
            _entryKey = entryKey;
            _ownerProvider = ownerProvider;
            _webKernalVersion = webKernalVersion;
            _iconProvider = iconProvider;
            _url = webItem.Url.StartsWith("http", StringComparison.OrdinalIgnoreCase)
                ? webItem.Url
                : new Uri(Path.Combine(workingDirectory.FullName, webItem.Url)).AbsoluteUri;
        }

        /// <summary>
        /// Each execution of the returned command runs the whole launch sequence again.
        /// </summary>
        internal ICommand LaunchUrlInBrowser()
        {
            return new DelegateCommand(LaunchUrlInBrowserCore);
        }

        private void LaunchUrlInBrowserCore()
        {
            // Filters can replace the URL, title and icon; a null context or a null member falls
            // back to the configured value.
            var filters = LaunchUrlFilterFactory.GetFilter(_webItem, _url);
            var filterContext = LaunchUrlFilterFactory.ApplyFilter(filters, _webItem, _url);

            var url = filterContext?.Url ?? _url;
            var title = filterContext?.Title ?? _webItem.Name;
            // The icon provider is called here, at launch time, so it sees icons registered after
            // construction.
            var favIcon = filterContext?.Icon ?? _iconProvider?.Invoke();

            // Filter type names are logged only when at least one filter matched.
            if (filters.Any())
            {
                var typeNames = string.Join(";", filters.Select(f => f.GetType().Name));
                Log.Info($"LaunchUrlInBrowserCore Filter: {typeNames}; {url}");
            }

            // The event name includes the entry key, for example
            // "WebTool_Editing_HeaderToolbar_Open", so head and display buttons are counted
            // separately.
            EN.Collection.ReportEvent($"WebTool_{_entryKey}_Open", _webItem.Key);

            // Pages opened in the system browser report only the open event, because no window is
            // created to raise a close event.
            if (_webItem.WindowType == WindowType.OuterBrowser)
            {
                Explorer.OpenLink(url);
            }
            else
            {
                // Only display-toolbar items carry a close-button position; for other items the
                // value stays null.
                Thickness? thickness = null;
                if (_webItem is DisplayToolBar displayToolbarItem)
                {
                    thickness = displayToolbarItem.CloseButtonPosition;
                }

                var context = CommonBrowserContextBuilder.Build(_webItem);
                var (width, height) = _webItem.GetWindowSize();
                var window =
                    CommonBrowserCallbackInvoker.CreateBrowserWithCommonBrowserCallback(
                        context,
                        url,
                        title,
                        favIcon,
                         _ownerProvider(),
                        _webItem.WindowType == WindowType.FullScreen,
                        width == null ? null : (double?)width.Value,
                        height == null ? null : (double?)height.Value,
                         thickness);

                // The window is given to the context only after it exists, because the builder
                // needs the context first.
                context.Window = window;

                // Removing the handler before adding it means the close event is reported once
                // even if the same window comes back already subscribed.
                window.Closed -= BrowserWindowOnClosed;
                window.Closed += BrowserWindowOnClosed;

                if (_webItem.UseModalDialog) window.EnsureShowModalDialog();
                else window.Show();
            }
        }

        private void BrowserWindowOnClosed(object? sender, EventArgs e)
        {
            EN.Collection.ReportEvent($"WebTool_{_entryKey}_Close", _webItem.Key);
        }

        /// <summary>
        /// Returns the resource key on success and an empty string when the path is blank or the
        /// image cannot be created; callers treat the empty string as meaning no image.
        /// </summary>
        internal async Task<string?> TryAddImageResourceAsync(string resourceKey, string relativePath, int desiredWidth, int desiredHeight)
        {
            if (!string.IsNullOrWhiteSpace(relativePath))
            {
                var imageSource = await CreateBitmap(Path.Combine(_workingDirectory.FullName, relativePath), desiredWidth, desiredHeight);

                if (imageSource != null)
                {
                    Application.Current.Resources[resourceKey] = imageSource;
                    return resourceKey;
                }
                return "";
            }
            return "";
        }

        private static async Task<ImageSource?> CreateBitmap(string file, int desiredWidth, int desiredHeight)
        {
            // Reading and decoding run on a thread-pool thread; the resulting images are frozen so
            // the UI thread can use them.
            return await Task.Run(async () =>
            {
                if (!System.IO.File.Exists(file)) return null;

                try
                {
                    // The file is copied into memory so the file handle closes when the using
                    // block ends, while decoding reads from the copy.
                    var ms = new MemoryStream();
                    using (var sourceStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        sourceStream.CopyTo(ms);
                        ms.Seek(0, SeekOrigin.Begin);

                        // The extension test is case-sensitive, so only a lowercase ".svg" takes
                        // the vector path.
                        return Path.GetExtension(file) == ".svg"
                            ? CreateSvgImage(ms)
                            : CreateBitmapImage(ms, desiredWidth, desiredHeight);
                    }
                }
                catch (Exception ex)
                {
                    // Any read or decode exception is logged with the file path and becomes null,
                    // which the caller turns into an empty key.
                    Log.Error("CreateBitmap Error. " + file, ex);
                    return null;
                }
            });
        }

        #region CreateBitmap

        /// <summary>
        /// SVG files become scalable drawings, and the requested width and height are not applied
        /// to them.
        /// </summary>
        private static ImageSource? CreateSvgImage(Stream sourceStream)
        {
            var wpfSettings = new WpfDrawingSettings();

            using var reader = new FileSvgReader(wpfSettings, false);
            var drawing = reader.Read(sourceStream);
            if (drawing is not null)
            {
                var  drawingImage = new DrawingImage(drawing);
                drawingImage.Freeze();
                return drawingImage;
            }
            return null;
        }

        private static ImageSource? CreateBitmapImage(Stream sourceStream, int desiredWidth, int desiredHeight)
        {
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = sourceStream;
            bitmapImage.EndInit();

            // The bitmap is drawn into a rectangle of the requested size, so a 48x48 PNG requested
            // at 24x24 yields a 24x24 drawing.
            var drawingImage = new DrawingImage(new ImageDrawing(
                bitmapImage,
                new Rect(0, 0, desiredWidth, desiredHeight)));
            drawingImage.Freeze();

            return drawingImage;
        }

        #endregion

        /// <summary>
        /// Every unmatched case falls back to IE12. For example, "Chrome;IE=9" gives IE12 because
        /// the Chromium/Chrome test comes first, "IE=11" gives IE11, and "IE=7" gives IE12.
        /// </summary>
        public static IeMajorVersion ConvertWebKernalVersionToIeMajorVersion(string kernalVersion)
        {
            var versionString = kernalVersion;
            if (string.IsNullOrWhiteSpace(versionString))
            {
                return IeMajorVersion.IE12;
            }

            // Empty entries are dropped, so ";;" gives an empty list and returns IE12.
            var list = versionString.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (list.Count <= 0)
            {
                return IeMajorVersion.IE12;
            }

            if (list.Find(x => x.StartsWith("Chromium", StringComparison.OrdinalIgnoreCase) || x.StartsWith("Chrome", StringComparison.OrdinalIgnoreCase)) is not null)
            {
                return IeMajorVersion.IE12;
            }
            // Only the first entry starting with "IE" is used. The character after "IE" is skipped
            // and the rest is taken as the number, so "IE=10" yields "10"; entries shorter than
            // four characters fall through to IE12.
            if (list.Find(x => x.StartsWith("IE", StringComparison.OrdinalIgnoreCase)) is { } ieVersionString && ieVersionString.Length >= 4)
            {
                var ieVersion = ieVersionString.Substring(3, ieVersionString.Length - 3);
                return ieVersion switch
                {
                    "8" => IeMajorVersion.IE8,
                    "9" => IeMajorVersion.IE9,
                    "10" => IeMajorVersion.IE10,
                    "11" => IeMajorVersion.IE11,
                    "12" => IeMajorVersion.IE12,
                    _ => IeMajorVersion.IE12,
                };
            }
            return IeMajorVersion.IE12;
        }
    }
}

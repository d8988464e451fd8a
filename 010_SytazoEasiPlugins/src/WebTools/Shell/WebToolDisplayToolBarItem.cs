/*
 * Display-toolbar button for a web tool on the displaying board. It uses
 * WebToolBarItemImplementation in the same way as the head toolbar, but its owner window is the
 * displaying board and it has no subject predicate. Its button icon is a vector geometry parsed
 * from the configuration and registered as an application resource. The 32x32 window icon used as
 * the browser favicon loads in the background.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Media;
using Sytazo.EasiPlugins.WebTools.Utils;
using Sytazo.EasiNote;
using Sytazo.EasiNote.AppCenterCore.ManagedTools;
using Sytazo.EasiNote.AppCenterCore.ManagedTools.Local;
using Sytazo.EasiNote.AppCenterCore.Utils;
using Sytazo.EasiPlugins.WebTools.FeatureEntry;
using Sytazo.EasiPlugins.WebTools.Models;

namespace Sytazo.EasiPlugins.WebTools.Shell
{
    public class WebToolDisplayToolBarItem : DisplayToolBarItem
    {
        public WebToolDisplayToolBarItem(DirectoryInfo workingDirectory, DisplayToolBar item, string webKernalVersion)
        {
            var impl = new WebToolBarItemImplementation<DisplayToolBar, DisplayToolBarItem>(
                workingDirectory,
                item,
                "Display_Toolbar",
                webKernalVersion,
                () => Window.GetWindow(EN.DisplayingBoardApi.Board),
                () => (ImageSource?)Application.Current.TryFindResource("Image.WebTool.DisplayToolBar.WindowIcon." + item.Key));

            // The key is built by WebToolUIItemKeyBuilder and is also used for the feature-switch
            // lookup in VisibilityPredicate.
            Key = WebToolUIItemKeyBuilder.BuildDisplayToolBarItem(item.Key);
            SortHint = item.SortHint;
            Type = item.Group;
            SetValue(TextProperty, item.Name);
            Command = impl.LaunchUrlInBrowser();
            // Uses the same chain as the head toolbar: a check blocks only on an explicit false.
            // The install-folder check runs only for unauthenticated accounts, and the feature
            // switch defaults to visible.
            VisibilityPredicate = () =>
            {

                {
                    var available = LocalManagedToolFactory.GetAvailableByPluginKey(item.Key);
                    if (available is not null && !available.Value)
                        return false;
                }
                {
                    var available = ManagedToolsFactory.Instance.AvailableProvider.CheckVisibilityByResourceId(item.Key);
                    if (available is not null && !available.Value)
                        return false;
                }
                if (!EN.Account.IsAuth)
                {
                    var installFolder = workingDirectory.FullName;
                    var available = ManagedToolsFactory.Instance.AvailableProvider.CheckVisibilityByInstallFolder(installFolder);
                    if (available is not null && !available.Value)
                        return false;
                }
                return FeatureEntryFactory.IsEnable(Key) ?? true;
            };

            // IconKey is set only when the geometry string parses; otherwise the button keeps
            // whatever icon its base class provides.
            if (TryParseGeometry(item.IconGeometry_Hd, out var geometry))
            {
                // The resource name includes the tool key, so each tool's geometry gets its own
                // slot and reloading the same tool overwrites it.
                var geometryKey = "Geometry.WebTool.DisplayToolBar." + item.Key;
                Application.Current.Resources[geometryKey] = geometry;
                IconKey = geometryKey;
            }

            var windowIconKey = "Image.WebTool.DisplayToolBar.WindowIcon." + item.Key;
            // Not awaited; until it completes, the favicon lookup made at launch finds no resource
            // and passes null to the browser window.
            _ = impl.TryAddImageResourceAsync(
                windowIconKey,
                DpiDependentResourceLocator.GetWindowIcon(item), 32, 32);
        }

        /// <summary>
        /// Turns blank input and any parse exception, such as malformed path data, into false with
        /// a null geometry, so the caller needs no try/catch.
        /// </summary>
        private static bool TryParseGeometry(string geometryString, [NotNullWhen(true)] out Geometry? geometry)
        {
            if (string.IsNullOrWhiteSpace(geometryString))
            {
                geometry = null;
                return false;
            }

            try
            {
                geometry = Geometry.Parse(geometryString);
                return true;
            }
            catch (Exception)
            {
                geometry = null;
                return false;
            }
        }
    }
}

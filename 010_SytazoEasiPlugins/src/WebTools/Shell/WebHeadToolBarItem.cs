/*
 * Head-toolbar button for a web tool on the editing board. The constructor wraps the configuration
 * in WebToolBarItemImplementation, with the editing board's window as the browser owner and the
 * registered window-icon resource as its icon, and the button's command opens the tool's URL.
 * Predicate limits the button to subjects listed in DefaultSubjectsMap. VisibilityPredicate chains
 * availability checks. InitImage loads three icon sizes in the background and sets ImageSourceKey
 * once the main icon is ready.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Sytazo.EasiPlugins.WebTools.Utils;
using Sytazo.Windows.Input;
using Sytazo.EasiNote;
using Sytazo.EasiNote.AppCenterCore.ManagedTools;
using Sytazo.EasiNote.AppCenterCore.ManagedTools.Local;
using Sytazo.EasiNote.AppCenterCore.Utils;
using Sytazo.EasiPlugins.WebTools.FeatureEntry;
using Sytazo.EasiPlugins.WebTools.Models;
using Sytazo.IO;

namespace Sytazo.EasiPlugins.WebTools.Shell
{
    public class WebHeadToolBarItem : HeadToolBarItem
    {
        /// <summary>
        /// 默认可见学科
        /// </summary>
        public static IReadOnlyDictionary<string, Subjects[]> DefaultSubjectsMap = new Dictionary<string, Subjects[]>
        {
            { "PeriodicTable", new []{ Subjects.Chemistry } }
        };

        public WebHeadToolBarItem(DirectoryInfo workingDirectory, Sytazo.EasiPlugins.WebTools.Models.HeadToolBar item, string webKernalVersion)
        {
            // Both providers are lambdas that run when the browser is launched, not here, so the
            // window icon that InitImage registers later is found if it has finished loading by
            // then.
            var impl = new WebToolBarItemImplementation<Sytazo.EasiPlugins.WebTools.Models.HeadToolBar, HeadToolBarItem>(
                workingDirectory,
                item,
                "Editing_HeaderToolbar",
                webKernalVersion,
                () => Window.GetWindow(EN.EditingBoardApi.Board),
                () => (ImageSource?)Application.Current.TryFindResource("Image.WebTool.HeadToolBar.WindowIcon." + item.Key));

            Key = WebToolUIItemKeyBuilder.BuildEditingHeadToolBarItemKey(item.Key);
            SortHint = item.SortHint;
            Type = item.Group;
            Command = impl.LaunchUrlInBrowser();
            SetValue(TextProperty, item.Name);
            StyleSourceKey = "Style.ToolBarButton";
            Description = item.ToolTipDescription;
            // Returns true only when the tool key is in DefaultSubjectsMap and the event's subject
            // is listed. For example, PeriodicTable is true for Chemistry and false for any other
            // subject, and every other tool key is false.
            Predicate = e =>
            {
                foreach (var webKey in DefaultSubjectsMap)
                {
                    if (string.Equals(webKey.Key, item.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        return webKey.Value?.Any(subject => subject == e.Subject) ?? false;
                    }
                }
                return false;
            };
            // Each check blocks only on an explicit false; a null result means no opinion and
            // falls through. The order is local plugin, resource id, install folder, and finally
            // the feature switch.
            VisibilityPredicate = () =>
            {

                {
                    var available = LocalManagedToolFactory.GetAvailableByPluginKey(item.Key);
                    if(available is not null && !available.Value)
                        return false;
                }
                {
                    var available = ManagedToolsFactory.Instance.AvailableProvider.CheckVisibilityByResourceId(item.Key);
                    if (available is not null && !available.Value)
                        return false;
                }
                // The install-folder check runs only while the account is not authenticated.
                if (!EN.Account.IsAuth)
                {
                    var installFolder = workingDirectory.FullName;
                    var available = ManagedToolsFactory.Instance.AvailableProvider.CheckVisibilityByInstallFolder(installFolder);
                    if (available is not null && !available.Value)
                        return false;
                }
                // Uses the built UI key, not the raw tool key, and defaults to visible when the
                // feature switch has no entry.
                return FeatureEntryFactory.IsEnable(Key) ?? true;
            };
            
            // Not awaited, so the constructor returns before any icon is loaded and ImageSourceKey
            // stays unset until the main icon finishes.
            InitImage(item, impl);
        }

        private async Task InitImage(Sytazo.EasiPlugins.WebTools.Models.HeadToolBar item, WebToolBarItemImplementation<Sytazo.EasiPlugins.WebTools.Models.HeadToolBar, HeadToolBarItem> impl)
        {
            // Only the 24x24 icon is awaited, because its key becomes ImageSourceKey; it is an
            // empty string when the file is missing or unreadable.
            var normalImageKey = await impl.TryAddImageResourceAsync(
                "Image.WebTool.HeadToolBar." + item.Key,
                DpiDependentResourceLocator.GetIcon(item), 24, 24);
            // The tab and window icons are started without waiting; their keys are looked up by
            // name elsewhere.
            _ = impl.TryAddImageResourceAsync(
                "Image.WebTool.HeadToolBar." + item.Key + ".TabUI",
                DpiDependentResourceLocator.GetTabUIIcon(item), 20, 20);
            _ = impl.TryAddImageResourceAsync(
                "Image.WebTool.HeadToolBar.WindowIcon." + item.Key,
                DpiDependentResourceLocator.GetWindowIcon(item), 16, 16);

            ImageSourceKey = normalImageKey;
        }
    }
}

/*
 * Loads a display toolbar tool from its configuration. TryLoad returns null when the tool has no
 * key or loading throws; otherwise it picks the toolbar placement and builds the UI item on the
 * application dispatcher. Callers unpack the result through Deconstruct into the item, its
 * configuration and its placement attribute.
 */
using Sytazo.EasiNote;
using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Rennorex.Logging;
using DisplayToolBarConfigs = Sytazo.EasiPlugins.WebTools.Models.DisplayToolBar;

namespace Sytazo.EasiPlugins.WebTools.Shell
{
    public class DisplayToolBarLoader
    {
        private readonly WebToolDisplayToolBarItem _uiItem;
        private readonly DisplayToolBarConfigs _webItem;

        private readonly UIItemAttribute _attribute;
        private readonly ILogger _logger;

        public DisplayToolBarLoader(WebToolDisplayToolBarItem uiItem, DisplayToolBarConfigs webItem, UIItemAttribute attribute, ILogger logger)
        {
            _uiItem = uiItem;
            _webItem = webItem;
            _attribute = attribute;
            _logger = logger;
        }

        internal static async System.Threading.Tasks.Task<DisplayToolBarLoader> TryLoad(DirectoryInfo toolDirectory, Configurations.IAppConfigurator tool, ILogger logger)
        {
            var configs = tool.Of<DisplayToolBarConfigs>();
            // True when Key is null, empty or whitespace, so keyless tools are skipped.
            if (!string.IsNullOrWhiteSpace(configs.Key) is false)
                return null;

            try
            {
                string webKernalVersion;
                UIItemAttribute attribute;
                // The toolbar section's own web kernel wins; the tool-wide value is used only when
                // that is null.
                webKernalVersion = configs.WebKernal ?? tool.Of<Models.WebTool>().WebKernal;

                var v517pb76000 = new Version(5, 1, 17, 76000);
                var toolbarPurpose = Utils.SafeEN.UIItemPurposes.ToolBar;
                var enVersion = EN.Info.Version;
                if (Version.TryParse(enVersion, out var current) && current > v517pb76000 && configs.ShowInExternalToolsArea)
                {
                    toolbarPurpose = Utils.SafeEN.UIItemPurposes.ExtendToolBar;
                }
                attribute = new(toolbarPurpose);


                // Going through the dispatcher runs the item's construction on the UI thread.
                return await Application.Current.Dispatcher.InvokeAsync(() =>
                    new DisplayToolBarLoader(new WebToolDisplayToolBarItem(toolDirectory, configs, webKernalVersion), configs, attribute, logger)
                );
            }
            catch (Exception ex)
            {
                logger.Error($"[DisplayToolBarLoader] 加载授课工具失败 {toolDirectory}", ex);
                return null;
            }


        }

        public void Deconstruct(out WebToolDisplayToolBarItem uiItem, out DisplayToolBarConfigs webItem, out UIItemAttribute attribute)
        {
            uiItem = _uiItem;
            webItem = _webItem;
            attribute = _attribute;
        }
    }
}

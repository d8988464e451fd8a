/*
 * Builds the head-toolbar button for one web tool from its configuration, and lets the caller
 * unpack that button, its configuration and its UI item attribute. TryLoad reads the HeadToolBar
 * section and picks the web kernel version. It then creates the WebHeadToolBarItem on the
 * application dispatcher, because that item is a WPF element. It returns null when the key is
 * blank, when there is no current Application, or when creation throws. Deconstruct hands the
 * three parts back.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.Configurations;
using Sytazo.Core;
using Sytazo.EasiNote;
using Sytazo.EasiPlugins.WebTools.Models;
using Sytazo.EasiPlugins.WebTools.Shell;
using Sytazo.IO;
using Sytazo.Paint.Framework;
using Rennorex.Logging;
using File = System.IO.File;

namespace Sytazo.EasiPlugins.WebTools.Shell
{
    public class HeadToolBarLoader
    {
        public HeadToolBarLoader(WebHeadToolBarItem uiItem, Sytazo.EasiPlugins.WebTools.Models.HeadToolBar webItem, UIItemAttribute attribute, ILogger logger)
        {
            _uiItem = uiItem;
            _webItem = webItem;
            _attribute = attribute;
            _logger = logger;
        }

        /// <summary>
        /// Lets callers write `var (ui, web, attribute) = loader;` to take the three stored parts
        /// out together.
        /// </summary>
        public void Deconstruct(out WebHeadToolBarItem uiItem, out Sytazo.EasiPlugins.WebTools.Models.HeadToolBar webItem, out UIItemAttribute attribute)
        {
            uiItem = _uiItem;
            webItem = _webItem;
            attribute = _attribute;
        }

        /// <summary>
        /// Used as a probe: a tool without a head toolbar entry, or one that fails to build, gives
        /// null instead of throwing.
        /// </summary>
        internal static async Task<HeadToolBarLoader?> TryLoad(
            DirectoryInfo toolDirectory,
            IAppConfigurator tool,
            ILogger logger)
        {
            var configs = tool.Of<Sytazo.EasiPlugins.WebTools.Models.HeadToolBar>();
            // A blank key means the tool declares no head toolbar button, so the method skips
            // straight to returning null.
            if (!string.IsNullOrWhiteSpace(configs.Key))
            {
                try
                {
                    // The head toolbar's own kernel setting wins, and the WebTool section's value
                    // is used only when it is null.
                    var webKernalVersion = configs.WebKernal ?? tool.Of<Models.WebTool>().WebKernal;
                    var attribute = new UIItemAttribute("EduBoard.V5.HeadToolBarItem");
                    if (Application.Current is { } app)
                    {
                        // The UI item is constructed on the dispatcher thread because it is a WPF
                        // object; without an Application this branch is skipped and null is
                        // returned.
                        return await app.Dispatcher.InvokeAsync(() =>
                        {
                            var uiItem = new WebHeadToolBarItem(
                                toolDirectory,
                                configs,
                                webKernalVersion);

                            return new HeadToolBarLoader(uiItem, configs, attribute, logger);
                        });
                    }
                }
                catch (Exception e)
                {
                    // The tool directory is included in the log so the failing tool can be found.
                    logger.Error($"[HeadToolBarLoader] 加载备课工具失败 {toolDirectory}", e);
                }
            }

            return null;
        }

        /// <summary>
        /// These are set only by the constructor and are read back only through Deconstruct.
        /// </summary>
        private readonly WebHeadToolBarItem? _uiItem;
        private readonly Sytazo.EasiPlugins.WebTools.Models.HeadToolBar? _webItem;
        private readonly UIItemAttribute? _attribute;
        private readonly ILogger _logger;
    }
}

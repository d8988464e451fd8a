/*
 * Groups string identifiers for where a UI item is placed in the host. They cover tool and
 * function bars, board and element edit or display menus, the head toolbar, title bars and
 * application menus. Title bars come in Cloud and All variants, and application menus add a Shell
 * variant.
 */
namespace Sytazo.EasiPlugins.WebTools.Utils
{
    public class SafeEN
    {
        public static class UIItemPurposes
        {
            public const string ToolBar = "EduBoard.V5.ToolBarItem";
            /// <summary>
            /// DisplayToolBarLoader chooses this over ToolBar only for hosts newer than
            /// 5.1.17.76000 whose config asks for the external tools area.
            /// </summary>
            public const string ExtendToolBar = "EduBoard.V5.ExtendToolBar";
            public const string FunctionBar = "EduBoard.V5.FunctionBarItem";

            public const string BoardEditMenu = "EduBoard.V5.BoardEditMenuItem";
            public const string BoardDisplayMenu = "EduBoard.V5.BoardDisplayMenuItem";

            public const string ElementEditMenu = "EduBoard.V5.ElementEditMenuItem";
            public const string ElementDisplayMenu = "EduBoard.V5.ElementDisplayMenuItem";

            public const string HeadToolBar = "EduBoard.V5.HeadToolBarItem";

            public const string CloudTitleBar = "EduBoard.V5.ExtendedTitleBar.Cloud";
            public const string AllTitleBar = "EduBoard.V5.ExtendedTitleBar.All";

            public const string ShellApplicationMenu = "EduBoard.V5.ApplicationMenu.Shell";
            public const string CloudApplicationMenu = "EduBoard.V5.ApplicationMenu.Cloud";
            public const string AllApplicationMenu = "EduBoard.V5.ApplicationMenu.All";
        }
    }
}

/*
 * Gives startup code one setter per EN shell member; each plainly assigns, so calling it again
 * replaces the earlier value.
 */
using Sytazo.EasiNote.EditableProperty;

namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        public static partial class ENStaticInfoHelper
        {
            /// <summary>
            /// Shell 的生命周期，由启动任务设置
            /// </summary>
            public static void SetAppLifeCycle(IAppLifeCycle appLifeCycle) => App = appLifeCycle;

            /// <summary>
            /// CurrentBoardApi falls back to this board whenever the app is not in display mode,
            /// including before App is set.
            /// </summary>
            public static void SetEditingBoardApi(IBoardApi boardApi) => EditingBoardApi = boardApi;

            /// <summary>
            /// Used only while in display mode.
            /// </summary>
            public static void SetDisplayingBoardApi(IBoardApi boardApi) => DisplayingBoardApi = boardApi;

            public static void SetNotification(IEasiNotification notification) => Notification = notification;

            public static void SetPropertyEditor(IPropertyEditorProvider propertyEditor) => PropertyEditor = propertyEditor;
        }
    }
}

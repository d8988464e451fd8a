using Sytazo.EasiNote.Business.Storage;
using Sytazo.EasiNote.EditableProperty;
using Sytazo.Composition;

namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        /// <summary>
        /// 程序的生命周期，由启动任务设置
        /// </summary>
        public static IAppLifeCycle? App { get; private set; }

        /// <summary>
        /// 编辑窗口的画板
        /// </summary>
        public static IBoardApi EditingBoardApi { get; private set; } = null!;

        /// <summary>
        /// 授课窗口的画板
        /// </summary>
        public static IBoardApi DisplayingBoardApi { get; private set; } = null!;

        /// <summary>
        /// 当前模式下的画板：授课时为授课窗口的画板，否则为编辑窗口的画板
        /// </summary>
        public static IBoardApi CurrentBoardApi => App?.CurrentMode == AppMode.Display ? DisplayingBoardApi : EditingBoardApi;

        /// <summary>
        /// 属性面板
        /// </summary>
        public static IPropertyEditorProvider PropertyEditor { get; private set; } = null!;

        /// <summary>
        /// 当前打开的文稿，从容器取得
        /// </summary>
        public static IDocumentProvider Document => Container.Current.Get<IDocumentProvider>();
    }
}

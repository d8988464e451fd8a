using Sytazo.Composition;
using Sytazo.EasiNote.Business.Courseware;
using Sytazo.EasiNote.Business.Storage;
using Sytazo.EasiNote.EditableProperty;
using Sytazo.EasiNote.UI.ShellCore;

namespace Sytazo.EasiNote
{
    public static partial class InternalApi
    {
        /// <summary>
        /// Shell 的编辑与授课窗口
        /// </summary>
        public static IShellUIProvider UI => Container.Current.Get<IShellUIProvider>();

        /// <summary>
        /// 文稿的打开与保存
        /// </summary>
        public static IStorageProvider Storage => Container.Current.Get<IStorageProvider>();

        /// <summary>
        /// 课件的同步
        /// </summary>
        public static ICoursewareProvider Courseware => Container.Current.Get<ICoursewareProvider>();

        /// <summary>
        /// 属性面板，由启动任务设置
        /// </summary>
        public static IPropertyEditorProvider PropertyEditor { get; set; } = null!;
    }
}

using System.Linq;
using System.Windows;

namespace Sytazo.EasiNote.UI.WindowsTray.BizWindow
{
    /// <summary>
    /// 找到 Cloud 中打开着的业务窗口（按窗口类型的名称）；没有打开时为 null
    /// </summary>
    public static class BusinessWindowFinder
    {
        public static Window? EditingLoginWindow => Find(nameof(EditingLoginWindow));

        public static Window? DisplayLoginWindow => Find(nameof(DisplayLoginWindow));

        public static Window? SwitchAccountWindow => Find(nameof(SwitchAccountWindow));

        /// <summary>
        /// Null when there is no Application. Invoke blocks until the UI thread answers. Matches
        /// the simple type name only, first window found.
        /// </summary>
        private static Window? Find(string typeName) =>
            Application.Current?.Dispatcher.Invoke(() => Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.GetType().Name == typeName));
    }
}

using System.Collections.Concurrent;
using System.Windows.Media;
using Sytazo.Paint.Framework;

namespace Sytazo.EasiNote.Utils.Controls
{
    /// <summary>
    /// 几个白板共用一组笔的设置：同一组的白板从同一种默认颜色开始
    /// </summary>
    public static class MultiBoardPenSettingSynchronousManager
    {
        private static readonly ConcurrentDictionary<string, Color> GroupColors = new ConcurrentDictionary<string, Color>();

        /// <summary>
        /// 组 <paramref name="group"/> 的笔的颜色；没有登记的组为 null
        /// </summary>
        public static Color? GetGroupColor(string group) => GroupColors.TryGetValue(group, out var color) ? color : null;

        /// <summary>
        /// The first registration of a group wins. Later default colors for the same group are
        /// ignored.
        /// </summary>
        public static void RegisterMultiBoardPenSettingSynchronous(Board board, string group, Color defaultColor) =>
            GroupColors.TryAdd(group, defaultColor);
    }
}

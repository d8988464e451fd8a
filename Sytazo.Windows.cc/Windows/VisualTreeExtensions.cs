/*
 * Walks up visual parents to find the nearest ancestor of a given type.
 */
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Windows
{
    /// <summary>
    /// 可视树的查找
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// 沿可视树向上找到的第一个 <typeparamref name="T"/> 类型的祖先（不含自己）；没有时为 null
        /// </summary>
        public static T? VisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            // The walk starts at the parent, so the element itself never matches, and only visual
            // parents are followed.
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is T ancestor)
                {
                    return ancestor;
                }
            }

            return null;
        }
    }
}

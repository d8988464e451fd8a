/*
 * Declares two activity element types and a slide check that scans the elements for an
 * ActivityElement.
 */
using System.Linq;
using Sytazo.Paint.Framework;

namespace Sytazo.EasiNote.Activity
{
    /// <summary>
    /// 课堂活动（互动题）元素
    /// </summary>
    public class ActivityElement : Element
    {
    }

    /// <summary>
    /// 在线活动元素
    /// </summary>
    public class OnlineActivityElement : Element
    {
    }

    /// <summary>
    /// OnlineActivityElement does not count as an activity, and an empty slide gives false.
    /// </summary>
    public static class ActivitySlideExtensions
    {
        /// <summary>
        /// 页面上是否有课堂活动元素
        /// </summary>
        public static bool ContainsActivity(this Slide slide) => slide.Elements.Any(element => element is ActivityElement);
    }
}

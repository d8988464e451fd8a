using System;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 标记一个入口放在界面的哪个位置，如 "EduBoard.V5.HeadToolBarItem"
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class UIItemAttribute : Attribute
    {
        /// <summary>
        /// Matched with Contains against the purposes given to GetItems. Repeat the attribute to
        /// place one entry in several places.
        /// </summary>
        public UIItemAttribute(string purpose)
        {
            Purpose = purpose;
        }

        /// <summary>
        /// 入口的位置
        /// </summary>
        public string Purpose { get; }
    }
}

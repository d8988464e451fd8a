using System.Windows;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 读写各种元素共有的存储信息
    /// </summary>
    public static class CommonElementSaveInfoProvider
    {
        /// <summary>
        /// 把 <paramref name="element"/> 共有的状态写入 <paramref name="saveInfo"/>
        /// </summary>
        public static void GetCommonElementSaveInfo(ElementSaveInfo saveInfo, Element element)
        {
            saveInfo.Left = element.Location.X;
            saveInfo.Top = element.Location.Y;
            // 未设定的宽高存为 NaN，读回时仍随内容
            saveInfo.Size = new Storage.Standard.Size(element.Width, element.Height);
            saveInfo.IsLocked = element.IsLocked;
        }

        /// <summary>
        /// 把 <paramref name="saveInfo"/> 中共有的状态设给 <paramref name="element"/>
        /// </summary>
        public static void SetCommonElementSaveInfo(ElementSaveInfo saveInfo, Element element)
        {
            element.Location = new Point(saveInfo.Left, saveInfo.Top);
            element.Size = (Size)saveInfo.Size;
            element.IsLocked = saveInfo.IsLocked;
        }
    }
}

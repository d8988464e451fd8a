using Sytazo.Storage;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 元素的存储信息，各种元素的存储信息都从它派生
    /// </summary>
    [SaveInfoContract("Element", Description = "元素", UniqueIdentifyMemberName = nameof(Id), IsSubPropertyDeltaSaveEnabled = false,
        SaveInfoType = SaveInfoType.Polymorphic, FallbackSaveInfoType = typeof(FallbackElementSaveInfo))]
    public class ElementSaveInfo : SaveInfo
    {
        /// <summary>
        /// 元素的唯一标识，多次保存之间以它对应同一元素
        /// </summary>
        [SaveInfoMember("Id", Description = "唯一标识")]
        public string Id { get; set; }

        /// <summary>
        /// 在页面上的位置的横坐标
        /// </summary>
        [SaveInfoMember("Left", Description = "位置的横坐标")]
        public double Left { get; set; }

        /// <summary>
        /// 在页面上的位置的纵坐标
        /// </summary>
        [SaveInfoMember("Top", Description = "位置的纵坐标")]
        public double Top { get; set; }

        /// <summary>
        /// 设定的大小，随内容时为 NaN
        /// </summary>
        [SaveInfoMember("Size", Description = "大小")]
        public Storage.Standard.Size Size { get; set; }

        /// <summary>
        /// 是否锁定
        /// </summary>
        [SaveInfoMember("IsLocked", Description = "是否锁定")]
        public bool IsLocked { get; set; }
    }
}

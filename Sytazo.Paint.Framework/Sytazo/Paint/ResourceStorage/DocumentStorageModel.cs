using System.Collections.Generic;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.ResourceStorage
{
    /// <summary>
    /// 文稿的存储模型：各页面与其资源
    /// </summary>
    public class DocumentStorageModel
    {
        /// <summary>
        /// 各页面，按页码；每页带其元素的存储信息
        /// </summary>
        public List<SlideSaveInfo> Slides { get; set; } = new List<SlideSaveInfo>();
    }
}

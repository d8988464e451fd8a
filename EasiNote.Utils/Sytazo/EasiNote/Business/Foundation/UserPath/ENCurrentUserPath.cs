using System.IO;
using Sytazo.EasiNote.Foundation.UserPath;

namespace Sytazo.EasiNote.Business.Foundation.UserPath
{
    /// <summary>
    /// 当前用户的数据文件夹：程序数据文件夹下以用户 Id 命名（未登录时为 "Default"）
    /// </summary>
    public class ENCurrentUserPath : IENUserPath
    {
        public ENCurrentUserPath(string productFamily, string productName)
        {
            ProductFamily = productFamily;
            ProductName = productName;
        }

        public string ProductFamily { get; }

        public string ProductName { get; }

        public string UserFolder => Path.Combine(EN.Path.DataFolder, EN.Account?.CurrentUserResourceId is { Length: > 0 } id ? id : "Default");
    }
}

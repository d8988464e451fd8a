/*
 * Holds the product family and product name given at construction as read-only values for
 * IENUserPath. It builds or checks no paths itself.
 */
using Sytazo.EasiNote.Foundation.UserPath;

namespace Sytazo.EasiNote.Business.Foundation.UserPath
{
    /// <summary>
    /// 当前用户的数据文件夹（按产品族与产品名）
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
    }
}

/*
 * Adds the cloud resource service to EN, assigned only through the nested helper's setter.
 */
using Sytazo.EasiNote.Business.Cloud;

namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        /// <summary>
        /// 按需下载安装的云端资源（如直播推流服务）
        /// </summary>
        public static ICloudResource CloudResource { get; private set; } = null!;

        public static partial class ENStaticInfoHelper
        {
            /// <summary>
            /// Before this call CloudResource holds null.
            /// </summary>
            public static void SetCloudResource(ICloudResource cloudResource) => CloudResource = cloudResource;
        }
    }
}

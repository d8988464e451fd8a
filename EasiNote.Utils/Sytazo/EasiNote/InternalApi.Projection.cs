using Sytazo.Composition;
using Sytazo.EasiNote.Business;

namespace Sytazo.EasiNote
{
    public static partial class InternalApi
    {
        /// <summary>
        /// 投影设备，Cloud 启动时登记到容器
        /// </summary>
        public static IProjection Projection => Container.Current.Get<IProjection>();
    }
}

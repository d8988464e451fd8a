namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 云端资源的键
    /// </summary>
    public static class OnlineResourceKey
    {
        /// <summary>
        /// 直播推流服务
        /// </summary>
        public const string CalnelioLiveServer = "CalnelioLiveServer";
    }
}

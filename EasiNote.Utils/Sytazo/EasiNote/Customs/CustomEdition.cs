namespace Sytazo.EasiNote.Customs
{
    /// <summary>
    /// 产品的定制版本
    /// </summary>
    public class CustomEdition
    {
        /// <summary>
        /// 当前运行的版本
        /// </summary>
        public static CustomEdition Current { get; } = new CustomEdition();

        /// <summary>
        /// 版本名，见 <see cref="NameValueEntry"/>
        /// </summary>
        public string Name { get; } = NameValueEntry.CommonVelsatec;

        /// <summary>
        /// 此版本的产品信息
        /// </summary>
        public CustomEditionInfo Info { get; } = new CustomEditionInfo();
    }

    /// <summary>
    /// 定制版本的产品信息
    /// </summary>
    public class CustomEditionInfo
    {
        /// <summary>
        /// 界面上显示的产品名
        /// </summary>
        public string DisplayProductName { get; } = "EasiNote 5";

        /// <summary>
        /// 产品在统计事件上报服务中的应用键
        /// </summary>
        public string FridayKey { get; } = "EasiNote5";

        /// <summary>
        /// 软件下载页的地址
        /// </summary>
        public string SoftwareDownloadUrl { get; } = "https://easinote.example/download";

        /// <summary>
        /// 产品在网页应用（直播间、文档转换）中的应用代码
        /// </summary>
        public string WebAppCode { get; } = "EasiNote5";

        /// <summary>
        /// 产品在网页应用中的品牌
        /// </summary>
        public string WebAppBrand { get; } = "EasiNote";

        /// <summary>
        /// 进程间通讯管道名的前缀（Cloud 单实例等）
        /// </summary>
        public string ProcessPipeName { get; } = "EasiNote5";

        /// <summary>
        /// 崩溃收集（Myou）的应用键：PC、会议平板与调试版各一个
        /// </summary>
        public string MyouAppKey { get; } = "<MYOU_APP_KEY>";

        public string MyouIwbAppKey { get; } = "<MYOU_IWB_APP_KEY>";

        public string MyouDebugAppKey { get; } = "<MYOU_DEBUG_APP_KEY>";
    }
}

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 随定制版本变化的文本与地址
    /// </summary>
    public static class CustomText
    {
        /// <summary>
        /// 直播间页面的地址，{0} 为课堂 Id
        /// </summary>
        public static string EnowLivePageUrl => "https://enow.example/live/classroom?classId={0}";

        /// <summary>
        /// 教育服务（文档转换等）的地址
        /// </summary>
        public static string EduHost => "https://edu.example";
    }
}

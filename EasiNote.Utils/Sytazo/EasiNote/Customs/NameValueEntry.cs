namespace Sytazo.EasiNote.Customs
{
    /// <summary>
    /// 定制版本的名称（CustomEdition.Name 的取值）
    /// </summary>
    public static class NameValueEntry
    {
        /// <summary>
        /// 通用版
        /// </summary>
        public const string CommonVelsatec = "CommonVelsatec";
    }
}

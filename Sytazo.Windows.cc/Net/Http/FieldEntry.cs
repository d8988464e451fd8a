namespace Sytazo.Net.Http
{
    /// <summary>
    /// 表单中的一个字段
    /// </summary>
    public class FieldEntry
    {
        public string Key { get; set; } = string.Empty;

        public string Value { get; set; } = string.Empty;
    }
}

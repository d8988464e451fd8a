namespace Sytazo.EasiNote.UIItems.Browser
{
    /// <summary>
    /// 内嵌浏览器（IE 内核）模拟的主版本
    /// </summary>
    public enum IeMajorVersion
    {
        IE8,
        IE9,
        IE10,
        IE11,
        IE12,
    }
}

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 输入来自的设备种类
    /// </summary>
    public enum VirtualDeviceType
    {
        Mouse,
        Touch,
        Pen,
    }
}

namespace Sytazo.EasiNote.Hardware.ComputingDevice
{
    /// <summary>
    /// 检测本机可用于智能服务的计算设备（GPU、NPU），启动时登记到容器
    /// </summary>
    public interface IComputingDeviceDetector
    {
    }
}

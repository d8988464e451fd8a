namespace BoardService.FourSidesInfraredBlackboard
{
    /// <summary>
    /// 四边红外黑板的设备
    /// </summary>
    public enum BlackboardDeviceType
    {
        /// <summary>
        /// 第二版四边红外框，经 SDK 的 MCUConnector 输入
        /// </summary>
        FourSidesInfraredV2,

        /// <summary>
        /// 左侧的 Galratia 黑板，经 HID 输入
        /// </summary>
        GalratiaBlackBoardLeft,

        /// <summary>
        /// 右侧的 Galratia 黑板，经 HID 输入
        /// </summary>
        GalratiaBlackBoardRight,
    }

    /// <summary>
    /// 黑板设备的适配：找到设备，设置黑板并给出设备的输入源
    /// </summary>
    public interface IBlackboardDeviceAdapter
    {
        void InitDevice();

        Sytazo.Paint.Framework.IModeInputSource InitBoardAndGetModeInputSource(FourSidesInfraredBlackboardWindow blackboard);
    }
}

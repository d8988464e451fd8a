namespace Sytazo.EasiNote.Business.Interface
{
    /// <summary>
    /// Shell 中当前用户个人信息的视图模型
    /// </summary>
    public interface IClientUserProfileViewModel
    {
    }

    /// <summary>
    /// 云平台（Cloud）中当前用户个人信息的视图模型
    /// </summary>
    public interface ICloudUserProfileViewModel
    {
    }

    /// <summary>
    /// 用户自定义形状的视图模型
    /// </summary>
    public interface IUserShapeViewModel
    {
    }
}

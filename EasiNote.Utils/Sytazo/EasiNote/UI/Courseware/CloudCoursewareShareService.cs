namespace Sytazo.EasiNote.UI.Courseware
{
    /// <summary>
    /// 云课件的分享，启动时登记到容器
    /// </summary>
    public interface ICloudCoursewareShareService
    {
    }

    /// <summary>
    /// 云课件组的分享
    /// </summary>
    public interface ICloudCoursewareGroupShareService
    {
    }

    /// <summary>
    /// 云课件与课件组的分享：同一个对象提供两者
    /// </summary>
    public class CloudCoursewareShareService : ICloudCoursewareShareService, ICloudCoursewareGroupShareService
    {
    }
}

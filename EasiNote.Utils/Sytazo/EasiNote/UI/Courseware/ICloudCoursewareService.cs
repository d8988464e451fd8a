namespace Sytazo.EasiNote.UI.Courseware
{
    /// <summary>
    /// 云课件（课件云中的课件），启动时登记到容器
    /// </summary>
    public interface ICloudCoursewareService
    {
    }

    /// <summary>
    /// 云课件组
    /// </summary>
    public interface ICloudCoursewareGroupService
    {
    }
}

/*
 * Declares one interface without members and one class implementing it without members.
 */
namespace Sytazo.EasiNote.Business.Cloud.MySchool.WebInterface
{
    /// <summary>
    /// 学校课件列表，启动时登记到容器
    /// </summary>
    public interface ISchoolCoursewareListProvider
    {
    }

    public class SchoolCoursewareListProvider : ISchoolCoursewareListProvider
    {
    }
}

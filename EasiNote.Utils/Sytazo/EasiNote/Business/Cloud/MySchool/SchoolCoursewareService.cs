/*
 * An empty interface paired with an empty class that implements it.
 */
namespace Sytazo.EasiNote.Business.Cloud.MySchool
{
    /// <summary>
    /// 学校课件，启动时登记到容器
    /// </summary>
    public interface ISchoolCoursewareService
    {
    }

    public class SchoolCoursewareService : ISchoolCoursewareService
    {
    }
}

namespace Sytazo.EasiNote.Web.WebService
{
    /// <summary>
    /// 课件引用关系的网络服务
    /// </summary>
    public class CoursewareReferenceWebService
    {
    }
}

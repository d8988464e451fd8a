/*
 * A provider behind a marker interface that only keeps the courseware reference web service it is
 * constructed with.
 */
using Sytazo.EasiNote.Web.WebService;

namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 课件引用的资源，启动时登记到容器
    /// </summary>
    public interface ICoursewareReferenceProvider
    {
    }

    public class CoursewareReferenceProvider : ICoursewareReferenceProvider
    {
        /// <summary>
        /// The service is stored as given, without a null check.
        /// </summary>
        public CoursewareReferenceProvider(CoursewareReferenceWebService webService)
        {
            WebService = webService;
        }

        public CoursewareReferenceWebService WebService { get; }
    }
}

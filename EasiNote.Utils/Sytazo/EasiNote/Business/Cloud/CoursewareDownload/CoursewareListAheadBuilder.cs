/*
 * A single shared instance fetches the school courseware list provider from the container on a
 * pool thread and keeps it for later readers. Until that background lookup finishes,
 * SchoolCoursewareList stays null. An exception from the lookup stays in the discarded task.
 */
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Business.Cloud.MySchool.WebInterface;

namespace Sytazo.EasiNote.Business.Cloud.CoursewareDownload
{
    /// <summary>
    /// 在打开课件列表之前先准备好学校课件列表
    /// </summary>
    public class CoursewareListAheadBuilder
    {
        public static CoursewareListAheadBuilder Instance { get; } = new CoursewareListAheadBuilder();

        /// <summary>
        /// 准备好的学校课件列表；还没有准备时为 null
        /// </summary>
        public ISchoolCoursewareListProvider? SchoolCoursewareList { get; private set; }

        /// <summary>
        /// 在后台取出学校课件列表（须在它登记到容器之后调用）
        /// </summary>
        public void ReadyCoursewareListAhead() =>
            Task.Run(() => SchoolCoursewareList = Container.Current.Get<ISchoolCoursewareListProvider>());
    }
}

namespace Sytazo.EasiNote.Business.Courseware.Cloud.Models
{
    /// <summary>
    /// 要打开的云课件：本地缓存中的 Id 或云端的 Id
    /// </summary>
    public class CoursewareOpenArgument
    {
        public string? CoursewareId { get; set; }

        public string? CoursewareRemoteId { get; set; }
    }
}

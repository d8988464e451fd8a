namespace Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation.Models
{
    /// <summary>
    /// 请另一个进程渲染（转换）一个 PPTX 课件
    /// </summary>
    public class CoursewareRenderRequest
    {
    }

    /// <summary>
    /// 渲染课件的回复
    /// </summary>
    public class CoursewareRenderResponse
    {
    }
}

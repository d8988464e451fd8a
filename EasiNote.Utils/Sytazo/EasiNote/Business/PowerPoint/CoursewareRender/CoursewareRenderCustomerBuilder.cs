using Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation.Customer;

namespace Sytazo.EasiNote.Business.PowerPoint.CoursewareRender
{
    /// <summary>
    /// Shell 接受 Cloud 的课件渲染（PPTX 转 enbx）任务
    /// </summary>
    public class CoursewareRenderCustomerBuilder : ICooperationTaskManagerBuilder
    {
    }
}

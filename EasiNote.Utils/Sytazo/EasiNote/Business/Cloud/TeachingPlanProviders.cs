namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 教案的编辑，启动时登记到容器
    /// </summary>
    public interface ITeachingPlanEditProvider
    {
    }

    /// <summary>
    /// 教案的导出
    /// </summary>
    public interface ITeachingPlanExportProvider
    {
    }

    /// <summary>
    /// 教案的内容
    /// </summary>
    public interface ITeachingPlanProvider
    {
    }

    /// <summary>
    /// 教案的分享
    /// </summary>
    public interface ITeachingPlanShareProvider
    {
    }

    /// <summary>
    /// 教案的目录
    /// </summary>
    public interface ITeachingPlanTreeProvider
    {
    }

    /// <summary>
    /// 教案的展示（授课时）
    /// </summary>
    public interface ITeachingPlanDisplayProvider
    {
    }

    /// <summary>
    /// 教案的内容与分享：同一个对象提供两者
    /// </summary>
    public class TeachingPlanProvider : ITeachingPlanProvider, ITeachingPlanShareProvider
    {
    }

    public class TeachingPlanTreeProvider : ITeachingPlanTreeProvider
    {
    }
}

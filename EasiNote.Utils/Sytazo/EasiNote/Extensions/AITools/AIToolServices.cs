/*
 * Wires AI tool services through constructors: the courseware API wraps a mutation executor, and
 * the browser callback factory takes both the API and an executor.
 */
namespace Sytazo.EasiNote.Extensions.AITools
{
    /// <summary>
    /// 执行 AI 工具对课件的修改，启动时登记到容器
    /// </summary>
    public class AIToolMutationExecutor
    {
    }

    /// <summary>
    /// AI 工具读写课件的接口
    /// </summary>
    public interface IAIToolCoursewareApi
    {
    }

    /// <summary>
    /// 以 <see cref="AIToolMutationExecutor"/> 修改课件
    /// </summary>
    public class AIToolCoursewareApi : IAIToolCoursewareApi
    {
        /// <summary>
        /// Keeps the executor as given, with no null check.
        /// </summary>
        public AIToolCoursewareApi(AIToolMutationExecutor executor)
        {
            Executor = executor;
        }

        public AIToolMutationExecutor Executor { get; }
    }

    /// <summary>
    /// 创建 AI 助手网页的回调
    /// </summary>
    public interface IAiAssistantBrowserCallbackFactory
    {
    }

    public class AiAssistantBrowserCallbackFactory : IAiAssistantBrowserCallbackFactory
    {
        /// <summary>
        /// Stores both arguments unchanged; the executor is taken directly even though
        /// coursewareApi may also hold one.
        /// </summary>
        public AiAssistantBrowserCallbackFactory(IAIToolCoursewareApi coursewareApi, AIToolMutationExecutor executor)
        {
            CoursewareApi = coursewareApi;
            Executor = executor;
        }

        public IAIToolCoursewareApi CoursewareApi { get; }

        public AIToolMutationExecutor Executor { get; }
    }
}

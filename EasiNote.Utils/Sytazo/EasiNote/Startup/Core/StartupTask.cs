/*
 * The base type for discovered startup tasks. Subclasses override RunAsync, and the manager calls
 * it through RunTaskAsync with the shared context. After creating an instance, the manager sets
 * Manager, which lets FetchValue find another task of the same run by its exact type and read the
 * value it provides.
 */
using System;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 一个启动任务。<see cref="StartupManager"/> 从各程序集的 Telescope 导出中找到它，按 <see cref="StartupTaskAttribute"/> 排序运行。
    /// 任务在依赖图中的名称是类名去掉 "Startup" 后缀
    /// </summary>
    public abstract class StartupTask
    {
        /// <summary>
        /// Some of these values carry the Startup suffix and some do not; attribute names are
        /// normalized, so both forms reach the same node.
        /// </summary>
        public const string TaskNames_CoreCollection = "Foundation";
        public const string TaskNames_CoreUIFeature = "CoreUI";
        public const string TaskNames_UserInterface = "UI";
        public const string TaskNames_StartupCompleted = "StartupCompleted";
        public const string TaskNames_ENBasicInfo = "ENBasicInfoStartup";
        public const string TaskNames_ContainerInit = "ContainerStartup";
        public const string TaskNames_ConfigurationFileInfo = "ConfigurationStartup";

        public static Task CompletedTask => Task.CompletedTask;

        /// <summary>
        /// 运行此任务的管理器
        /// </summary>
        internal StartupManager? Manager { get; set; }

        internal Task RunTaskAsync(IStartupContext context) => RunAsync(context);

        protected virtual Task RunAsync(IStartupContext context) => CompletedTask;

        /// <summary>
        /// 取得本次启动中之前运行的 <typeparamref name="TTask"/> 提供的值
        /// </summary>
        protected TValue FetchValue<TTask, TValue>() where TTask : StartupTask, IStartupValueProvider<TValue>
        {
            // Throws for an instance that no manager's BuildGraph created, for example one
            // constructed directly.
            var manager = Manager ?? throw new InvalidOperationException($"{GetType().Name} is not run by a {nameof(StartupManager)}.");
            // GetTask looks the provider up by exact type, so it must belong to this run's
            // selected categories, otherwise this throws.
            return ((IStartupValueProvider<TValue>) manager.GetTask(typeof(TTask))).ProvideValue();
        }
    }
}

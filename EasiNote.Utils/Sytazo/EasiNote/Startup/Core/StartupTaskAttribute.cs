/*
 * Declares a task's categories, criticality, thread and ordering; StartupManager reads it from
 * each task's export metadata when it builds the graph.
 */
using System;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 描述一个启动任务：属于哪些启动、是否关键、在哪个线程运行，以及排在哪些任务之前、之后。
    /// 任务名可带或不带 "Startup" 后缀；一个字符串中可用 ";" 分隔多个任务名
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class StartupTaskAttribute : Attribute
    {
        /// <summary>
        /// Defaults to Shell, so an unmarked task runs whenever the selection includes Shell.
        /// </summary>
        public StartupCategory Categories { get; set; } = StartupCategory.Shell;

        /// <summary>
        /// Normal is below High, so a task is non-critical unless set otherwise.
        /// </summary>
        public StartupCriticalLevel CriticalLevel { get; set; } = StartupCriticalLevel.Normal;

        /// <summary>
        /// When left unset it is Unknown, which runs on the thread pool.
        /// </summary>
        public StartupScheduler Scheduler { get; set; }

        /// <summary>
        /// 此任务完成之后才开始的任务
        /// </summary>
        public string? BeforeTasks { get; set; }

        /// <summary>
        /// 此任务开始之前要完成的任务
        /// </summary>
        public string? AfterTasks { get; set; }

        /// <summary>
        /// Merged with BeforeTasks, and each entry may itself hold ';'-separated names.
        /// </summary>
        public string[]? BeforeTaskList { get; set; }

        public string[]? AfterTaskList { get; set; }
    }
}

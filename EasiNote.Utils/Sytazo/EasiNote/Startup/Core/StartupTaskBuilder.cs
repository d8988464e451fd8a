/*
 * Collects the ordering a category rule adds. Names are kept raw here; BuildGraph later splits
 * them on ';', strips the Startup suffix, and applies them to every task whose categories fall
 * within the rule's category.
 */
using System.Collections.Generic;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 给一个类别的启动任务统一加上排序：<see cref="AddDependencies"/> 的结点完成之后它们才开始，
    /// 它们完成之后 <see cref="AddFollowTasks"/> 的结点才开始
    /// </summary>
    public class StartupTaskBuilder
    {
        internal List<string> Dependencies { get; } = new List<string>();

        internal List<string> FollowTasks { get; } = new List<string>();

        public StartupTaskBuilder AddDependencies(params string[] tasks)
        {
            Dependencies.AddRange(tasks);
            return this;
        }

        public StartupTaskBuilder AddFollowTasks(params string[] tasks)
        {
            FollowTasks.AddRange(tasks);
            return this;
        }
    }
}

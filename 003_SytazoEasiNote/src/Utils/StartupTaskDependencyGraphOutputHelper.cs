/*
 * Keeps an output name given at construction and a nested node type for describing startup tasks
 * as a graph, with each node's dependencies and followers held as name sets.
 */
using System;
using System.Collections.Generic;
using Sytazo.EasiNote.Startup;

namespace Sytazo.EasiNote.Utils;

internal class StartupTaskDependencyGraphOutputHelper
{
    string OutputName { get; }

    /// <summary>
    /// 构造函数
    /// </summary>
    public StartupTaskDependencyGraphOutputHelper(string outputName)
    {
        OutputName = outputName;
    }

    public void Print(StartupResultReport report)
    {
    }

    class StartupGraphNode
    {
        public string Name { get; set; } = "";

        public string NodeType { get; set; } = "";

        public string Message { get; set; } = "";

        /// <summary>
        /// OrdinalIgnoreCase makes "CoreUI" and "coreui" the same name, so a name is stored once
        /// regardless of case.
        /// </summary>
        public HashSet<string> DependenciesNodes { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        public HashSet<string> FollowNodes { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    }
}

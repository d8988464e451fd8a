/*
 * Tree node holding text and its ordered children, as built by DataToNodeManager.
 */
using System.Collections.Generic;

namespace Sytazo.Mindly;

/// <summary>
/// 节点数据
/// </summary>
public class NodeData
{
    public string Text { get; set; }

    public List<NodeData> Children { get; } = new List<NodeData>();
}

using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.ElementTree
{
    [SaveInfoContract("MindElementTree", Description = "元素图谱")]
    public class ElementTreeSaveInfo : SaveInfo { }

    [SaveInfoContract("MindElementNode", Description = "单个元素节点")]
    public class ElementNodeSaveInfo : SaveInfo { }
}

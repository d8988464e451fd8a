// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions
{
    /// <summary>
    /// The contract string equals the full class name, SaveInfo suffix included; no class in this
    /// file adds members.
    /// </summary>
    [SaveInfoContract("MindTreeCharSaveInfo")]
    public class MindTreeCharSaveInfo : SaveInfo { }

    /// <summary>
    /// From Topic through ExpandedPicture, each contract equals its class name minus the SaveInfo
    /// suffix.
    /// </summary>
    [SaveInfoContract("Topic", Description = "脑图")]
    public class TopicSaveInfo : SaveInfo { }

    [SaveInfoContract("Node", Description = "节点")]
    public class NodeSaveInfo : SaveInfo { }

    [SaveInfoContract("RelationNode", Description = "连接节点")]
    public class RelationNodeSaveInfo : SaveInfo { }

    [SaveInfoContract("RelationBranch", Description = "连接枝干信息")]
    public class RelationBranchSaveInfo : SaveInfo { }

    [SaveInfoContract("Skin", Description = "思维导图皮肤信息")]
    public class SkinSaveInfo : SaveInfo { }

    [SaveInfoContract("NodeStyle", Description = "脑图节点样式存储信息")]
    public class NodeStyleSaveInfo : SaveInfo { }

    [SaveInfoContract("ExpandedPicture", Description = "展开图片存储信息")]
    public class ExpandedPictureSaveInfo : SaveInfo { }

    /// <summary>
    /// The Mindly contracts carry a Mindly prefix in the string; the class for
    /// MindlyChildrenRotation drops it.
    /// </summary>
    [SaveInfoContract("MindlyElement", Description = "星环图")]
    public class MindlyElementSaveInfo : SaveInfo { }

    [SaveInfoContract("MindlyNode", Description = "节点信息")]
    public class MindlyNodeSaveInfo : SaveInfo { }

    [SaveInfoContract("MindlyChildrenRotation", Description = "子节点旋转信息")]
    public class ChildrenRotationSaveInfo : SaveInfo { }
}

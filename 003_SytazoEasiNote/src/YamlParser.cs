using System.Collections.Generic;
using System.Diagnostics;

namespace Sytazo.EasiNote;

/// <summary>
/// YAML格式语言结点
/// </summary>
[DebuggerDisplay("Key={Data.Key},Value={Data.Value}")]
public class YamlNode
{
    /// <summary>
    /// Yaml结点
    /// </summary>
    /// <param name="data"></param>
    /// <param name="parent"></param>
    public YamlNode(YamlData data, YamlNode parent)
    {
        Data = data;
        Parent = parent;
        // Children always starts empty, never null.
        Children = new List<YamlNode>();
    }

    /// <summary>
    /// 父节点
    /// </summary>
    public YamlNode Parent
    {
        get;
    }

    /// <summary>
    /// 数据
    /// </summary>
    public YamlData Data
    {
        get;
    }
    
    /// <summary>
    /// 儿节点
    /// </summary>
    public List<YamlNode> Children
    {
        get;
    }
}

/// <summary>
/// 键值对
/// </summary>
[DebuggerDisplay("Key={Key},Value={Value}")]
public class YamlData
{
    public YamlData()
    {
        // The default instance gets indentation -1, below any real indentation width of zero or
        // more.
        Span = -1;
    }

    public YamlData(string key, int span, string? name, string? value)
    {
        Key = key;
        Span = span;
        Name = name;
        Value = value;
    }

    public string? Key { get; set; }

    /// <summary>
    /// YML语言层级缩进
    /// </summary>
    public int Span { get; set; }

    public string? Name { get; set; }

    public string? Value { get; set; }
}

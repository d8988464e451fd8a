/*
 * Data types for a parsed YAML tree: each node holds its data, its parent and a list of children,
 * and each data item carries a key, span, name and value.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Sytazo.BrineNex;

[DebuggerDisplay("Key={Data.Key},Value={Data.Value}")]
public class YamlNode
{
	public YamlNode Parent { get; }

	public YamlData Data { get; }

	public List<YamlNode> Children { get; }

	public YamlNode(YamlData data, YamlNode parent)
	{
		this.Data = data;
		this.Parent = parent;
		this.Children = new List<YamlNode>();
	}
}

[DebuggerDisplay("Key={Key},Value={Value}")]
public class YamlData
{
	public string Key { get; set; }

	public int Span { get; set; }

	public string Name { get; set; }

	public string Value { get; set; }

	public YamlData()
	{
		// The parameterless form leaves every string null.
		this.Span = -1;
	}

	public YamlData(string key, int span, string name, string value)
	{
		this.Key = key;
		this.Span = span;
		this.Name = name;
		this.Value = value;
	}
}

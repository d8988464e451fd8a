using System.Collections.Generic;
using System.IO;

// 003 (Sytazo.EasiNote) 有同样的 YamlNode/YamlData，可链接此文件并定义 EASINOTE 常量共用同一解析器。
#if EASINOTE
namespace Sytazo.EasiNote;
#else
namespace Sytazo.BrineNex;
#endif

/// <summary>
/// 读取语言文件所用的 YAML：按缩进嵌套的 "名称: 值" 行，键为各层名称以点连接（Lang.Uninstall.Title）。
/// 跳过空行与 # 开头的注释行，去掉值两端的引号；只有名称没有值的行是下一层的父结点。
/// </summary>
public static class YamlParser
{
    public static IEnumerable<KeyValuePair<string, string>> Parse(string fileName)
    {
        var root = new YamlNode(new YamlData(), null!);
        var parent = root;
        foreach (var line in File.ReadLines(fileName))
        {
            var text = line.Trim();
            var colon = text.IndexOf(':');
            if (text.Length == 0 || text[0] == '#' || colon <= 0)
            {
                continue;
            }

            // 缩进不大于某结点的行不再属于它，回到更外层的结点。
            var span = line.Length - line.TrimStart().Length;
            while (parent.Data.Span >= span)
            {
                parent = parent.Parent;
            }

            var name = Unquote(text.Substring(0, colon).Trim())!;
            var key = parent == root ? name : parent.Data.Key + "." + name;
            var node = new YamlNode(new YamlData(key, span, name, Unquote(text.Substring(colon + 1).Trim())!), parent);
            parent.Children.Add(node);
            parent = node;
        }

        var result = new List<KeyValuePair<string, string>>();
        Flatten(root, result);
        return result;
    }

    private static void Flatten(YamlNode node, List<KeyValuePair<string, string>> result)
    {
        foreach (var child in node.Children)
        {
            if (child.Data.Value != null)
            {
                result.Add(new KeyValuePair<string, string>(child.Data.Key!, child.Data.Value));
            }

            Flatten(child, result);
        }
    }

    /// <summary>
    /// 空文本为 null（没有值）；成对的单引号或双引号被去掉，引号内的空文本是空字符串
    /// </summary>
    private static string? Unquote(string text)
    {
        if (text.Length == 0)
        {
            return null;
        }

        if (text.Length >= 2 && (text[0] == '"' || text[0] == '\'') && text[^1] == text[0])
        {
            return text.Substring(1, text.Length - 2);
        }

        return text;
    }
}

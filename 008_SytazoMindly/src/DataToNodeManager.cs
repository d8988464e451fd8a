/*
 * Parses indented text into a NodeData tree. Lines are split on CRLF, their leading spaces are
 * counted and stripped, and those indent counts decide the nesting. ToNode builds parallel arrays
 * of text and indent, ToNodeDatas builds the root, and SetChildren recurses down the list.
 * SetChildren returns the index of the first line it did not consume, so the caller continues from
 * there. Empty input yields a root with null text and no children.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Mindly;
/// <summary>
/// 数据转节点
/// </summary>
public static class DataToNodeManager
{
    public static NodeData ToNode(string text)
    {
        // Empty entries are dropped, so blank lines never become nodes; a lone "\n" is not a break
        // and stays inside its line.
        var texts = text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        List<int> counts = new List<int>();
        for(int i = 0; i < texts.Length; ++i)
        {
            texts[i] = texts[i].Replace("\r\n", "");
            counts.Add(GetStartWhiteCount(texts[i]));
            texts[i] = texts[i].Substring(counts[i]);
        }
       return ToNodeDatas(texts, counts);
    }

    /// <summary>
    /// Counts only leading ' ' characters, so a tab ends the indent; a line of only spaces gives
    /// its full length, which leaves empty text after the Substring in ToNode.
    /// </summary>
    public static int GetStartWhiteCount(string text)
    {
        int count = 0;
        text = text.Replace("\r\n", "");
        foreach (var item in text)
        {
            if (item != ' ')
            {
                break;
            }
            count++;
        }
        return count;
    }

    private static NodeData ToNodeDatas(string[] datas, List<int> counts)
    {
        NodeData nodeData = new NodeData();
        int index = 0;
        for(int i = 0; i < datas.Length; ++i)
        {
            // Consecutive lines at the first line's indent are joined with CRLF into the root
            // text; the first line at any other indent ends the root, and index keeps the last
            // joined line.
            if (i == 0)
            {
                nodeData.Text = datas[i];
            }
            else if (counts[i] == counts[0])
            {
                nodeData.Text += "\r\n" + datas[i];
            }
            else
            {
                break;
            }
            index = i;
        }

        if (datas.Length > 0)
        {
            index = SetChildren(nodeData, datas, counts, index);
            // A later line at the root's indent or shallower starts another child of the root.
            while (index < datas.Length)
            {
                var childNode = new NodeData()
                {
                    Text = datas[index],
                };
                nodeData.Children.Add(childNode);
                index = SetChildren(childNode, datas, counts, index);
            }
        }
        return nodeData;
    }

    private static int SetChildren(NodeData node,string[] datas,List<int> counts,int startIndex)
    {
        int i = startIndex + 1;
        int startCount = counts[startIndex];
        while (i < datas.Length)
        {

            // A line no deeper than the start line belongs to an ancestor and is left for the
            // caller. With indents 0,2,4,2 the root gets children at indices 1 and 3, and index 2
            // goes under index 1: the second 2 stops index 1's loop at index 3, and the root's
            // loop then takes it.
            if (counts[i] <= startCount)
            {
                break;
            }
            var childNode = new NodeData()
            {
                Text = datas[i],
            };
            node.Children.Add(childNode);
            i = SetChildren(childNode, datas, counts, i);
        }
        return i;
    }
}

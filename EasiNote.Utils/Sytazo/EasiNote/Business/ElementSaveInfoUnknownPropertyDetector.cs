/*
 * Keeps, per element id, the XML property nodes that reading a document did not recognise, and
 * answers whether an element has such a node that passes a given test. Nodes stay in the order
 * they were added, and no member removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 记录读取文稿时各元素未识别的属性节点（由其它版本保存的内容）
    /// </summary>
    public class ElementSaveInfoUnknownPropertyDetector
    {
        private readonly Dictionary<string, List<XmlNode>> _unknownProperties = new Dictionary<string, List<XmlNode>>();

        /// <summary>
        /// 记录元素 <paramref name="elementId"/> 未识别的属性节点
        /// </summary>
        public void Add(string elementId, XmlNode node)
        {
            // The list is created on the first node for an id. IsExist therefore returns false for
            // ids that were never added instead of throwing.
            if (!_unknownProperties.TryGetValue(elementId, out var nodes))
            {
                _unknownProperties[elementId] = nodes = new List<XmlNode>();
            }

            nodes.Add(node);
        }

        /// <summary>
        /// 元素 <paramref name="elementId"/> 是否有满足 <paramref name="predicate"/> 的未识别属性
        /// </summary>
        public bool IsExist(string elementId, Func<XmlNode, bool> predicate) =>
            _unknownProperties.TryGetValue(elementId, out var nodes) && nodes.Any(predicate);
    }
}

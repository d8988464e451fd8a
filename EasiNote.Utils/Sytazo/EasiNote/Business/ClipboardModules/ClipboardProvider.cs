/*
 * Gathers what clipboard handling needs: a parser, a text converter and an aggregate filter, all
 * given to ClipboardProvider's constructor and exposed unchanged. AggregateClipboardFilter only
 * collects filters, and the filter interfaces declare no checking members.
 */
using System.Collections.Generic;
using Sytazo.EasiNote.Business.Text;
using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.ClipboardModules
{
    /// <summary>
    /// 剪贴板内容的一个过滤器（如版权保护的元素不能复制）
    /// </summary>
    public interface IClipboardFilter
    {
    }

    /// <summary>
    /// 依次经过多个过滤器
    /// </summary>
    public interface IAggregateClipboardFilter : IClipboardFilter
    {
        void AddFilter(IClipboardFilter filter);
    }

    public class AggregateClipboardFilter : IAggregateClipboardFilter
    {
        /// <summary>
        /// Filters exposes this list itself rather than a copy, so filters added later appear
        /// there. Duplicates and nulls are kept as given.
        /// </summary>
        private readonly List<IClipboardFilter> _filters = new List<IClipboardFilter>();

        /// <summary>
        /// 加入的过滤器，按加入的顺序
        /// </summary>
        public IReadOnlyList<IClipboardFilter> Filters => _filters;

        public void AddFilter(IClipboardFilter filter) => _filters.Add(filter);
    }

    /// <summary>
    /// 以 <see cref="Parser"/> 读写复制的元素，文字经 <see cref="TextConverter"/> 转换，内容经 <see cref="Filter"/> 过滤
    /// </summary>
    public class ClipboardProvider : IClipboard
    {
        /// <summary>
        /// The arguments are stored as given, with no null checks.
        /// </summary>
        public ClipboardProvider(ISaveInfoParser parser, TrainingTextContentConverterProvider textConverter, IAggregateClipboardFilter filter)
        {
            Parser = parser;
            TextConverter = textConverter;
            Filter = filter;
        }

        public ISaveInfoParser Parser { get; }

        public TrainingTextContentConverterProvider TextConverter { get; }

        public IAggregateClipboardFilter Filter { get; }
    }
}

/*
 * Declares how callers drive the board of an edit or display window: moving between pages,
 * changing the selection, and loading or taking out the document. SelectionChanged reports the
 * whole current selection each time. ElementInnerSelectionChanged reports a selection inside a
 * single element. GetStorageModel returns a BoardStorageModel, which only wraps a
 * DocumentStorageModel. Load and LoadAsync take the DocumentStorageModel directly, so a caller
 * reloading a saved board passes its Model property.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sytazo.Paint.Framework;
using Sytazo.Paint.ResourceStorage;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 编辑或授课窗口中的画板及其文稿
    /// </summary>
    public interface IBoardApi
    {
        Board Board { get; }

        /// <summary>
        /// 当前页的序号；没有当前页时小于 0
        /// </summary>
        int CurrentSlideIndex { get; }

        int SlideCount { get; }

        Slide CurrentSlide { get; }

        /// <summary>
        /// 画板当前的模式
        /// </summary>
        Mode? CurrentMode { get; }

        void GoToSlide(int index);

        /// <summary>
        /// 取消选择
        /// </summary>
        void Unselect();

        /// <summary>
        /// 画板上的文稿
        /// </summary>
        BoardStorageModel GetStorageModel();

        /// <summary>
        /// 加载文稿并转到第 <paramref name="index"/> 页
        /// </summary>
        void Load(DocumentStorageModel model, int index);

        /// <summary>
        /// Unlike Load, this takes no page index, so which page is shown after loading is not
        /// chosen by the caller.
        /// </summary>
        Task LoadAsync(DocumentStorageModel model);

        /// <summary>
        /// 清空画板上的文稿
        /// </summary>
        void ClearBoard();

        /// <summary>
        /// 加入一个在白板加载、显示页面时参与的过滤器
        /// </summary>
        void AddFilter(IBoardFilter filter);

        /// <summary>
        /// 选中的元素变了
        /// </summary>
        event EventHandler<BoardSelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// 在一个元素内部选中的内容变了（如表格的单元格）
        /// </summary>
        event EventHandler<ElementInnerSelectionChangedEventArgs> ElementInnerSelectionChanged;

        /// <summary>
        /// 当前页变了
        /// </summary>
        event EventHandler CurrentSlideChanged;
    }

    /// <summary>
    /// The constructor stores the list it is given without copying it, so later changes to that
    /// list show through Elements.
    /// </summary>
    public class BoardSelectionChangedEventArgs : EventArgs
    {
        public BoardSelectionChangedEventArgs(IReadOnlyList<Element> elements)
        {
            Elements = elements;
        }

        /// <summary>
        /// 现在选中的元素
        /// </summary>
        public IReadOnlyList<Element> Elements { get; }
    }

    /// <summary>
    /// Items is typed as object rather than Element because inner content, such as the cells of a
    /// table, need not be elements.
    /// </summary>
    public class ElementInnerSelectionChangedEventArgs : EventArgs
    {
        public ElementInnerSelectionChangedEventArgs(Element root, IReadOnlyList<object> items)
        {
            Root = root;
            Items = items;
        }

        /// <summary>
        /// 其内部被选中的元素
        /// </summary>
        public Element Root { get; }

        /// <summary>
        /// 选中的内部内容
        /// </summary>
        public IReadOnlyList<object> Items { get; }
    }

    /// <summary>
    /// EnumerateInner hands back the same list with no expansion, because no element here is a
    /// group; a caller gets exactly the elements in the list.
    /// </summary>
    public static class ElementSelectionExtensions
    {
        /// <summary>
        /// 选中的元素（没有组合元素，每个元素就是它自己）
        /// </summary>
        public static IEnumerable<Element> EnumerateInner(this IReadOnlyList<Element> elements) => elements;
    }

    /// <summary>
    /// 白板的过滤器：加载页面或显示白板时参与
    /// </summary>
    public interface IBoardFilter
    {
    }

    /// <summary>
    /// 从画板取出的文稿
    /// </summary>
    public class BoardStorageModel
    {
        /// <summary>
        /// Only wraps the model, so the DocumentStorageModel reached through Model is the one
        /// passed in here, not a copy.
        /// </summary>
        public BoardStorageModel(DocumentStorageModel model)
        {
            Model = model;
        }

        public DocumentStorageModel Model { get; }
    }
}

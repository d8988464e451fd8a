using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sytazo.Paint.Framework;
using Sytazo.Paint.ResourceStorage;

namespace Sytazo.EasiNote.Business.Courseware.Shell
{
    /// <summary>
    /// Shell 的一个白板及其操作
    /// </summary>
    public abstract class EasiNoteBoardService : IBoardApi
    {
        private readonly List<IBoardFilter> _filters = new List<IBoardFilter>();

        protected EasiNoteBoardService()
        {
            Board.CurrentSlideChanged += (_, _) => CurrentSlideChanged?.Invoke(this, EventArgs.Empty);
        }

        public Board Board { get; } = new Board();

        public int CurrentSlideIndex => Board.GetSlideIndex(Board.CurrentSlide);

        public int SlideCount => Board.Slides.Count;

        public Slide CurrentSlide => Board.CurrentSlide!;

        public Mode? CurrentMode => Board.Mode;

        /// <summary>
        /// 加入的过滤器，按加入的顺序
        /// </summary>
        public IReadOnlyList<IBoardFilter> Filters => _filters;

        public event EventHandler<BoardSelectionChangedEventArgs>? SelectionChanged;

        public event EventHandler<ElementInnerSelectionChangedEventArgs>? ElementInnerSelectionChanged;

        public event EventHandler? CurrentSlideChanged;

        public void GoToSlide(int index) => Board.GoTo(index);

        public void Unselect() => Board.CurrentSlide?.TryUnselect();

        public BoardStorageModel GetStorageModel() => new BoardStorageModel(new DocumentStorageModel());

        public void Load(DocumentStorageModel model, int index) => GoToSlide(index);

        public Task LoadAsync(DocumentStorageModel model) => Task.CompletedTask;

        public void ClearBoard() => Board.ClearSlides();

        public void AddFilter(IBoardFilter filter) => _filters.Add(filter);
    }

    /// <summary>
    /// 编辑（备课）的白板
    /// </summary>
    public sealed class EasiNoteEditingBoardService : EasiNoteBoardService
    {
    }

    /// <summary>
    /// 授课的白板
    /// </summary>
    public sealed class EasiNoteDisplayingBoardService : EasiNoteBoardService
    {
    }
}

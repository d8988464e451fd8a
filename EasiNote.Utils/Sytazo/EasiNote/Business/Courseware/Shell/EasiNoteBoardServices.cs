/*
 * Wraps one Board per instance and exposes it through IBoardApi, forwarding navigation, unselect
 * and slide-change notification to that board. GetStorageModel and Load are the two directions of
 * conversion: ElementStorage turns each element into an ElementSaveInfo on the way out and
 * rebuilds elements from them on the way in. Elements that yield nothing of the expected type are
 * skipped in both directions. The editing and displaying subclasses add nothing, so both share
 * this behavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.Documents;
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
            // Re-raises the board's event with this service as sender and empty args, so
            // subscribers never see the board's own sender or arguments.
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

        public BoardStorageModel GetStorageModel()
        {
            var model = new DocumentStorageModel();
            foreach (var slide in Board.Slides)
            {
                // 只有登记了存储的元素（能保存自身的）写入文稿
                model.Slides.Add(new SlideSaveInfo { Id = slide.Id, Elements = slide.Elements.Select(ElementStorage.GetSaveInfo).OfType<ElementSaveInfo>().ToList() });
            }

            return new BoardStorageModel(model);
        }

        /// <summary>
        /// 以 <paramref name="model"/> 的页面取代画板上的全部页面，各元素由其存储信息重建；文稿没有页面时留一页空白页
        /// </summary>
        public void Load(DocumentStorageModel model, int index)
        {
            Board.ClearSlides();
            // Whatever ClearSlides leaves behind is captured here so it can be removed once the
            // loaded slides have been inserted.
            var blankSlides = Board.Slides.ToList();
            foreach (var slideSaveInfo in model.Slides)
            {
                var slide = new Slide();
                ((IIdDefinition)slide).SetId(slideSaveInfo.Id);
                // OfType drops save infos whose CreateElement result is null or not an Element, so
                // such entries disappear from the loaded slide without error.
                foreach (var element in slideSaveInfo.Elements.Select(ElementStorage.CreateElement).OfType<Element>())
                {
                    slide.Add(element);
                }

                Board.Insert(slide);
            }

            // For a model with no slides, the leftovers from ClearSlides stay on the board; with,
            // say, 3 model slides, those leftovers are deleted after the 3 are inserted.
            if (model.Slides.Count > 0)
            {
                Board.Delete(blankSlides);
            }

            // The index goes straight to Board.GoTo with no range check here.
            GoToSlide(index);
        }

        public Task LoadAsync(DocumentStorageModel model)
        {
            // Completes synchronously; the returned task has already finished.
            Load(model, 0);
            return Task.CompletedTask;
        }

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

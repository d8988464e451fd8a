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

        Task LoadAsync(DocumentStorageModel model);

        /// <summary>
        /// 清空画板上的文稿
        /// </summary>
        void ClearBoard();

        /// <summary>
        /// 加入一个在白板加载、显示页面时参与的过滤器
        /// </summary>
        void AddFilter(IBoardFilter filter);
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
        public BoardStorageModel(DocumentStorageModel model)
        {
            Model = model;
        }

        public DocumentStorageModel Model { get; }
    }
}

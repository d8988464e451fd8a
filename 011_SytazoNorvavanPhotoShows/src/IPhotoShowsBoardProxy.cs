using Sytazo.Documents;
using Sytazo.Paint.Framework;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片展示的画板：第 0 页是全部图片的格子，之后每页一张图片。界面通过它浏览、缩放、旋转和批注图片
    /// </summary>
    public interface IPhotoShowsBoardProxy
    {
        /// <summary>
        /// 展示图片的画板
        /// </summary>
        Board? Board { get; set; }

        /// <summary>
        /// 画板的批注和选择模式
        /// </summary>
        PhotoShowsModes Modes { get; }

        /// <summary>
        /// 是否正放大显示一张图片（而不是格子）
        /// </summary>
        bool IsShowingSinglePhoto { get; set; }

        /// <summary>
        /// 放大显示的图片的 Id，显示格子时为 null
        /// </summary>
        string? CurrentPhotoId { get; }

        /// <summary>
        /// 当前页的页码，0 是格子
        /// </summary>
        int CurrentPhotoUIIndex { get; set; }

        int PhotoCount { get; set; }

        /// <summary>
        /// 能否从放大的图片回到格子
        /// </summary>
        bool CanGoBack { get; set; }

        bool CanShowAiRecommendButton { get; set; }

        bool HasRecommendResult { get; set; }

        /// <summary>
        /// 画板转到了另一页
        /// </summary>
        event EventHandler<RoutedPropertyChangedEventArgs<Slide>>? CurrentSlideChanged;

        /// <summary>
        /// 等图片都下载完，给出要插入的图片：放大显示时只有那一张，否则按添加的顺序全部，各带旋转角度
        /// </summary>
        Task<IntertingPhotoDetailsInfo> GetToInsertPhotosAsync();

        /// <summary>
        /// 全部状态：模式、批注笔、放大显示的图片和每页图片的变换
        /// </summary>
        Task<PhotoShowsBoardState> GetAllStatesAsync();

        /// <summary>
        /// 加入 Id 为 <paramref name="photoIds"/> 的图片，每张一页、格子上一格，返回各图片的下载任务
        /// </summary>
        Task<IReadOnlyList<PhotoTaskInfo>> AddPhotosAsync(IEnumerable<string?> photoIds);

        /// <summary>
        /// 清除当前页的批注，记作一步可撤销的操作
        /// </summary>
        Task<bool> ClearAnnotationsAsync(string operationId);

        /// <summary>
        /// 删除全部图片、撤销记录和批注设置，回到选择模式
        /// </summary>
        Task ClearAsync();

        /// <summary>
        /// 撤销一步
        /// </summary>
        Task<IOperation?> UndoAsync();

        /// <summary>
        /// 从放大的图片回到格子；只有一张图片时不回去，返回 false
        /// </summary>
        Task<bool> ExitEnlargePhotoAsync();

        /// <summary>
        /// 放大显示 Id 为 <paramref name="photoId"/> 的图片，没有这张图片时显示格子
        /// </summary>
        Task EnlargePhotoAsync(string photoId);

        /// <summary>
        /// 放大一档
        /// </summary>
        Task<PhotoTransformState> PhotoZoomInAsync();

        /// <summary>
        /// 缩小一档
        /// </summary>
        Task<PhotoTransformState> PhotoZoomOutAsync();

        /// <summary>
        /// 逆时针转 90°，缩放复原
        /// </summary>
        Task<PhotoTransformState> PhotoRotateAsync();

        /// <summary>
        /// 转到上一张图片，返回它的 Id；已是第一张时为 null
        /// </summary>
        Task<string?> GotoPreviousPhotoAsync();

        /// <summary>
        /// 转到下一张图片，返回它的 Id；已是最后一张时为 null
        /// </summary>
        Task<string?> GotoNextPhotoAsync();

        /// <summary>
        /// 开始批注（笔模式）
        /// </summary>
        Task StartAnnotatingAsync();

        /// <summary>
        /// 结束批注（选择模式）
        /// </summary>
        Task StopAnnotatingAsync();

        /// <summary>
        /// 设定批注笔的颜色（如 "#FFFF0000"）和粗细
        /// </summary>
        Task SetAnnotationPenAsync(string color, int width);
    }
}

/*
 * Immutable snapshot handed to callers. The full constructor stores the given mode, pen, photo Id
 * and transform map as passed. The empty constructor yields the default mode, a blank pen, no
 * enlarged photo and an empty map.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片展示画板的全部状态：模式、批注笔、放大显示的图片和每页图片的变换
    /// </summary>
    public class PhotoShowsBoardState
    {
        /// <summary>
        /// 没有画板时的状态
        /// </summary>
        public PhotoShowsBoardState()
        {
        }

        public PhotoShowsBoardState(BoardState mode, InkAttributesInfo inkAttributes, string? currentPhotoId,
            IReadOnlyDictionary<string, PhotoTransformState> photoStates)
        {
            Mode = mode;
            InkAttributes = inkAttributes;
            CurrentPhotoId = currentPhotoId;
            PhotoStates = photoStates;
        }

        public BoardState Mode { get; }

        public InkAttributesInfo InkAttributes { get; } = new InkAttributesInfo();

        /// <summary>
        /// 放大显示的图片的 Id，显示格子时为 null
        /// </summary>
        public string? CurrentPhotoId { get; }

        /// <summary>
        /// 按页面 Id 的图片变换
        /// </summary>
        public IReadOnlyDictionary<string, PhotoTransformState> PhotoStates { get; } = new Dictionary<string, PhotoTransformState>(StringComparer.Ordinal);
    }
}

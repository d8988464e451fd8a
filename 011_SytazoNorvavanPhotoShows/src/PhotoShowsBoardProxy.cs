/*
 * Drives a photo-show board in which slide 0 holds a grid of thumbnail tiles and each slide added
 * by AddPhoto holds one photo. Most public methods first hop onto the board's dispatcher, and when
 * no board is attached they return an empty, null, false or identity result. AddPhotosAsync
 * resolves each id to a file task (on disk, missing or still downloading), inserts a photo slide
 * and a grid tile for it, and keeps those tasks so GetToInsertPhotosAsync can later await them.
 * The Board setter wires the resize and slide-change handlers, which re-lay the grid, refit photos
 * and keep the bindable navigation flags in step.
 */
using Sytazo.Composition;
using Sytazo.Documents;
using Sytazo.Escort;
using Sytazo.IO;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Settings;
using Sytazo.Paint.Inks;
using Sytazo.Paint.Settings;
using Sytazo.Windows.Media;
using Sytazo.Windows.Threading;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    internal class PhotoShowsBoardProxy : BindableObject, IPhotoShowsBoardProxy
    {
        private Board? _board;
        private bool _isShowingSinglePhoto;
        private int _currentPhotoUIIndex;
        private int _photoCount;
        private bool _canGoBack;
        private bool _canShowAiRecommendButton;
        private bool _hasRecommendResult;

        /// <inheritdoc />
        public Board? Board
        {
            get => _board;

            set
            {
                // The equality check keeps a reassignment of the same board from subscribing its
                // handlers a second time.
                if (!Equals(_board, value))
                {
                    // Detach from the outgoing board first so that its later resizes or slide
                    // changes no longer update this proxy.
                    if (_board is { } board)
                    {
                        board.SizeChanged -= Board_SizeChanged;
                        board.CurrentSlideChanged -= Board_CurrentSlideChanged;
                    }

                    _board = value;

                    if (value is { } newValue)
                    {
                        newValue.SizeChanged += Board_SizeChanged;
                        newValue.CurrentSlideChanged += Board_CurrentSlideChanged;
                    }
                }
            }
        }

        /// <inheritdoc />
        public PhotoShowsModes Modes { get; internal set; } = null!;

        /// <inheritdoc />
        public bool IsShowingSinglePhoto
        {
            get => _isShowingSinglePhoto;
            set => SetValue(ref _isShowingSinglePhoto, value);
        }

        /// <inheritdoc />
        public string? CurrentPhotoId
        {
            get
            {
                // With no board there is no current slide, so there is no current photo either.
                if (Board is null)
                {
                    return null;
                }

                return IsShowingSinglePhoto
                    ? Board.CurrentSlide.Id
                    : null;
            }
        }

        /// <inheritdoc />
        public int CurrentPhotoUIIndex
        {
            get => _currentPhotoUIIndex;
            set => SetValue(ref _currentPhotoUIIndex, value);
        }

        /// <inheritdoc />
        public int PhotoCount
        {
            get => _photoCount;
            set => SetValue(ref _photoCount, value);
        }

        /// <inheritdoc />
        public bool CanGoBack
        {
            get => _canGoBack;
            set => SetValue(ref _canGoBack, value);
        }

        /// <inheritdoc />
        public bool CanShowAiRecommendButton
        {
            get => _canShowAiRecommendButton;
            set => SetValue(ref _canShowAiRecommendButton, value);
        }

        /// <inheritdoc />
        public bool HasRecommendResult
        {
            get => _hasRecommendResult;
            set => SetValue(ref _hasRecommendResult, value);
        }

        /// <inheritdoc />
        public event EventHandler<RoutedPropertyChangedEventArgs<Slide>>? CurrentSlideChanged;

        /// <summary>
        /// Holds the photos from the latest AddPhotosAsync call, in the order they were added, each
        /// with its file task. GetToInsertPhotosAsync reads it and ClearAsync empties it.
        /// </summary>
        private List<PhotoTaskInfo> _currentPhotos = new List<PhotoTaskInfo>();

        private void Board_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Board board = (Board)sender;
            // This is the slide on screen when the resize happens; only its new transform is
            // reported outward below.
            Slide lastSlide = board.CurrentSlide;
            Slide firstSlide = board.Slides[0];

            // An empty grid has nothing to lay out, so the photo slides are also left untouched in
            // that case.
            if (firstSlide.Elements.Count <= 0)
            {
                return;
            }

            // The new board area is split into one cell per tile, and tile i takes cell i, so tile
            // order decides the grid position.
            Rect[] rects = new Rect(new Point(), e.NewSize).SplitToGrid(firstSlide.Elements.Count);

            for (int i = 0; i < firstSlide.Elements.Count; i++)
            {
                firstSlide.Elements[i].Bounds = rects[i];
            }

            // Starts at 1 because slide 0 is the grid; each later slide has its photo refitted to
            // the new size.
            for (int i = 1; i < board.Slides.Count; i++)
            {
                Slide slide = board.Slides[i];
                PhotoShowMainElement? mainElement = slide.GetMainElement();

                if (mainElement is not null)
                {
                    // 现在是调整尺寸，也认为是导致元素 Bounds 改变的一种操作
                    slide.TransformMainElementWithAllOtherElementsFollowing(mainElement, _ =>
                    {
                        // 触发收起图片的操作，将图片等比例缩小至最大宽高适合的状态
                        Rect bounds = slide.GetElementBoundsToFitInCenter(mainElement, Stretch.Uniform);
                        // The fitted bounds become the photo's untransformed size, so any zoom is
                        // dropped by resetting the transform to identity.
                        mainElement.Bounds = bounds;
                        mainElement.Transform = Matrix.Identity;
                    });

                    if (slide == lastSlide)
                    {
                        // The state is built with an identity matrix, which matches the reset just
                        // applied, so the listener receives the refitted photo at no zoom.
                        PhotoTransformState photoState = PhotoTransformState.FromSlideUnits(
                            slide: slide,
                            mainElement,
                            mainElement.Rotation,
                            Matrix.Identity);
                        Container.Current.Get<IPhotoShowsNotify>().NotifyFromPhotoShows.Notify(
                            "TransformPhotoFromPhotoShows",
                            new TransformPhotoInfo
                            {
                                Id = slide.Id,
                                Rotation = photoState.RotationForMessage,
                                Transform = photoState.TransformForMessage,
                            });
                    }
                }
            }

            foreach (PhotoShowElement element in firstSlide.Elements.OfType<PhotoShowElement>())
            {
                // Tiles redraw from their slides, so they are invalidated only after every slide
                // has been refitted.
                element.InvalidateSlideVisual();
            }
        }

        public async Task<PhotoShowsBoardState> GetAllStatesAsync()
        {
            if (Board is null)
            {
                return new PhotoShowsBoardState();
            }

            // Board members are read on the dispatcher thread; code after this await runs there.
            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            // The mode counts as writing only when the board is in PhotoShowsWritingMode; every
            // other mode is reported as photo.
            return new PhotoShowsBoardState(
                mode: Board.Mode is PhotoShowsWritingMode ? BoardState.Writing : BoardState.Photo,
                Board.BoardSettingsToInkAttributes(Board.GetSettings<InkBoardSettings>()),
                currentPhotoId: IsShowingSinglePhoto ? Board.CurrentSlide.Id : null,
                photoStates: Board.Slides
                    .ToDictionary(
                        keySelector: x => x.Id,
                        elementSelector: x => GetPhotoState(x),
                        comparer: StringComparer.Ordinal));
        }

        private PhotoTransformState GetPhotoState(Slide slide)
        {
            PhotoShowMainElement? mainElement = slide.GetMainElement();

            // A slide without a main element reports Identity instead of failing.
            return mainElement is null
                ? PhotoTransformState.Identity
                : PhotoTransformState.FromSlideUnits(slide, mainElement, mainElement.Rotation, mainElement.Transform);
        }

        /// <inheritdoc />
        public async Task<IntertingPhotoDetailsInfo> GetToInsertPhotosAsync()
        {
            if (Board is null)
            {
                return new IntertingPhotoDetailsInfo();
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            // Waits for every pending download. ConfigureAwait(true) resumes on the dispatcher so
            // the board can be read below. A canceled download makes this await throw.
            await Task.WhenAll(_currentPhotos.Select(x => x.FileTask)).ConfigureAwait(true);

            if (IsShowingSinglePhoto)
            {
                // IsShowingSinglePhoto being true means CurrentPhotoId came from the current
                // slide, so the lookup finds that slide.
                PhotoShowMainElement? main = Board.GetSlideById(CurrentPhotoId!).GetMainElement();
                return new IntertingPhotoDetailsInfo
                {
                    PhotoPaths = new List<(string? path, double rotation)>
                    {
                        (main?.PhotoFile?.FullName, main?.Rotation ?? 0),
                    },
                };
            }
            else
            {
                // In grid view every photo from the last add is returned in add order. A failed
                // download gives a null path, and a missing element gives rotation 0.
                return new IntertingPhotoDetailsInfo
                {
                    PhotoPaths = _currentPhotos
                        .Select(x => (
                            x.FileTask.Result?.FullName,
                            Board.GetSlideById(x.Id).GetMainElement()?.Rotation ?? 0))
                        .ToList(),
                };
            }
        }

        private void Board_CurrentSlideChanged(object sender, RoutedPropertyChangedEventArgs<Slide> e)
        {
            if (sender is Board board)
            {
                // The slide index is also the UI index: 0 is the grid and 1..n are the photos.
                int slideIndex = board.GetSlideIndex(board.CurrentSlide);
                CurrentPhotoUIIndex = slideIndex;
                IsShowingSinglePhoto = slideIndex != 0;
                // Going back needs more than two slides, meaning the grid plus at least two
                // photos. With one photo there is no grid to return to, so Slides.Count of 2 gives
                // false.
                CanGoBack = IsShowingSinglePhoto && board.Slides.Count > 2;

                // 离开当前页面时，恢复至原比例
                e.OldValue.TransformMainElementWithAllOtherElementsFollowing(mainElement =>
                {
                    mainElement.Transform = Matrix.Identity;
                });

                // The event is raised only after the flags are updated, so handlers see the new
                // index and mode.
                CurrentSlideChanged?.Invoke(this, e);
            }
        }

        public async Task<IReadOnlyList<PhotoTaskInfo>> AddPhotosAsync(IEnumerable<string?> photoIds)
        {
            if (Board is null)
            {
                return Array.Empty<PhotoTaskInfo>();
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            List<PhotoTaskInfo> photos = new List<PhotoTaskInfo>();

            // The iterator is lazy, so each id's download subscription is made as the loop reaches
            // it, on the dispatcher thread.
            foreach (var (id, photoDetail, fileTask) in EnumeratePhotosByIds(photoIds))
            {
                photos.Add(new PhotoTaskInfo(id, fileTask));
                AddPhoto(id, photoDetail, fileTask);
            }

            // The previous list is replaced, not extended, so later calls see only this batch.
            // PhotoCount counts only this batch.
            _currentPhotos = photos;
            PhotoCount = photos.Count;

            // Only applies when at least one photo was added, since an empty grid has no tile. All
            // tiles share the first tile's size for out-of-tree bitmap scaling.
            PhotoShowElement? firstTile = Board.Slides[0].Elements.OfType<PhotoShowElement>().FirstOrDefault();
            if (firstTile is not null)
            {
                Size unitSize = firstTile.Bounds.Size;
                // Rendering mode and size are attached to the board itself, so every tile uses the
                // size of the first tile.
                FlexibleImage.SetRenderingMode(Board, BitmapRenderingMode.OutOfTreeResizing);
                FlexibleImage.SetOutOfTreeSize(Board, unitSize);
            }

            // A single photo is opened directly on the last slide; two or more open the grid. For
            // example, three photos give slides grid+3 and GoTo(0), while one photo gives grid+1
            // and GoTo(1).
            if (PhotoCount <= 1)
            {
                Board.GoTo(Board.Slides.Count - 1);
            }
            else
            {
                Board.GoTo(0);
            }

            // The same list instance is stored in _currentPhotos, so ClearAsync emptying it is
            // also visible to callers that kept it.
            return _currentPhotos;
        }

        private IEnumerable<(string, PhotoDetail, Task<FileInfo?>)> EnumeratePhotosByIds(IEnumerable<string?> photoIds)
        {
            // Maps each downloading photo id to the completion source that its download handlers
            // resolve.
            Dictionary<string, TaskCompletionSource<FileInfo?>> downloading = new Dictionary<string, TaskCompletionSource<FileInfo?>>(
                StringComparer.Ordinal);

            // Null ids are skipped by OfType, so they add no slide and no tile.
            foreach (string photoId in photoIds.OfType<string>())
            {
                PhotoDetail photoDetail = PhotosCache.GetPhotoByPhotoId(photoId);

                if (photoDetail.IsDownloading)
                {
                    // The three local handlers unsubscribe all three events on the first outcome,
                    // so each completion source is set only once.
                    void OnDownloadCompleted(object? sender, EventArgs e)
                    {
                        PhotoDetail photoDetail = (PhotoDetail)sender!;
                        photoDetail.DownloadCompleted -= OnDownloadCompleted;
                        photoDetail.DownloadFailed -= OnDownloadFailed;
                        photoDetail.DownloadCanceled -= OnDownloadCanceled;

                        // The handlers look up the source by photoDetail.Id, which matches only
                        // because the map is keyed by the same photoId.
                        downloading[photoDetail.Id].SetResult(new FileInfo(photoDetail.Path));
                    }

                    void OnDownloadFailed(object? sender, ErrorState e)
                    {
                        PhotoDetail photoDetail = (PhotoDetail)sender!;
                        photoDetail.DownloadCompleted -= OnDownloadCompleted;
                        photoDetail.DownloadFailed -= OnDownloadFailed;
                        photoDetail.DownloadCanceled -= OnDownloadCanceled;

                        // A failed download completes with null instead of faulting, so WhenAll in
                        // GetToInsertPhotosAsync still succeeds and the path comes out null.
                        downloading[photoDetail.Id].SetResult(null);
                        Log.Info($"[PhotoShows] 图片下载失败 {photoDetail.Id}");
                    }

                    void OnDownloadCanceled(object? sender, EventArgs e)
                    {
                        PhotoDetail photoDetail = (PhotoDetail)sender!;
                        photoDetail.DownloadCompleted -= OnDownloadCompleted;
                        photoDetail.DownloadFailed -= OnDownloadFailed;
                        photoDetail.DownloadCanceled -= OnDownloadCanceled;

                        // Cancellation yields a canceled task, and awaiting it through WhenAll
                        // throws.
                        downloading[photoDetail.Id].SetCanceled();
                    }

                    photoDetail.DownloadCompleted += OnDownloadCompleted;
                    photoDetail.DownloadFailed += OnDownloadFailed;
                    photoDetail.DownloadCanceled += OnDownloadCanceled;

                    TaskCompletionSource<FileInfo?> taskSource = new TaskCompletionSource<FileInfo?>();
                    // The source is registered before the yield, so it is already in the map when
                    // the caller gets the task.
                    downloading[photoId] = taskSource;

                    yield return (photoId, photoDetail, fileTask: taskSource.Task);
                }
                else if (File.Exists(photoDetail.Path))
                {
                    // The null-forgiving operator only lets Task<FileInfo> pass where
                    // Task<FileInfo?> is expected; the task is already complete.
                    yield return (photoId, photoDetail, Task.FromResult(new FileInfo(photoDetail.Path))!);
                }
                else
                {
                    // A photo that is neither downloading nor on disk still gets a slide, but its
                    // file task resolves to null at once.
                    yield return (photoId, photoDetail, Task.FromResult<FileInfo?>(null));
                }
            }
        }

        private void AddPhoto(string id, PhotoDetail photoDetail, Task<FileInfo?> fileTask)
        {
            if (Board is null)
            {
                return;
            }

            Slide newSlide = new Slide();
            ((IIdDefinition)newSlide).SetId(id);
            PhotoShowMainElement mainElement = new PhotoShowMainElement(id);

            Board.Insert(newSlide);
            // The photo is placed centered with uniform stretch, so its aspect ratio is kept.
            newSlide.AddElementToCenter(new[] { mainElement }, false, Stretch.Uniform);

            // The tile refers to the new slide and is appended to the grid on slide 0 with Fill,
            // so it fills its grid cell.
            PhotoShowElement index = new PhotoShowElement(newSlide);
            Board.Slides[0].AppendElementToGrid(new[] { index }, false, Stretch.Fill);
        }

        /// <inheritdoc />
        public async Task ClearAsync()
        {
            // Runs before the board check, so the photo list is emptied even when no board is
            // attached.
            _currentPhotos.Clear();

            if (Board is null)
            {
                return;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            Board.Delete(Board.Slides);
            // Clearing history after deleting every slide keeps undo from restoring content that
            // is gone.
            Board.UndoRedoProvider.ClearAll();

            InkBoardSettings ink = Board.GetSettings<InkBoardSettings>();
            ink.InkColor = PhotoShowsDefaultSettings.InkColor;
            ink.InkThickness = PhotoShowsDefaultSettings.InkThickness;
            // An InkScale of 1 matches an unzoomed photo, as SetAnnotationPenAsync derives scale
            // from the photo transform.
            ink.InkScale = 1;
            
            // 切换回选择模式，并重置上次所在的模式
            PhotoShowsModes modes = PhotoShowsModes.FromBoard(Board);
            Board.Mode = modes.Selection!;
            // Forgetting the last single-photo mode means the next opened photo does not resume a
            // mode from before the clear.
            modes.LastModeInSinglePhotoSlide = null;
        }

        /// <inheritdoc />
        public async Task<IOperation?> UndoAsync()
        {
            if (Board is null)
            {
                return null;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);
            Board.UndoRedoProvider.Undo();
            // The undo result is not reported; callers always get null.
            return null;
        }

        public async Task<bool> ClearAnnotationsAsync(string operationId)
        {
            if (Board is null)
            {
                return false;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);
            Slide currentSlide = Board.CurrentSlide;
            // The inks are copied into a list so the slide's element collection can be changed by
            // Remove while the removed items stay available to the undo operation.
            List<Ink> inks = currentSlide.Elements.OfType<Ink>().ToList();

            if (inks.Count > 0)
            {
                currentSlide.Remove(inks);
                // The removal is recorded under the caller's operationId so the undo history can
                // restore these inks.
                Board.UndoRedoProvider.Insert(new RemoveInksOperation(operationId, currentSlide, inks));
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public async Task<bool> ExitEnlargePhotoAsync()
        {
            if (Board is null)
            {
                return false;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            // Returning to the grid needs the grid plus at least two photos, matching the
            // CanGoBack rule; otherwise nothing changes and false is returned.
            if (Board.Slides.Count > 2)
            {
                Board.GoTo(0);
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public async Task EnlargePhotoAsync(string photoId)
        {
            if (Board is null)
            {
                return;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            // 选择的页面经过重新排序后其实未必是点击时的那一页
            Slide? slideToView = Board.GetSlideById(photoId);

            if (slideToView is not null)
            {
                slideToView.TransformMainElementWithAllOtherElementsFollowing(
                    mainElement => mainElement.Transform = Matrix.Identity);

                Board.GoTo(slideToView);
            }
            else
            {
                Board.GoTo(0);
            }

            // 给 IPhotoShowsBoardProxy.CanGoBack 更新用的
            CommandManager.InvalidateRequerySuggested();
        }

        /// <inheritdoc />
        public async Task<PhotoTransformState> PhotoZoomInAsync()
        {
            if (Board is null)
            {
                return PhotoTransformState.Identity;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            if (TryGetMainElement(out Slide? slide, out PhotoShowMainElement? mainElement))
            {
                // M11 is read as the current scale, which holds while the transform is a uniform
                // scale; the limits helper picks the next larger step.
                double largerScale = PhotoShowsBoardLimits.GetLargerPhotoScale(mainElement.Transform.M11);

                // 不更新 InkScale 因为留待用户逐步放大时进行更新
                return slide.ScaleElementByTransformInSlideCenterWithBoundsLimits(mainElement, largerScale);
            }

            return PhotoTransformState.Identity;
        }

        /// <inheritdoc />
        public async Task<PhotoTransformState> PhotoZoomOutAsync()
        {
            if (Board is null)
            {
                return PhotoTransformState.Identity;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            if (TryGetMainElement(out Slide? slide, out PhotoShowMainElement? mainElement))
            {
                // The next smaller step comes from the same M11 scale, bounded by the limits
                // helper.
                double smallerScale = PhotoShowsBoardLimits.GetSmallerPhotoScale(mainElement.Transform.M11);
                PhotoTransformState photoState =
                    slide.ScaleElementByTransformInSlideCenterWithBoundsLimits(mainElement, smallerScale);

                // When zooming out reaches scale 1, the reported state is rebuilt from an identity
                // matrix, so listeners see exactly no zoom rather than the matrix left by the
                // scale call.
                if (smallerScale == 1)
                {
                    photoState = PhotoTransformState.FromSlideUnits(
                        slide: slide,
                        mainElement,
                        mainElement.Rotation,
                        Matrix.Identity);
                }

                // 不更新 InkScale 因为留待用户逐步缩小时进行更新
                return photoState;
            }

            return PhotoTransformState.Identity;
        }

        /// <inheritdoc />
        public async Task<PhotoTransformState> PhotoRotateAsync()
        {
            if (Board is null)
            {
                return PhotoTransformState.Identity;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            if (TryGetMainElement(out Slide? slide, out PhotoShowMainElement? mainElement))
            {
                // Subtracting 90 turns the photo a quarter turn each call, e.g. rotation 0 becomes
                // -90 and -90 becomes -180, and the helper resets the photo's bounds for the new
                // angle.
                return slide.RotateElementInSlideCenterWithBoundsReset(mainElement.Rotation - 90);
            }

            return PhotoTransformState.Identity;
        }

        /// <inheritdoc />
        public async Task<string?> GotoPreviousPhotoAsync()
        {
            if (Board is null)
            {
                return null;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            int slideIndex = Board.GetSlideIndex(Board.CurrentSlide);

            // Index 1 is the first photo and index 0 the grid, so from either one there is no
            // previous photo and null is returned.
            if (slideIndex <= 1)
            {
                return null;
            }

            Board.GoToPreviousSlide();
            // The id is read from index minus one instead of CurrentSlide. For example, from index
            // 3 the board moves to slide 2 and that slide's id is returned.
            return Board.GetSlide(slideIndex - 1)?.Id;
        }

        /// <inheritdoc />
        public async Task<string?> GotoNextPhotoAsync()
        {
            if (Board is null)
            {
                return null;
            }

            await ThreadSwitcher.ResumeForegroundAsync(Board.Dispatcher);

            int slideIndex = Board.GetSlideIndex(Board.CurrentSlide);

            // From the last slide there is no next photo. From the grid at index 0 the next slide
            // is the first photo.
            if (slideIndex >= Board.Slides.Count - 1)
            {
                return null;
            }

            Board.GoToNextSlide();
            return Board.GetSlide(slideIndex + 1)?.Id;
        }

        /// <inheritdoc />
        public async Task StartAnnotatingAsync()
        {
            // Modes starts as null!, so it can still be null until it is set internally; both are
            // checked.
            if (_board is null || Modes is null)
            {
                return;
            }

            await ThreadSwitcher.ResumeForegroundAsync(_board.Dispatcher);
            _board.Mode = Modes.Pen!;
        }


        /// <inheritdoc />
        public async Task StopAnnotatingAsync()
        {
            if (_board is null || Modes is null)
            {
                return;
            }

            await ThreadSwitcher.ResumeForegroundAsync(_board.Dispatcher);
            _board.Mode = Modes.Selection!;
        }

        /// <inheritdoc />
        public async Task SetAnnotationPenAsync(string color, int width)
        {
            if (_board is null)
            {
                return;
            }

            await ThreadSwitcher.ResumeForegroundAsync(_board.Dispatcher);
            InkBoardSettings previous = _board.GetSettings<InkBoardSettings>();
            InkBoardSettings ink = _board.InkAttributesToBoardSettings(color, width);
            // The pen scale follows the photo's zoom (M11), so strokes keep their look relative to
            // the photo; without a main element it is 1.
            ink.InkScale = _board.CurrentSlide.GetMainElement()?.Transform.M11 ?? 1;
            // Values are copied into the board's existing settings object instead of replacing it,
            // so anything holding that instance sees the new pen.
            previous.SetBoardSettingsFrom(ink);
        }

        private bool TryGetMainElement(
            [NotNullWhen(true)] out Slide? slide,
            [NotNullWhen(true)] out PhotoShowMainElement? mainElement)
        {
            if (Board is null)
            {
                slide = null;
                mainElement = null;
                return false;
            }

            // The slide is set even when false is returned for the grid. Callers can rely on it
            // only when true comes back, as NotNullWhen declares.
            slide = Board.CurrentSlide;

            // The grid slide at index 0 has no photo to zoom or rotate, so it always reports
            // false.
            if (Board.GetSlideIndex(Board.CurrentSlide) <= 0)
            {
                mainElement = null;
                return false;
            }

            PhotoShowMainElement? maybeMainElement = Board.CurrentSlide.GetMainElement();

            if (maybeMainElement is not null)
            {
                mainElement = maybeMainElement;
                return true;
            }

            mainElement = null;
            return false;
        }
    }
}

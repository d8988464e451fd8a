/*
 * Supplies the Mode objects a blackboard uses for pen and eraser input. Each getter returns a mode
 * set by the caller if there is one, and otherwise a built-in mode that is created lazily on first
 * read, so a built-in mode nobody reads is never constructed. Dispose tears down the built-in pen
 * mode, and only if it was ever created.
 */
using System;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Inks;
using Sytazo.Paint.Shell;

namespace BoardService.Blackboard
{
    class BlackboardModesProvider
    {
        #region  笔

        /// <summary>
        /// 笔
        /// </summary>
        public Mode PenMode => CustomPenMode ??
                               (UseInkRecognization ? (Mode)_recognizationMode.Value : _penMode.Value);

        /// <summary>
        /// Built-in pen mode that PenMode returns when no custom mode is set and
        /// UseInkRecognization is false; it is constructed on the first read of Value.
        /// </summary>
        private readonly Lazy<SoftPenInputFromBoardWritingMode> _penMode =
            new Lazy<SoftPenInputFromBoardWritingMode>(() => new SoftPenInputFromBoardWritingMode());

        /// <summary>
        /// 受笔锋笔属性影响的墨迹识别
        /// </summary>
        private readonly Lazy<InkRecognizationMode> _recognizationMode =
            new Lazy<InkRecognizationMode>(() => new InkRecognizationMode());

        /// <summary>
        /// 当true时，采用墨迹识别模式，否则采用普通笔模式
        /// </summary>
        public bool UseInkRecognization { get; set; }

        /// <summary>
        /// 外部调用自定义笔的模式
        /// </summary>
        private Mode CustomPenMode { get; set; }

        /// <summary>
        /// 外部调用自定义橡皮的模式
        /// </summary>
        private Mode CustomEraserMode { get; set; }

        /// <summary>
        /// Passing null clears the override, because PenMode then falls through ?? to the built-in
        /// modes.
        /// </summary>
        public void SetCustomPenMode(Mode penMode)
        {
            CustomPenMode = penMode;
        }

        /// <summary>
        /// Passing null likewise brings EraserMode back to the built-in eraser.
        /// </summary>
        public void SetCustomEraserMode(Mode eraserMode)
        {
            CustomEraserMode = eraserMode;
        }

        #endregion  笔
        #region  橡皮

        /// <summary>
        /// 橡皮
        /// </summary>
        public Mode EraserMode => CustomEraserMode ?? _eraserMode.Value;

        private readonly Lazy<EraserModeWithTextElementErasing> _eraserMode =
            new Lazy<EraserModeWithTextElementErasing>(() => new EraserModeWithTextElementErasing());

        #endregion  橡皮

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // Checking IsValueCreated avoids constructing the pen mode only to dispose it,
                    // and the mode is switched off before it is disposed.
                    if (_penMode.IsValueCreated)
                    {
                        _penMode.Value.SwitchOff();
                        _penMode.Value.Dispose();
                    }
                }

                // Set even when disposing is false, so every later call returns at once.
                _disposedValue = true;
            }
        }

        #region IDisposable Support
        private bool _disposedValue;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

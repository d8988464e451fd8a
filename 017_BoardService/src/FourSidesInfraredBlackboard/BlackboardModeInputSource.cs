using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using BoardService.Blackboard;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Input;

namespace BoardService.FourSidesInfraredBlackboard
{
    //è¿é¨ç¾ä¸å¥½ï¼çå¾ç³»ç»éæ°è®¾è®¡
    public class BlackboardModeInputSource : IModeInputSource, IModeHitTestProvider
    {
        private readonly BlackboardWindow _blackboard;

        private StylusPointDescription _stylusPointDescription;

        /// <summary>
        /// These defaults are replaced right away by UpdateSize in the constructor.
        /// </summary>
        private int _maxWidth = 12340;

        private int _maxHeight = 7100;

        public BlackboardModeInputSource(BlackboardWindow blackboard, int maxWidth, int maxHeight)
        {
            // èä¸è¦å¤éåå²ï¼ç®åå¤éåå²å°±éè¦èè ADT æ¥è®¾è®¡æ°çæ¿ DrawMode äºã
            _blackboard = blackboard;
            _stylusPointDescription = null;
            // UpdateSize builds the stylus description, and every OnDown, OnMove and OnUp needs
            // it.
            UpdateSize(maxWidth, maxHeight);
        }

        /// <summary>
        /// Attach and Detach do nothing here, because input is pushed in by calling OnDown, OnMove
        /// and OnUp directly.
        /// </summary>
        public void Attach(UIElement eventSource, Func<UIElement> gvisetContainer = null)
        {
        }

        public void Detach()
        {
        }

        /// <summary>
        /// Width and Height span 0..max, so consumers can scale a raw contact size against Maximum.
        /// Points created after a call carry the new range.
        /// </summary>
        public void UpdateSize(int maxWidth, int maxHeight)
        {
            _maxWidth = maxWidth;
            _maxHeight = maxHeight;
            _stylusPointDescription = new StylusPointDescription(new List<StylusPointPropertyInfo>()
            {
                new StylusPointPropertyInfo(StylusPointProperties.X),
                new StylusPointPropertyInfo(StylusPointProperties.Y),
                new StylusPointPropertyInfo(StylusPointProperties.NormalPressure),
                new StylusPointPropertyInfo(StylusPointProperties.Width, 0, _maxWidth, StylusPointPropertyUnit.Centimeters,100),
                new StylusPointPropertyInfo(StylusPointProperties.Height, 0, _maxHeight, StylusPointPropertyUnit.Centimeters,100),
            });
        }

        /// <summary>
        /// Every point is a left-button touch with a fixed pressure of 0.5. The two additional
        /// values line up with Width and Height in the description.
        /// </summary>
        private ModeInputEventArgs CreateModeInputEventArgs(int id, double x, double y, int width, int height)
        {
            var args = ModeInputEventArgs.FromDeviceInput(new DeviceInputEventArgs(id, new Point(x, y), DeviceType.Touch, DeviceButton.Left, new[]
            {
                new StylusPoint(x, y, 0.5f, _stylusPointDescription, new[]{width, height})
            }, null));
            // Hit tests for these events are answered here: the board's current slide, and no
            // element.
            args.HitTestProvider = this;
            return args;
        }

        /// <summary>
        /// å¤ç InputDown äºä»¶
        /// </summary>
        /// <param name="id">å¸¦ç§ç¹ç¹ ID</param>
        /// <param name="x">ç¹ç X åæ </param>
        /// <param name="y">ç¹ç Y åæ </param>
        /// <param name="w">ç¹ç W</param>
        /// <param name="h">ç¹ç H</param>
        public void OnDown(int id, double x, double y, int w, int h)
        {
            // With no subscriber, the input is dropped.
            InputDown?.Invoke(this, CreateModeInputEventArgs(id, x, y, w, h));
        }
        /// <summary>
        /// å¤ç InputMove äºä»¶
        /// </summary>
        /// <param name="id">å¸¦ç§ç¹ç¹ ID</param>
        /// <param name="x">ç¹ç X åæ </param>
        /// <param name="y">ç¹ç Y åæ </param>
        /// <param name="w">ç¹ç W</param>
        /// <param name="h">ç¹ç H</param>
        public void OnMove(int id, double x, double y, int w, int h)
        {
            InputMove?.Invoke(this, CreateModeInputEventArgs(id, x, y, w, h));
        }
        /// <summary>
        /// å¤ç InputUp äºä»¶
        /// </summary>
        /// <param name="id">å¸¦ç§ç¹ç¹ ID</param>
        /// <param name="x">ç¹ç X åæ </param>
        /// <param name="y">ç¹ç Y åæ </param>
        /// <param name="w">ç¹ç W</param>
        /// <param name="h">ç¹ç H</param>
        public void OnUp(int id, double x, double y, int w, int h)
        {
            InputUp?.Invoke(this, CreateModeInputEventArgs(id, x, y, w, h));
        }

        public event ModeInputEventHandler InputDown;

        public event ModeInputEventHandler InputMove;

        public event ModeInputEventHandler InputHover;

        public event ModeInputEventHandler InputUp;

        /// <summary>
        /// Follows whichever slide the board shows when this is read.
        /// </summary>
        public Slide Slide => _blackboard.InkBoard.CurrentSlide;

        public Element Element => null;

        private bool IsEraser(double w, double h)
        {
            return w >= 500 && h >= 500;
        }
    }
}

/*
 * Turns touches reported by the blackboard SDK into board input events once Start has been called.
 * Each report is handled on the board's dispatcher and scaled from a 0 to 1 fraction of the
 * blackboard to the current slide's size. Reports are then mapped by id: an id not yet down raises
 * down, plus a move if the report is already MOVE. A MOVE on an id that is down raises move, and
 * any other status raises up. Each event carries one stylus point with the contact width and
 * height, and names this object as its hit test provider.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Sytazo.Paint.Framework;
using Sytazo.Paint.FourSidesInfraredBlackboardSDK;
using Sytazo.Windows.Input;

namespace Sytazo.Paint.Inks.FourSidesInfraredBlackboard
{
    /// <summary>
    /// 四边红外黑板 SDK 报告的触摸作为画板的输入。触摸的位置是黑板宽高的比例（0 到 1），换算为当前页面的坐标；
    /// 一个 Id 的 MOVE 在没有按下时先按下，其它状态轮流是按下和抬起
    /// </summary>
    public class FourSidesInfraredBlackboardInputDataSource : IModeInputSource, IModeHitTestProvider
    {
        /// <summary>
        /// Width and Height declare a range of 0 to 65535. ContactSize divides reported values by
        /// this maximum, so a width of 6553 becomes about a tenth of the board width.
        /// </summary>
        private static readonly StylusPointDescription Description = new StylusPointDescription(new[]
        {
            new StylusPointPropertyInfo(StylusPointProperties.X),
            new StylusPointPropertyInfo(StylusPointProperties.Y),
            new StylusPointPropertyInfo(StylusPointProperties.NormalPressure),
            new StylusPointPropertyInfo(StylusPointProperties.Width, 0, ushort.MaxValue, StylusPointPropertyUnit.Centimeters, 100),
            new StylusPointPropertyInfo(StylusPointProperties.Height, 0, ushort.MaxValue, StylusPointPropertyUnit.Centimeters, 100),
        });

        private readonly IBlackboard _blackboard;

        private readonly BlackboardFilter _filter;

        private readonly HashSet<int> _downIds = new HashSet<int>();

        /// <summary>
        /// Until Start is called, reports are dropped, not queued.
        /// </summary>
        private bool _isStarted;

        public FourSidesInfraredBlackboardInputDataSource(IBlackboard blackboard, BlackboardFilter filter)
        {
            _blackboard = blackboard;
            _filter = filter;
        }

        public event ModeInputEventHandler? InputDown;

        public event ModeInputEventHandler? InputMove;

        public event ModeInputEventHandler? InputHover;

        public event ModeInputEventHandler? InputUp;

        public Slide Slide => _blackboard.Board.CurrentSlide!;

        public Element? Element => null;

        /// <summary>
        /// 开始把触摸交给画板
        /// </summary>
        public void Start() => _isStarted = true;

        /// <summary>
        /// Input arrives through OnTouch rather than from a UI element, so attaching and detaching
        /// have nothing to hook.
        /// </summary>
        public void Attach(UIElement eventSource, Func<UIElement>? gvisetContainer = null)
        {
        }

        public void Detach()
        {
        }

        /// <summary>
        /// SDK 报告了一个触摸（可以在任何线程）
        /// </summary>
        public void OnTouch(Sytazo.Paint.FourSidesInfraredBlackboardSDK.TouchEventArgs e)
        {
            if (!_isStarted) return;
            // All state and events are handled on the board's thread, so _downIds needs no lock,
            // and the slide is read when the report is processed.
            _blackboard.Board.Dispatcher.InvokeAsync(() =>
            {
                var slide = _blackboard.Board.CurrentSlide;
                if (slide == null) return;
                // Example: X = 0.25 on a slide 1600 wide gives x = 400.
                var x = e.X * slide.Width;
                var y = e.Y * slide.Height;
                if (!_downIds.Contains(e.ID))
                {
                    // The filter sees the contact size before the down is raised, so it can
                    // recognise an eraser by the time its OnInputDown runs.
                    _filter.OnTouch(e);
                    _downIds.Add(e.ID);
                    Raise(InputDown, e, x, y);
                    if (e.TouchStatus == TouchStatus.MOVE) Raise(InputMove, e, x, y);
                }
                else if (e.TouchStatus == TouchStatus.MOVE)
                {
                    Raise(InputMove, e, x, y);
                }
                else
                {
                    _downIds.Remove(e.ID);
                    Raise(InputUp, e, x, y);
                }
            });
        }

        private void Raise(ModeInputEventHandler? handler, Sytazo.Paint.FourSidesInfraredBlackboardSDK.TouchEventArgs e, double x, double y)
        {
            // Pressure is fixed at 0.5. W and H fill the description's extra properties in order,
            // becoming Width and Height.
            var point = new StylusPoint(x, y, 0.5f, Description, new int[] { e.W, e.H });
            var args = ModeInputEventArgs.FromDeviceInput(new DeviceInputEventArgs(e.ID, new Point(x, y), DeviceType.Touch,
                DeviceButton.Left, new[] { point }, null));
            // With this as provider, modes resolve the input to the current slide and to no
            // element.
            args.HitTestProvider = this;
            handler?.Invoke(this, args);
        }
    }
}

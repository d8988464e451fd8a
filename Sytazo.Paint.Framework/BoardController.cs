/*
 * Routes input to the board. The down, move and up events of every input source go to Dispatch.
 * Dispatch offers the input to the board's filters in order and passes it to the current mode only
 * when no filter handled it. Input that has no page is dropped. The controller also switches off
 * the old mode when the board changes mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 把输入源的输入交给画板：先交给画板的滤镜（<see cref="BoardFilterProvider"/>），没有滤镜处理时交给当前模式。
    /// 画板的鼠标、触摸和笔输入是它的第一个输入源
    /// </summary>
    public class BoardController
    {
        private readonly Board _board;

        /// <summary>
        /// Sources are added and kept for as long as the controller lives.
        /// </summary>
        private readonly List<IModeInputSource> _dataSources = new List<IModeInputSource>();

        internal BoardController(Board board)
        {
            _board = board;
            // 画板离开一个模式时，那个模式中正在进行的输入结束
            board.AddHandler(Board.ModeChangedEvent, new RoutedPropertyChangedEventHandler<Mode>((_, e) => e.OldValue?.SwitchOff()));
            // The board's own pointer input is the first source; it is attached as soon as the
            // controller is created.
            AddDataSource(new PointerModeInputSource());
        }

        /// <summary>
        /// 接收 <paramref name="dataSource"/> 的输入
        /// </summary>
        public void AddDataSource(IModeInputSource dataSource)
        {
            _dataSources.Add(dataSource);
            dataSource.InputDown += (_, e) => Dispatch(e, (filter, args) => filter.OnInputDown(_board, args), (mode, args) => mode.OnInputDown(_board, args));
            dataSource.InputMove += (_, e) => Dispatch(e, (filter, args) => filter.OnInputMove(_board, args), (mode, args) => mode.OnInputMove(_board, args));
            dataSource.InputUp += (_, e) => Dispatch(e, (filter, args) => filter.OnInputUp(_board, args), (mode, args) => mode.OnInputUp(_board, args));
            // Attach gets a callback rather than a page, so the source always reaches whichever
            // page is current.
            dataSource.Attach(_board, () => _board.CurrentSlide!);
        }

        private void Dispatch(ModeInputEventArgs e, System.Func<IBoardFilter, ModeInputEventArgs, bool> filter,
            System.Action<Mode, ModeInputEventArgs> mode)
        {
            // Input that maps to no page on this board reaches neither the filters nor the mode.
            if (e.GetSlide(_board) == null) return;
            // 滤镜可能在处理时改变画板的模式，所以先问滤镜，再取当前模式
            if (BoardFilterProvider.GetFilters(_board).ToList().Any(f => filter(f, e))) return;
            // With no mode set, input that no filter handled is dropped.
            if (_board.Mode != null) mode(_board.Mode, e);
        }
    }

    /// <summary>
    /// 画板的输入滤镜：在模式之前看到每个输入，返回 true 表示已经处理，模式不再收到
    /// </summary>
    public interface IBoardFilter
    {
        /// <summary>
        /// Return true to stop the input here. Any stops at the first true, so later filters and
        /// the mode do not see it.
        /// </summary>
        bool OnInputDown(Board board, ModeInputEventArgs e);

        bool OnInputMove(Board board, ModeInputEventArgs e);

        bool OnInputUp(Board board, ModeInputEventArgs e);
    }
}

/*
 * Each board has one settings collection and builds its controller lazily.
 */
using Sytazo.Paint.Framework.Settings;

namespace Sytazo.Paint.Framework
{
    public partial class Board
    {
        /// <summary>
        /// Created together with the board, so GetSettings never reads a null collection.
        /// </summary>
        private readonly BoardSettingsCollection _settings = new BoardSettingsCollection();

        /// <summary>
        /// Null until Controller is first read; the ??= then creates it once.
        /// </summary>
        private BoardController? _controller;

        /// <summary>
        /// 画板的 <typeparamref name="T"/> 设置，每个画板一份
        /// </summary>
        public T GetSettings<T>() where T : class, new() => _settings.Get<T>();

        /// <summary>
        /// 把输入交给画板的滤镜和模式；第一次取时接收画板自己的鼠标、触摸和笔输入
        /// </summary>
        public BoardController Controller => _controller ??= new BoardController(this);
    }
}

/*
 * Keeps a process-wide list of board initializers, filled by the register methods, and runs them
 * in registration order on each board passed to InitializeBoard. An initializer registered twice
 * runs twice. Boards initialized before a registration don't get the later initializer.
 */
using System.Collections.Generic;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 画板创建后对它的设置（如按设备设定橡皮大小）
    /// </summary>
    public interface IPaintBoardInitializer
    {
        void Initialize(Board board);
    }

    /// <summary>
    /// 程序启动时登记的画板初始化器，每个新画板都经过它们
    /// </summary>
    public static class PaintInitializationManager
    {
        private static readonly List<IPaintBoardInitializer> Initializers = new List<IPaintBoardInitializer>();

        public static void RegisterPaintBoardInitializer(IPaintBoardInitializer initializer) => Initializers.Add(initializer);

        public static void RegisterPaintBoardInitializer<T>() where T : IPaintBoardInitializer, new() =>
            Initializers.Add(new T());

        /// <summary>
        /// 按登记的顺序用全部初始化器设置 <paramref name="board"/>
        /// </summary>
        public static void InitializeBoard(Board board)
        {
            foreach (var initializer in Initializers)
            {
                initializer.Initialize(board);
            }
        }
    }
}

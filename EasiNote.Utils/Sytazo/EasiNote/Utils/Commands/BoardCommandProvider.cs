using System.Runtime.CompilerServices;
using Sytazo.Paint.Framework;

namespace Sytazo.EasiNote.Utils.Commands
{
    /// <summary>
    /// 命令从哪里发出
    /// </summary>
    public enum CommandSourceType
    {
        ApplicationUi,
        Shortcut,
    }

    /// <summary>
    /// 一个白板上执行的命令的来源
    /// </summary>
    public class BoardCommandProvider
    {
        public BoardCommandProvider(Board board, CommandSourceType sourceType)
        {
            Board = board;
            SourceType = sourceType;
        }

        public Board Board { get; }

        public CommandSourceType SourceType { get; }
    }

    /// <summary>
    /// 每个白板的命令来源
    /// </summary>
    public static class BoardCommandProviderExtension
    {
        /// <summary>
        /// Weak keys: an entry lives only as long as its board and does not keep the board alive.
        /// </summary>
        private static readonly ConditionalWeakTable<Board, BoardCommandProvider> Providers = new ConditionalWeakTable<Board, BoardCommandProvider>();

        /// <summary>
        /// Replaces any earlier provider for the same board.
        /// </summary>
        public static void SetBoardCommandProvider(Board board, BoardCommandProvider provider) => Providers.AddOrUpdate(board, provider);

        /// <summary>
        /// Null for a board that was never set.
        /// </summary>
        public static BoardCommandProvider? GetBoardCommandProvider(this Board board) => Providers.TryGetValue(board, out var provider) ? provider : null;
    }
}

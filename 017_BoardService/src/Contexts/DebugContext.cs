/*
 * Holds the loopback address and port that DebugWindow's HTTP client targets.
 */
namespace BoardService.Contexts
{
    class DebugContext
    {
        public const string Address = "127.0.0.1:7888";
    }
}

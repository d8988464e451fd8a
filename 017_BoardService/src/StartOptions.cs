/*
 * Command-line options parsed with dotnetCampus.Cli: an address and an optional process id.
 */
using dotnetCampus.Cli;

namespace BoardService
{
    class StartOptions
    {
        [Option('a', "Address")]
        public string Address { get; set; }
        [Option('p', "Pid")]
        public int? PID { get; set; }
    }
}

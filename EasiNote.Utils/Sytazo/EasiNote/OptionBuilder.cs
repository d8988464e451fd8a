/*
 * Builds Options either by parsing a command line or directly for a standard Cloud start, and in
 * both cases fills OriginArgs to match. A session "s1" gives the args --StartupSession s1, while
 * null gives none.
 */
using Sytazo.Cli;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 从命令行创建 <see cref="Options"/>
    /// </summary>
    public static class OptionBuilder
    {
        public static Options Build(string[] args)
        {
            var options = CommandLine.Parse(args).As<Options>();
            // Keeps the raw array, which ToString later joins.
            options.OriginArgs = args;
            return options;
        }

        /// <summary>
        /// 不带参数（或只带 --StartupSession）启动时的云端进程参数
        /// </summary>
        public static Options BuildStandardCloudOptions(string? startupSession) => new Options
        {
            StartupSession = startupSession,
            OriginArgs = startupSession == null ? new string[0] : new[] { "--StartupSession", startupSession },
        };
    }
}

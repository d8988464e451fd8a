/*
 * Carries the command line another launch sent to the running instance to handlers of
 * OtherInstanceStartedUp.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Windows
{
    /// <summary>
    /// 另一个实例启动时传来的命令行
    /// </summary>
    public class OtherInstanceStartedUpEventArgs : EventArgs
    {
        public OtherInstanceStartedUpEventArgs(IReadOnlyList<string> commandLineArgs)
        {
            // In SingleInstanceApp this is the list of strings read from the pipe, with the
            // sender's program path first.
            CommandLineArgs = commandLineArgs;
        }

        /// <summary>
        /// 另一个实例的 <see cref="Environment.GetCommandLineArgs"/>，第一项是程序路径
        /// </summary>
        public IReadOnlyList<string>? CommandLineArgs { get; }
    }
}

/*
 * Runs a command line as a child process and blocks until it exits, returning its exit code.
 * Execute splits the text by the Windows CommandLineToArgvW rules via ConvertCommandLineToArgs. It
 * resolves the first argument against the working directory, re-quotes the rest with
 * FormatCommandLineArg and starts the process. Blank input, or input yielding no arguments,
 * returns 0 without starting anything.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Sytazo.EasiPlugins.ExtensionService.Utils
{
    /// <summary>
    /// 命令行工具。
    /// </summary>
    public static class Shell
    {
        /// <summary>
        /// 启动一个进程并执行命令行。
        /// </summary>
        /// <param name="commandLine">需要运行的命令行（文件路径 命令行参数）。</param>
        /// <param name="workingDirectory">当前工作目录（进程启动信息的“进程工作目录”）。</param>
        /// <returns>进程退出代码。</returns>
        public static int Execute(string commandLine, string? workingDirectory = null)
        {
            if (!string.IsNullOrWhiteSpace(commandLine))
            {
                var args = ConvertCommandLineToArgs(commandLine);
                if (args.Length > 0)
                {
                    var program = args[0];
                    var arguments = args.Skip(1).ToArray();
                    if (string.IsNullOrWhiteSpace(workingDirectory))
                    {
                        // With no working directory given, the program's own folder is used, e.g.
                        // C:\Tools\a.exe -x gives C:\Tools.
                        workingDirectory = Path.GetDirectoryName(program);
                    }
                    // Path.Combine returns the second part alone when it is rooted, so an absolute
                    // program path is kept as is.
                    var programPath = Path.Combine(workingDirectory, program);
                    Process process;
                    // A file that exists is started directly with its arguments re-joined.
                    // Otherwise the program and its re-joined arguments are handed to the shell.
                    if (File.Exists(programPath))
                    {
                        process = Process.Start(new ProcessStartInfo(programPath, string.Join(" ", arguments.Select(FormatCommandLineArg)))
                        {
                            UseShellExecute = false,
                        });
                    }
                    else
                    {
                        process = Process.Start(new ProcessStartInfo(program, string.Join(" ", arguments.Select(FormatCommandLineArg)))
                        {
                            UseShellExecute = true,
                        });
                    }
                    // The calling thread blocks here until the child ends; the exit code is read
                    // only afterward.
                    process!.WaitForExit();
                    return process.ExitCode;
                }
            }
            return 0;
        }

        private static string FormatCommandLineArg(string arg)
        {
            // Only arguments containing a space are wrapped in double quotes, e.g. My File.txt
            // becomes "My File.txt"; others pass through unchanged.
            return !arg.Contains(' ') ? arg : $"\"{arg}\"";
        }

        [DllImport("shell32.dll", SetLastError = true)]
        private static extern IntPtr CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string lpCmdLine, out int pNumArgs);

        private static string[] ConvertCommandLineToArgs(string commandLine)
        {
            // The call returns one block holding argc pointers to UTF-16 strings; a zero pointer
            // signals failure, and SetLastError lets Win32Exception pick up the Windows error
            // code.
            var argv = CommandLineToArgvW(commandLine, out var argc);
            if (argv == IntPtr.Zero)
            {
                throw new Win32Exception("在转换命令行参数的时候出现了错误。");
            }

            try
            {
                var args = new string[argc];
                for (var i = 0; i < args.Length; i++)
                {
                    // Entry i sits at byte offset i times the pointer size, e.g. 16 for the third
                    // entry in a 64-bit process.
                    var p = Marshal.ReadIntPtr(argv, i * IntPtr.Size);
                    args[i] = Marshal.PtrToStringUni(p)!;
                }
                return args;
            }
            finally
            {
                // Runs after the strings are copied into managed memory, and also if copying
                // throws.
                Marshal.FreeHGlobal(argv);
            }
        }
    }
}

/*
 * Launches copies of the running executable as Shell processes and keeps a shared list of them,
 * with the mode and sub-mode each was started in. StartShell builds the command line and records
 * the process; the async helpers run it on a pool thread, and the delayed one runs it after three
 * seconds. GetRunningClients prunes exited entries, SetMode updates an entry's mode by process Id,
 * and CloseAll asks every live Shell to close and then forgets them all.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// Cloud 进程启动 Shell 客户端进程：同一个程序带 --Shell 与启动模式启动
    /// </summary>
    public static class ClientCreator
    {
        /// <summary>
        /// Every read and write goes through lock(Clients), because StartShell runs on pool threads
        /// while the other methods may run elsewhere. Entries leave only through GetRunningClients
        /// (exited ones) and CloseAll (all).
        /// </summary>
        internal static readonly List<(Process Process, AppMode Mode, string SubMode)> Clients = new List<(Process, AppMode, string)>();

        /// <summary>
        /// 启动一个空白板的 Shell，启动模式为 <paramref name="mode"/> 与子模式 <paramref name="subMode"/>
        /// </summary>
        public static Task WaitNewEmptyEasiNoteAsync(AppMode mode, string subMode) => Task.Run(() => StartShell(mode, subMode, false, null));

        /// <summary>
        /// 启动一个空白板的 Shell；<paramref name="isSilence"/> 时在后台启动，不显示窗口
        /// </summary>
        public static Task WaitNewEmptyEasiNoteAsync(AppMode mode, bool isSilence) => Task.Run(() => StartShell(mode, string.Empty, isSilence, null));

        /// <summary>
        /// 稍后（程序空闲时）再启动一个空白板的 Shell
        /// </summary>
        public static void DelayCreatingNewEmptyEasiNote(AppMode mode, bool isSilence) =>
            _ = Task.Delay(TimeSpan.FromSeconds(3)).ContinueWith(_ => StartShell(mode, string.Empty, isSilence, null), TaskScheduler.Default);

        /// <summary>
        /// 启动一个 Shell：[文件] --Shell --StartupModes 模式 [子模式] [其它参数]
        /// </summary>
        public static Process? StartShell(AppMode mode, string subMode, bool isSilence, string? filePath, params string[] extraArgs)
        {
            // Uses the current process's own executable, so a Shell is the same program started
            // with other arguments. The fixed name is only a fallback for when ProcessPath is
            // null.
            var info = new ProcessStartInfo(Environment.ProcessPath ?? "EasiNote.exe") { UseShellExecute = false };
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                info.ArgumentList.Add(filePath);
            }

            // Example: StartShell(AppMode.Display, "", true, "a.enbx") gives a.enbx --Shell
            // --StartupModes Display --Silence. ArgumentList passes each entry as its own
            // argument.
            info.ArgumentList.Add("--Shell");
            info.ArgumentList.Add("--StartupModes");
            info.ArgumentList.Add(mode.ToString());
            // A whitespace-only file path is skipped above, but here only null or empty sub-modes
            // are left out.
            if (!string.IsNullOrEmpty(subMode))
            {
                info.ArgumentList.Add(subMode);
            }

            if (isSilence)
            {
                info.ArgumentList.Add("--Silence");
            }

            foreach (var arg in extraArgs)
            {
                info.ArgumentList.Add(arg);
            }

            Log.Info($"[ClientCreator] {info.FileName} {string.Join(" ", info.ArgumentList)}");
            var process = Process.Start(info);
            if (process != null)
            {
                lock (Clients)
                {
                    Clients.Add((process, mode, subMode));
                }
            }

            return process;
        }

        /// <summary>
        /// 仍在运行的、以 <paramref name="mode"/> 启动的 Shell 及其子模式
        /// </summary>
        public static IReadOnlyList<(Process Process, string SubMode)> GetRunningClients(AppMode mode)
        {
            lock (Clients)
            {
                // Exited processes are pruned here and nowhere else. ToList hands back a copy, so
                // callers can iterate it outside the lock.
                Clients.RemoveAll(c => c.Process.HasExited);
                return Clients.Where(c => c.Mode == mode).Select(c => (c.Process, c.SubMode)).ToList();
            }
        }

        /// <summary>
        /// Id 为 <paramref name="clientId"/>（"Shell_进程 Id"）的 Shell 切换到了 <paramref name="mode"/>
        /// </summary>
        public static void SetMode(string? clientId, AppMode mode)
        {
            lock (Clients)
            {
                var index = Clients.FindIndex(c => $"Shell_{c.Process.Id}" == clientId);
                if (index >= 0)
                {
                    // The entries are value-type tuples, so the list slot is overwritten with a
                    // changed copy; assigning Mode on Clients[index] directly would not compile.
                    Clients[index] = Clients[index] with { Mode = mode };
                }
            }
        }

        /// <summary>
        /// 请所有 Shell 关闭主窗口退出
        /// </summary>
        public static void CloseAll()
        {
            lock (Clients)
            {
                foreach (var (process, _, _) in Clients.Where(c => !c.Process.HasExited))
                {
                    process.CloseMainWindow();
                }

                // CloseMainWindow only posts a close request and does not wait. The list is
                // therefore cleared while those processes may still be running.
                Clients.Clear();
            }
        }
    }
}

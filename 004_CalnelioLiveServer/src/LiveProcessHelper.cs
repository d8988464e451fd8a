/*
 * Starts, detects and stops the live push server process, matching it by its process name. Run
 * works on the thread pool and returns at once. It stops when the executable is missing or a
 * process with that name is already running, and otherwise starts the program without a window.
 * Every failure is logged and reported with the current live room's class id, which is empty when
 * there is no room. Kill ends every process with that name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Cloud;
using static Sytazo.EasiNote.EN;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using EasiNote.Server.Protocol;
using Calnelio.Live.Api;
using Path = System.IO.Path;

namespace Calnelio.Live.Server;

/// <summary>
/// 管理直播服务进程
/// </summary>
public static class LiveProcessHelper
{
    /// <summary>
    /// Used as the name for process lookups; GetLiveServerExe appends ".exe" to the same name to
    /// build the file path.
    /// </summary>
    private const string CalnelioLiveServerName = "CalnelioLiveServer";

    public static bool IsProcessExist()
    {
        // Any process with this name counts, whatever path it was started from.
        return Process.GetProcessesByName(CalnelioLiveServerName).Any();
    }

    public static string GetLiveServerExe()
    {
        // Only the install directory is used; the executable name is appended to it.
        CloudResource.GetInstallInfo(OnlineResourceKey.CalnelioLiveServer, out _, out var directoryPath, out _);
        return Path.Combine(directoryPath, "CalnelioLiveServer.exe");
    }

    public static void Run()
    {
        // The caller gets no result. Every outcome is only logged and reported from inside the
        // task.
        Task.Run(() =>
        {
            // Set before the try so the catch block can still report if the room lookup throws.
            var classId = string.Empty;
            try
            {
                classId = Sytazo.Composition.Container.Current.Get<ILiveRoomManager>().Current?.ClassId ?? string.Empty;

                string? programDir = LiveProcessHelper.GetLiveServerExe();
                // A missing executable is reported as an error and nothing is started.
                if (string.IsNullOrEmpty(programDir) || !File.Exists(programDir))
                {
                    Log.Error($"[{CalnelioLiveServerName}]" + $"进程不存在于{programDir}！");
                    LiveReportDataFactory.GetClientReportData(classId, programDir, $"未找到直播推流服务。", nameof(LiveProcessHelper.Run)).ReportErrorLog();
                    return;
                }
                else if (LiveProcessHelper.IsProcessExist())
                {
                    Log.Info($"[{AppFlag.Calnelio}]" + $"已有启动的可使用进程！");
                    LiveReportDataFactory.GetClientReportData(classId, programDir, $"已有启动的可使用进程。", nameof(LiveProcessHelper.Run)).ReportInfoLog();
                    return;
                }

                // Started with no arguments and no window.
                ProcessHelper.Start(programDir, arguments: "", noWindow: true);
                return;
            }
            catch (Exception e)
            {
                Log.Error(e);
                LiveReportDataFactory.GetClientReportData(classId, e, $"启动直播推流服务进程失败。", nameof(LiveProcessHelper.Run)).ReportErrorLog();
            }
        });
    }

    public static void Kill()
    {
        string classId = Sytazo.Composition.Container.Current.Get<ILiveRoomManager>().Current?.ClassId ?? string.Empty;

        // Each process is killed separately, and a failure is reported without stopping the loop.
        foreach (Process process in Process.GetProcessesByName(CalnelioLiveServerName).ToList())
        {
            try
            {
                process.Kill();
            }
            catch(Exception e)
            {
                LiveReportDataFactory.GetClientReportData(classId, e, $"关闭直播推流服务进程失败。", nameof(LiveProcessHelper.Kill)).ReportErrorLog();
            }
        }
    }
}

/*
 * Records crashes during startup and reports them on a later start. Files go to a log folder under
 * `ApplicationData`, which is cached in `_logPath`. `ShowDllErrorMessage`, used by the
 * unhandled-exception hook and by `AppMonitor`, appends the exception to a text log and overwrites
 * a .bin file with it. If `IsDllError` finds a missing-file or load error in the exception chain,
 * it then shows a message box. File names start with "Cloud", or with the process id plus "Shell".
 * `SendLastStartError` reads the .bin file with the same name, reports it and deletes it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Markup;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using Sytazo.Windows.Localization;
using static Sytazo.EasiNote.EN;
using Path = System.IO.Path;

namespace Sytazo.EasiNote;

/// <summary>
/// 启动错误助手
/// </summary>
internal static class StartErrorHelper
{
    /// <summary>
    /// 崩溃日志记录文件名
    /// </summary>
    private const string StartupCrashLog = "StartupCrashLog.txt";

    /// <summary>
    /// 崩溃异常记录文件名
    /// </summary>
    private const string StartupCrashBin = "StartupCrashLog.bin";

    /// <summary>
    /// This marker line and the one below surround each exception in the text log, after a
    /// timestamp line.
    /// </summary>
    private const string ErrorHead = "-----Error-----";

    private const string ErrorTail = "-----End-----";

    /// <summary>
    /// 日志文件夹
    /// </summary>
    private static string? _logPath;

    /// <summary>
    /// 接入启动期间崩溃服务
    /// </summary>
    internal static void Initialize()
    {
        // Only exception objects of type `Exception` are handled. The handler writes the crash
        // files and may show the message, but does not stop the crash.
        AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
        {
            if (args.ExceptionObject is Exception exception)
            {
                ShowDllErrorMessage(exception);
            }
        };
    }

    /// <summary>
    /// 缺失DLL或初始化失败后的处理
    /// </summary>
    internal static void ShowDllErrorMessage(Exception ex)
    {
        // If the log folder cannot be created, no files are written, but the message box step
        // still runs.
        if (TryGetLogFolderPath(out string folderPath))
        {
            // A shell's file names include its process id. For example, process 1234 writes
            // "1234ShellStartupCrashLog.txt", while cloud mode writes "CloudStartupCrashLog.txt".
            string prefix = CommandOptions.IsCloud
                ? "Cloud"
                : $"{ProcessHelper.GetCurrentProcessId()}Shell";
            string filePath = Path.Combine(folderPath, prefix + StartupCrashLog);
            void LogError()
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine($"{DateTime.Now}");
                    sb.AppendLine(ErrorHead);
                    sb.AppendLine(ex.ToString());
                    sb.AppendLine(ErrorTail);

                    // `AppendAllText` adds each crash to the text log, whereas the .bin file below
                    // is overwritten and keeps only the latest exception.
                    File.AppendAllText(filePath, sb.ToString());
                }
                catch (IOException ioException)
                {
                    // Write failures are only traced, so logging a crash never throws a second
                    // exception.
                    Trace.WriteLine(ioException);
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception);
                }
            }

            string binPath = Path.Combine(folderPath, prefix + StartupCrashBin);
            void SerializeError()
            {
                try
                {
                    File.WriteAllText(binPath, ex.ToString());
                }
                catch (IOException ioException)
                {
                    Trace.WriteLine(ioException);
                }
                catch (Exception exception)
                {
                    Trace.WriteLine(exception);
                }
            }

            LogError();
            SerializeError();
        }

        // Exceptions that are not load errors return here after being logged, without any message.
        if (IsDllError(ex, out var errorDll))
        {
            // The check is on lower-cased text, so any spelling case of "cefsharp" in the file
            // part skips the message box.
            if (errorDll.ToLower().Contains("cefsharp"))
            {
                // 过滤cefsharp预期内的崩溃
                return;
            }
            string msg;
            try
            {
                // `Lang.Get` is guarded because localization may not be usable during a failed
                // start. The built-in Chinese text is the fallback.
                msg = Lang.Get("Lang.App.DllException");
            }
            catch
            {
                msg = "程序文件缺失或错误，请至官网重新下载安装\r\nhttps://easinote.example/";
            }
            msg += $"\r\n{errorDll}";
            if (CommandOptions.IsCloud)
            {
                // In cloud mode the splash window is hidden first, so the message box does not
                // stay behind it.
                SplashWindowHelper.HideSplashWindow();
            }
            MessageBox.Show(msg,
                "",
                MessageBoxButton.OK, MessageBoxImage.Error,
                MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
        }
    }

    /// <summary>
    /// Checks one exception, then recurses through `InnerException` until a known type matches.
    /// `errorDll` is empty when nothing matches. Order matters: `DllNotFoundException` derives from
    /// `TypeLoadException`, so it must be tested before `TypeLoadException`, or it would report
    /// `TypeName` instead of the DLL name.
    /// </summary>
    private static bool IsDllError(Exception exception, out string errorDll)
    {
        errorDll = string.Empty;
        if (exception is FileNotFoundException fileNotFoundException) //找不到dll，大页面会爆这个错
        {
            errorDll = "异常文件为：" + fileNotFoundException.FileName;
            return true;
        }

        if (exception is DllNotFoundException notFoundException) //找不到dll，小图标会爆这个错
        {
            string message = notFoundException.Message;
            // The first run of letters and dots that ends in ".dll" is taken, ignoring case. For
            // example, "... 'Abc.Def.dll' ..." yields "Abc.Def.dll". With no match, `Value` is
            // empty and only the prefix remains.
            errorDll = "异常文件为：" + Regex.Match(message, @"[a-z.]+\.dll",
                    RegexOptions.IgnoreCase)
                .Value;
            return true;
        }

        if (exception is XamlParseException parseException) //xaml解析错误，比如语言文件错误
        {
            // When `BaseUri` is null, only the prefix text is kept.
            errorDll = "异常文件为：" + parseException.BaseUri?.ToString();
            return true;
        }

        if (exception is TypeLoadException typeLoadException) //找不到类
        {
            errorDll = "异常文件为：" + typeLoadException.TypeName;
            return true;
        }

        if (exception is ReflectionTypeLoadException reflectionTypeLoadException) //找不到类
        {
            var sb = new StringBuilder();
            sb.Append("异常文件为：");
            // Each non-null loader message is appended after a space. A message that throws while
            // being read is skipped.
            foreach (var loaderException in reflectionTypeLoadException.LoaderExceptions)
            {
                if (loaderException != null)
                {
                    try
                    {
                        sb.Append(" " + loaderException.Message);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }
                }
            }

            errorDll = sb.ToString();
            return true;
        }

        if (exception?.InnerException != null)
        {
            return IsDllError(exception.InnerException, out errorDll);
        }

        return false;
    }

    /// <summary>
    /// 上报上一次启动异常
    /// </summary>
    internal static void SendLastStartError()
    {
        // Runs in cloud mode from `OnStarted`. The saved text becomes the message of a new
        // `Exception`, which is reported as `Major` and logged as a warning. The `finally` block
        // deletes the file even if reporting throws, so one crash is not uploaded again on every
        // start. Any exception still reaches the caller.
        if (TryGetLogFolderPath(out string folderPath))
        {
            string filePath = Path.Combine(folderPath, (CommandOptions.IsCloud ? "Cloud" : $"{ProcessHelper.GetCurrentProcessId()}Shell") + StartupCrashBin);
            if (File.Exists(filePath))
            {
                try
                {
                    Exception exception = new Exception(File.ReadAllText(filePath));
                    CollectionEs.Business.Report(
                        nameof(StartErrorHelper), nameof(SendLastStartError), exception, "启动期间崩溃异常", ErrorLevel.Major);
                    Log.Warn("上次启动崩溃异常：", exception);
                }
                finally
                {
                    File.Delete(filePath);
                }
            }
        }
    }

    // ReSharper disable once SuggestBaseTypeForParameter
    private static bool TryGetLogFolderPath(out string path)
    {
        // When this returns false, `path` stays empty.
        path = string.Empty;
        if (!string.IsNullOrEmpty(_logPath))
        {
            path = _logPath;
            return true;
        }

        // Product and product family come from the calling assembly's attributes, with defaults
        // when they are missing.
        Assembly assembly = Assembly.GetCallingAssembly();

        T? GetCustomAttribute<T>() where T : Attribute =>
            (T?)Attribute.GetCustomAttribute(assembly, typeof(T));
        
        string product = GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "EasiNote5";
        string productFamily;
        try
        {
            // Any failure while reading the product family falls back to the default name.
            productFamily = new AppInfo(assembly)["ProductFamily"];
        }
        catch (Exception)
        {
            productFamily = "Velsatec";
        }

        // With both defaults the path is "<AppData>\Velsatec\EasiNote5\Log".
        string folderPath = Path.Combine(
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                productFamily),
            product, "Log");
        // The folder is cached only after it exists, so a failed creation is retried on the next
        // call.
        if (EnsureDirectoryExisting(folderPath))
        {
            _logPath = folderPath;
            path = _logPath;
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Only an `IOException` from `CreateDirectory` gives false. Other exceptions, such as access
    /// denied, propagate to the caller.
    /// </summary>
    private static bool EnsureDirectoryExisting(string directory)
    {
        if (!Directory.Exists(directory))
        {
            try
            {
                Directory.CreateDirectory(directory);
            }
            catch (IOException)
            {
                return false;
            }
        }

        return true;
    }
}

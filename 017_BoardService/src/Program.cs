/*
 * Runs a WPF process that hosts drawing-board windows and drives them through a local HTTP API.
 * Main starts work only when both a listen address and a parent PID are given, ties its own
 * lifetime to that parent, sets up per-run Markdown logs and exception reporting, and registers
 * eraser or pressure initializers from a registry flag or the detected touch controller. It then
 * starts the listener and the request loop before entering the WPF dispatcher loop. HandleRequest
 * parses paths of the form /api/{func}/{id}, looks up the board window for the id in the shared
 * BoardWindows map, and picks a handler. Handlers marshal window work onto the UI dispatcher and
 * set the status code. Per-board init configs can be merged before a window exists and are applied
 * once when that window is created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BoardService.Blackboard;
using BoardService.Desktop;
using BoardService.FourSidesInfraredBlackboard;
using Sytazo.Mcu;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Inks.HighPrecision.Erasing;
using dotnetCampus.Cli;
using Microsoft.Win32;
using Newtonsoft.Json;
using Sentry;
using Rennorex.Logging;
using Rennorex.Logging.Markdown;

#nullable enable

namespace BoardService
{
    class Program
    {
        /// <summary>
        /// JSON body for showboard. Every field is nullable, so fields missing from the body
        /// deserialize as null. Type must be one of the five window type strings that
        /// ShowBoardWindow accepts.
        /// </summary>
        public class ShowWindowParamJsonObj
        {
            public int? X { get; set; }
            public int? Y { get; set; }
            public int? Width { get; set; }
            public int? Height { get; set; }
            public string? Type { get; set; }
            public bool? Windowed { get; set; }
        }

        /// <summary>
        /// JSON body for switchmode. A missing Mode reaches the window as null.
        /// </summary>
        public class ModeJsonObj
        {
            public string? Mode { get; set; }
        }

        /// <summary>
        /// JSON body for gotoslide. A null PageNum leaves the slide unchanged but still answers
        /// 204.
        /// </summary>
        public class PageNumJsonObj
        {
            public int? PageNum { get; set; }
        }

        /// <summary>
        /// JSON body for takeimage. ImageFolderPath is required, and Pages is handed to the window
        /// as an unparsed string.
        /// </summary>
        public class TakeImageJsonObj
        {
            public string? ImageFolderPath { get; set; }
            public string? Pages { get; set; }
        }

        /// <summary>
        /// JSON body for updatecursor. CursorPath is passed to the window as is, null included.
        /// </summary>
        public class UpdateCursorJsonObj
        {
            public string? CursorPath { get; set; }
        }

        /// <summary>
        /// Root folder for logs. Each run writes into a subfolder named "{timestamp},{pid}", and
        /// CleanOldLog parses the part before the comma to decide which subfolders to delete.
        /// </summary>
        internal static readonly string LogFileDirBase =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Velsatec", "BoardService",
                "Log");

        /// <summary>
        /// Set by StartListener. HandleRequest dereferences it without a check, so StartListener
        /// must run before HandleRequest.
        /// </summary>
        internal static HttpListener? _listener;

        /// <summary>
        /// Routes that act on an existing board window, keyed by the lowercased func segment of the
        /// path. exit, checkdevice, checkhealth, setinitconfig and showboard are matched separately
        /// in HandleRequest because they need no window or create one. A handler that returns false
        /// makes the loop answer 404.
        /// </summary>
        private static readonly
            Dictionary<string, Func<HttpListenerRequest, HttpListenerResponse, IBoardWindow, Task<bool>>>
            _handlers = new Dictionary<string, Func<HttpListenerRequest, HttpListenerResponse, IBoardWindow,
                Task<bool>>>()
            {
                {"hideboard", HideBoardWindow},
                {"closeboard", CloseBoardWindow},
                {"switchmode", SwitchMode},
                {"clear", Clear},
                {"undo", Undo},
                {"redo", Redo},
                {"setconfig", SetConfig},
                {"clearslides", ClearSlides},
                {"gotoslide", GoToSlide},
                {"takeimage", TakeImage},
                {"updatecursor", UpdateCursor}
            };

        /// <summary>
        /// Assigned in Main before the listener starts. Until then it holds null despite its
        /// non-nullable type.
        /// </summary>
        internal static ILogger _logger = null!;
        /// <summary>
        /// Live windows keyed by the numeric id taken from the URL. CreateAndInitBoardWindow adds
        /// entries and CloseBoardWindow removes them.
        /// </summary>
        private static readonly Dictionary<string, IBoardWindow> BoardWindows = new Dictionary<string, IBoardWindow>();
        /// <summary>
        /// Pending configs keyed by board ID. SetBoardInitConfig merges into them, and
        /// CreateAndInitBoardWindow applies them when the window is built.
        /// </summary>
        internal static readonly Dictionary<string, ConfigObj> BoardInitConfig = new Dictionary<string, ConfigObj>();

        [STAThread]
        private static void Main(string[] args)
        {
            // Unless both Address and PID are present, Main falls through and the process ends
            // without listening.
            var option = CommandLine.Parse(args).As<StartOptions>();
            if (option.Address != null)
            {
                if (option.PID != null)
                {
                    // The Exited handler is attached before HasExited is checked, so a parent that
                    // exits between the two steps still ends this process. A parent that is
                    // already gone makes Main return at once.
                    var parentProcess = Process.GetProcessById((int)option.PID);
                    parentProcess.EnableRaisingEvents = true;
                    parentProcess.Exited += (_, _) => { Environment.Exit(0); };
                    if (parentProcess.HasExited)
                    {
                        return;
                    }

                    // The part after the comma is this process's PID, which keeps apart two runs
                    // started in the same second.
                    var logFilePath = Path.Combine(LogFileDirBase,
                        $"{DateTime.Now:yyyyMMdd_hhmmss},{Process.GetCurrentProcess().Id}");

                    Directory.CreateDirectory(logFilePath);
                    _logger = new MarkdownLogger(new FileInfo(Path.Combine(logFilePath, "Info.md")),
                        new FileInfo(Path.Combine(logFilePath, "Error.md")), "\n");

                    // Returns at once, because the cleanup runs on a background task.
                    CleanOldLog();

                    SentrySdk.Init(o =>
                    {
                        o.Dsn =
                            "https://public-key@sentry.example/1";
                        o.TracesSampleRate = 1.0;
                    });
                    _logger.Message("Process Started.");

                    // A registry DWORD equal to 1 takes precedence over hardware detection. Any
                    // other value, a missing value or a non-int value falls through to the
                    // controller probe. At most one branch registers initializers.
                    if (Registry.GetValue("HKEY_CURRENT_USER\\Software\\Velsatec\\BoardService",
                        "Generation6OrCompatibleDeviceEraserSize", null) is int size
                        && size == 1)
                    {
                        PaintInitializationManager.RegisterPaintBoardInitializer(
                            new Generation6OrCompatibleDeviceEraserSizeBoardInitializer());
                        _logger.Message("Detected Generation6OrCompatibleDevice Devices By Registry.");
                    }
                    else if (McuHunter.FindMcu())
                    {
                        // The first matching case wins. The guarded case for generation 7 devices
                        // is checked before the remaining VID/PID cases. A controller that matches
                        // no case registers nothing, so the default board initialization applies.
                        switch (McuHunter.DetectedMcu)
                        {
                            case {Vid: 8183, Pid: 3880}:
                            {
                                PaintInitializationManager.RegisterPaintBoardInitializer(
                                    new HighPrecisionEraserSizeBoardInitializer());
                                _logger.Message("Detected FlatFrogTouchFrame Devices.");
                                break;
                            }
                            case {} mcu when Generation7Helper.IsGeneration7Device(mcu):
                            {
                                PaintInitializationManager.RegisterPaintBoardInitializer(
                                    new Generation6OrCompatibleDeviceEraserSizeBoardInitializer());
                                PaintInitializationManager.RegisterPaintBoardInitializer<IgnorePressureBoardInitializer>();
                                _logger.Message("Detected Generation7 Devices.");
                                break;
                            }
                            case {Vid: 8183, Pid: 3891}:
                            {
                                PaintInitializationManager.RegisterPaintBoardInitializer(
                                    new Generation6OrCompatibleDeviceEraserSizeBoardInitializer());
                                _logger.Message("Detected Generation6OrCompatibleDevice Devices.");
                                break;
                            }
                            case {Vid: 8183, Pid: 3879}:
                            {
                                PaintInitializationManager.RegisterPaintBoardInitializer(
                                    new Generation6OrCompatibleDeviceEraserSizeBoardInitializer());
                                _logger.Message("Detected Abroad Generation6OrCompatibleDevice Devices.");
                                break;
                            }
                        }
                    }

                    // If the prefix cannot be registered, Start throws here, before any window or
                    // dispatcher exists.
                    StartListener(option.Address);
                    _logger.Message("Listen at " + option.Address);

                    // Returns immediately, and the accept loop keeps running on the thread pool.
                    // Handlers reach the UI through Application.Current, which is created on the
                    // next line.
                    HandleRequest();
                    var app = new Application()
                    {
                        MainWindow = new Window()
                    };
                    // Every exception that escapes on the UI thread is sent to the error reporter
                    // and also written to Error.md.
                    app.DispatcherUnhandledException += (_, eventArgs) =>
                    {
                        SentrySdk.CaptureException(eventArgs.Exception);
                        _logger.Error(eventArgs.Exception);
                    };
                    // 解决加载 Newtonsoft.Json 库导致还没有显示黑板窗口导致超时的问题
                    // 影响的库是：Sytazo.Paint.Framework Sytazo.Paint.Inks.HighPrecision Sytazo.Paint.Inks
                    // System.Text.Json 则不受影响，原因还不明确，具有迷惑性
                    JsonConvert.SerializeObject(new ResponseJsonObj<int>(123));
                    // Both windows are built with a null ID and are not stored in BoardWindows, so
                    // no API route can ever reach them.
                    new BlackboardWindow(null);
                    new DesktopWindow(null);
                    // Blocks until the application shuts down. The process can also end through
                    // Environment.Exit, when the parent exits or /api/exit is called.
                    app.Run();
                }
            }
        }

        /// <summary>
        /// Deletes run log folders whose timestamp is at least seven days before now, on a
        /// background task. For example, a folder stamped eight days ago gives a difference of 8
        /// days, which is at least 7, so it is deleted; one stamped six days ago is kept. Folders
        /// whose name does not parse are left alone. Any exception for one folder is swallowed, so
        /// the rest are still checked.
        /// </summary>
        internal static void CleanOldLog()
        {
            Task.Run(() =>
            {
                IEnumerable<string> dirs = Directory.EnumerateDirectories(LogFileDirBase);
                DateTime now = DateTime.Now;
                foreach (var dir in dirs)
                {
                    try
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(dir);
                        // Only the text before the first comma is parsed, so the PID suffix does
                        // not affect the date.
                        if (DateTime.TryParseExact(directoryInfo.Name.Split(',')[0], "yyyyMMdd_hhmmss",
                            CultureInfo.CurrentCulture, DateTimeStyles.None, out var dateTime))
                        {
                            if (now - dateTime >= TimeSpan.FromDays(7))
                            {
                                directoryInfo.Delete(true);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            });
        }

        internal static void StartListener(string address)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://" + address + "/");
            _listener.IgnoreWriteExceptions = true;

            _listener.Start();
        }

        internal static void HandleRequest()
        {
            // func matches lazily up to an optional trailing "/digits". Example:
            // "/api/showboard/12" gives func "showboard" and id "12". "/api/checkhealth" gives an
            // empty id. "/api/clear/abc" gives func "clear/abc", which matches no route and gets a
            // 404.
            Regex regex = new Regex(@"^/api/(?<func>.+?)(/(?<id>[0-9]+))?$", RegexOptions.Compiled);

            Task.Run(async () =>
            {
                // Requests are handled one at a time. Each handler is awaited before the next
                // GetContextAsync, so window operations never overlap.
                while (true)
                {
                    var context = await _listener!.GetContextAsync();

                    var request = context.Request;
                    var response = context.Response;
                    // The path is lowercased, so func values compare against lowercase literals
                    // and the lowercase keys of _handlers. Request bodies are not lowercased.
                    var uri = request.Url!.AbsolutePath.ToLower();
                    _logger.Message("HandleRequest " + uri);
                    Func<HttpListenerRequest, HttpListenerResponse, Task<bool>>? handler = null;

                    var match = regex.Match(uri);
                    if (match.Success)
                    {
                        var func = match.Groups["func"].Value;
                        var id = match.Groups["id"].Value;
                        // Evaluated for every match. It is null when the id is empty or no window
                        // has that id.
                        var board = GetBoardWindow(id);

                        if (func == "exit")
                        {
                            handler = (request, response) => { return Exit(request, response); };
                        }
                        else if (func == "checkdevice")
                        {
                            handler = (request, response) => { return CheckDevice(request, response); };
                        }
                        else if (func == "checkhealth")
                        {
                            handler = (request, response) => { return CheckHealth(request, response); };
                        }
                        else if (func == "setinitconfig" && !string.IsNullOrEmpty(id))
                        {
                            handler = (request, response) => { return SetInitConfig(request, response, id); };
                        }
                        else if (func == "showboard" && !string.IsNullOrEmpty(id))
                        {
                            handler = (request, response) => { return ShowBoardWindow(request, response, id); };
                        }
                        else if (_handlers.TryGetValue(func, out var boardHandler) && board != null)
                        {
                            handler = (request, response) => { return boardHandler(request, response, board); };
                        }
                    }

                    try
                    {
                        // A missing handler or a false result gives 404. Handlers that answer 400
                        // return true, so their status is kept.
                        if (handler == null || !await handler(request, response))
                        {
                            _logger.Error("Error call: " + uri);
                            context.Response.StatusCode = (int) HttpStatusCode.NotFound;
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, uri);
                        SentrySdk.CaptureException(e);
                        // Exceptions thrown on the dispatcher inside a handler come back through
                        // the await and end here as 500.
                        context.Response.StatusCode = (int) HttpStatusCode.InternalServerError;
                    }

                    // Every response is closed here, after its status and body are set. Exit is
                    // the only handler that closes the response itself.
                    context.Response.Close();
                }
            });
        }

        private static IBoardWindow? GetBoardWindow(string id)
        {
            if (BoardWindows.ContainsKey(id))
            {
                return BoardWindows[id];
            }

            return null;
        }

        /// <summary>
        /// Builds the window on the UI thread at Send priority and applies any stored init config
        /// before returning. A duplicate id throws before anything is created. An unknown type
        /// throws inside the dispatcher call, and that exception propagates through the await. The
        /// window is added to BoardWindows only after the dispatcher call completes.
        /// </summary>
        private static async Task<IBoardWindow> CreateAndInitBoardWindow(string id, string type)
        {
            if (BoardWindows.ContainsKey(id))
            {
                throw new InvalidOperationException();
            }

            IBoardWindow? boardWindow = null;
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                switch (type)
                {
                    case "blackboard":
                    {
                        boardWindow = new BlackboardWindow(id);
                        break;
                    }
                    case "desktop":
                    {
                        boardWindow = new DesktopWindow(id);
                        break;
                    }
                    // All three type strings build the same window class. The device kind comes
                    // from the string, and the raw string is also passed on, so that window.Type
                    // later equals the requested type for the check in ShowBoardWindow.
                    case "FourSidesInfraredBlackboard":
                    case "GalratiaBlackBoardLeft":
                    case "GalratiaBlackBoardRight":
                    {
                        boardWindow = new FourSidesInfraredBlackboardWindow(id, _logger,
                            type switch
                            {
                                "FourSidesInfraredBlackboard" => BlackboardDeviceType.FourSidesInfraredV2,
                                "GalratiaBlackBoardLeft" => BlackboardDeviceType.GalratiaBlackBoardLeft,
                                "GalratiaBlackBoardRight" => BlackboardDeviceType.GalratiaBlackBoardRight,
                                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
                            }, type);
                        break;
                    }
                }

                if (boardWindow == null)
                {
                    throw new InvalidOperationException("Invalid type " + type);
                }

                if (BoardInitConfig.ContainsKey(id))
                {
                    boardWindow.SetConfig(BoardInitConfig[id]);
                }
            }, DispatcherPriority.Send);
            BoardWindows.Add(id, boardWindow!);
            return boardWindow!;
        }

        /// <summary>
        /// Closes on the UI thread first, then drops the window from the map by its ID, so later
        /// requests for that id find no window.
        /// </summary>
        private static async Task CloseBoardWindow(IBoardWindow window)
        {
            await Application.Current.Dispatcher.InvokeAsync(() => { window.Close(); }, DispatcherPriority.Send);
            BoardWindows.Remove(window.ID);
        }

        /// <summary>
        /// The first config for a board is stored as given. Later ones copy only their non-null
        /// fields onto it. Example: {PenColor:red} and then {PenThickness:3} leaves both set, and a
        /// later {PenColor:blue} replaces only the color. A field can never be reset to null this
        /// way.
        /// </summary>
        internal static void SetBoardInitConfig(string boardID, ConfigObj config)
        {
            if (!BoardInitConfig.ContainsKey(boardID))
            {
                BoardInitConfig[boardID] = config;
                return;
            }

            var cfg = BoardInitConfig[boardID];

            if (config.PenThickness != null)
            {
                cfg.PenThickness = config.PenThickness;
            }

            if (config.PenColor != null)
            {
                cfg.PenColor = config.PenColor;
            }

            if (config.Background != null)
            {
                cfg.Background = config.Background;
            }

            if (config.BackgroundImage != null)
            {
                cfg.BackgroundImage = config.BackgroundImage;
            }

            if (config.UseInkRecognization != null)
            {
                cfg.UseInkRecognization = config.UseInkRecognization;
            }

            if (config.TopMost != null)
            {
                cfg.TopMost = config.TopMost;
            }

            if (config.TakeImageBackgroundColor != null)
            {
                cfg.TakeImageBackgroundColor = config.TakeImageBackgroundColor;
            }

            if (config.NoActivate != null)
            {
                cfg.NoActivate = config.NoActivate;
            }
        }

        #region 服务接口回调

        /// <summary>
        /// 退出
        /// </summary>
        private static async Task<bool> Exit(HttpListenerRequest request, HttpListenerResponse response)
        {
            // The response is answered and closed here, because Environment.Exit ends the process
            // before the loop's own Close would run.
            response.StatusCode = 204;
            response.Close();

            Environment.Exit(0);

            return await Task.FromResult(true);
        }

        /// <summary>
        /// 判断硬件设备是支持
        /// </summary>
        private static async Task<bool> CheckDevice(HttpListenerRequest request, HttpListenerResponse response)
        {
            // Reports the FourSidesInfraredBlackboard name only for one specific VID/PID pair, and
            // null for any other controller or none. The value is wrapped in
            // NullableResponseJsonObj.
            string? supportFunction = null;
            UsbId? lastMcu = McuHunter.GetOrFindMcu();
            if (lastMcu != null && lastMcu.Pid == 3920 && lastMcu.Vid == 8183)
            {
                supportFunction = nameof(FourSidesInfraredBlackboard);
            }

            response.StatusCode = 200;
            await response.OutputStream.WriteAsync(Encoding.ASCII.GetBytes(JsonConvert.SerializeObject(
                new NullableResponseJsonObj<string>(supportFunction))));
            return true;
        }

        /// <summary>
        /// 检查服务是否健康
        /// </summary>
        private static Task<bool> CheckHealth(HttpListenerRequest request, HttpListenerResponse response)
        {
            // A 204 with no body. Getting any answer shows that the accept loop is running.
            response.StatusCode = 204;
            return Task.FromResult(true);
        }

        /// <summary>
        /// 设置初始化黑板的配置
        /// </summary>
        private static async Task<bool> SetInitConfig(HttpListenerRequest request, HttpListenerResponse response,
            string boardID)
        {
            // A non-POST request returns false, which becomes 404. The merged result changes only
            // future window creation, not windows that already exist. The request's own config is
            // echoed back with null fields omitted.
            if (request.HttpMethod.ToLower() == "post")
            {
                using var reader = new StreamReader(request.InputStream);
                var body = await reader.ReadToEndAsync();
                var config = JsonConvert.DeserializeObject<ConfigObj>(body);
                SetBoardInitConfig(boardID, config);
                response.StatusCode = 200;
                await response.OutputStream.WriteAsync(Encoding.ASCII.GetBytes(
                    JsonConvert.SerializeObject(config, new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    })));
                _logger.Message("SetInitConfig " + body);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 显示（如果需要则创建）黑板窗口
        /// </summary>
        private static async Task<bool> ShowBoardWindow(HttpListenerRequest request, HttpListenerResponse response,
            string boardID)
        {
            // The body is read whatever the HTTP method is. A type outside the five known strings
            // gives 400 without creating anything.
            using var reader = new StreamReader(request.InputStream);
            var body = await reader.ReadToEndAsync();
            var jsonObj = JsonConvert.DeserializeObject<ShowWindowParamJsonObj>(body);

            var type = jsonObj.Type;
            if (type == "blackboard" || type == "desktop" || type == "FourSidesInfraredBlackboard" ||
                type == "GalratiaBlackBoardLeft" || type == "GalratiaBlackBoardRight")
            {
                var boardWindow = GetBoardWindow(boardID);
                if (boardWindow == null)
                {
                    boardWindow = await CreateAndInitBoardWindow(boardID, type);
                    _logger.Message($"Create Window {boardWindow.Handle} {boardID} {type}");
                }

                // An id stays bound to the type it was first created with until the window is
                // closed. Asking for another type gives 400 and leaves the window unchanged.
                if (boardWindow.Type != type)
                {
                    _logger.Error("BoardWindows.Type != type. BoardWindows.Type=" + boardWindow.Type + ";type=" +
                                  type + "; Return StatusCode = 400");
                    response.StatusCode = (int) HttpStatusCode.BadRequest;
                    return true;
                }

                var handle = boardWindow.Handle;
                // Position and show run at Send priority. The status is set before the body is
                // written, because the first write sends the headers.
                await Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    boardWindow.UpdatePosition(jsonObj.X, jsonObj.Y, jsonObj.Width, jsonObj.Height, jsonObj.Windowed);
                    boardWindow.Show();
                    response.StatusCode = 200;
                }, DispatcherPriority.Send);
                // The body is the native window handle as a 64-bit number, captured before the
                // window was shown.
                await response.OutputStream.WriteAsync(Encoding.ASCII.GetBytes(
                    JsonConvert.SerializeObject(new ResponseJsonObj<long>(handle.ToInt64()))));
                _logger.Message($"Show Window {handle} {boardID} {type}");
                return true;
            }

            response.StatusCode = (int) HttpStatusCode.BadRequest;
            return true;
        }

        /// <summary>
        /// 隐藏黑板窗口
        /// </summary>
        private static async Task<bool> HideBoardWindow(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // Unlike the other handlers, this call uses the default dispatcher priority, Normal.
            await Application.Current.Dispatcher.InvokeAsync(() => { window.Hide(); });
            response.StatusCode = 204;
            _logger.Message("Hide Window");
            return true;
        }

        /// <summary>
        /// 关闭黑板窗口
        /// </summary>
        private static async Task<bool> CloseBoardWindow(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // After removal, requests with this id get 404 until showboard creates a new window
            // for it.
            await CloseBoardWindow(window);
            response.StatusCode = 204;
            _logger.Message("Close Window");
            return true;
        }

        /// <summary>
        /// 切换黑板画笔模式
        /// </summary>
        private static async Task<bool> SwitchMode(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // Answers 204 only when the window accepts the mode. A rejected mode or a non-POST
            // request gives 400.
            if (request.HttpMethod.ToLower() == "post")
            {
                using var reader = new StreamReader(request.InputStream);
                var body = await reader.ReadToEndAsync();
                var mode = JsonConvert.DeserializeObject<ModeJsonObj>(body)?.Mode;
                var result = false;
                await Application.Current.Dispatcher.InvokeAsync(() => { result = window.SwitchMode(mode); },
                    DispatcherPriority.Send);
                if (result)
                {
                    response.StatusCode = 204;
                    return true;
                }
            }

            response.StatusCode = 400;
            return true;
        }

        /// <summary>
        /// 清空黑板
        /// </summary>
        private static async Task<bool> Clear(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // Runs on the UI thread at Send priority, then answers 204 with no body.
            await Application.Current.Dispatcher.InvokeAsync(() => { window.ClearInks(); }, DispatcherPriority.Send);
            response.StatusCode = 204;
            _logger.Message("Clear");
            return true;
        }

        /// <summary>
        /// 撤销
        /// </summary>
        private static async Task<bool> Undo(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // Same pattern as Clear, using the window's own undo.
            await Application.Current.Dispatcher.InvokeAsync(() => { window.Undo(); }, DispatcherPriority.Send);
            response.StatusCode = 204;
            _logger.Message("Undo");
            return true;
        }

        /// <summary>
        /// 重做
        /// </summary>
        private static async Task<bool> Redo(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // Same pattern as Clear, using the window's own redo.
            await Application.Current.Dispatcher.InvokeAsync(() => { window.Redo(); }, DispatcherPriority.Send);
            response.StatusCode = 204;
            _logger.Message("Redo");
            return true;
        }

        /// <summary>
        /// 设置配置项
        /// </summary>
        private static async Task<bool> SetConfig(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // Applies the config to the live window only. BoardInitConfig is not changed, and a
            // non-POST request returns false, which becomes 404.
            if (request.HttpMethod.ToLower() == "post")
            {
                using var reader = new StreamReader(request.InputStream);
                var body = await reader.ReadToEndAsync();
                var config = JsonConvert.DeserializeObject<ConfigObj>(body);
                await Application.Current.Dispatcher.InvokeAsync(() => { window.SetConfig(config); },
                    DispatcherPriority.Send);
                response.StatusCode = 200;
                await response.OutputStream.WriteAsync(Encoding.ASCII.GetBytes(
                    JsonConvert.SerializeObject(config, new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    })));
                _logger.Message("SetConfig " + body);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 清空幻灯片
        /// </summary>
        private static async Task<bool> ClearSlides(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // Same pattern as Clear, calling ClearSlides on the window.
            await Application.Current.Dispatcher.InvokeAsync(() => { window.ClearSlides(); },
                DispatcherPriority.Send);
            response.StatusCode = 204;
            _logger.Message("ClearSlides");
            return true;
        }

        /// <summary>
        /// 跳转到幻灯片
        /// </summary>
        private static async Task<bool> GoToSlide(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // A POST without a PageNum still answers 204, but nothing moves. A non-POST request
            // gives 400.
            if (request.HttpMethod.ToLower() == "post")
            {
                using var reader = new StreamReader(request.InputStream);
                var body = await reader.ReadToEndAsync();
                var pageNum = JsonConvert.DeserializeObject<PageNumJsonObj>(body)?.PageNum;
                if (pageNum != null)
                {
                    await Application.Current.Dispatcher.InvokeAsync(() => { window.GoToSlide(pageNum.Value); },
                        DispatcherPriority.Send);
                }

                response.StatusCode = 204;
                _logger.Message("GoToSlide " + body);
                return true;
            }

            response.StatusCode = 400;
            return true;
        }

        /// <summary>
        /// 截取黑板当前的画面上内容到一张图片
        /// </summary>
        private static async Task<bool> TakeImage(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            if (request.HttpMethod.ToLower() == "post")
            {
                using var reader = new StreamReader(request.InputStream);
                var body = await reader.ReadToEndAsync();
                var param = JsonConvert.DeserializeObject<TakeImageJsonObj>(body);
                // The folder is created before the capture, so a missing path is fine. A body
                // without ImageFolderPath, or a non-POST request, gives 400.
                var ImageFolderPath = param?.ImageFolderPath;
                if (ImageFolderPath != null)
                {
                    Directory.CreateDirectory(ImageFolderPath);
                    await Application.Current.Dispatcher.InvokeAsync(() =>
                    {
                        window.TakeImage(ImageFolderPath, param!.Pages);
                    }, DispatcherPriority.Send);
                    response.StatusCode = 204;
                    _logger.Message("TakeImage " + body);
                    return true;
                }
            }

            response.StatusCode = 400;
            return true;
        }

        /// <summary>
        /// 更新光标
        /// </summary>
        private static async Task<bool> UpdateCursor(HttpListenerRequest request, HttpListenerResponse response,
            IBoardWindow window)
        {
            // The cursor path is forwarded as is, null included. Only a non-POST request gives
            // 400.
            if (request.HttpMethod.ToLower() == "post")
            {
                using var reader = new StreamReader(request.InputStream);
                var body = await reader.ReadToEndAsync();
                var cursorPath = JsonConvert.DeserializeObject<UpdateCursorJsonObj>(body)?.CursorPath;
                await Application.Current.Dispatcher.InvokeAsync(() => { window.UpdateCursor(cursorPath); },
                    DispatcherPriority.Send);
                response.StatusCode = 204;
                _logger.Message("UpdateCursor " + body);
                return true;
            }

            response.StatusCode = 400;
            return true;
        }

        #endregion
    }
}

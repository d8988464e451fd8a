/*
 * Keeps one running process per name. The constructor creates the named mutex, which it owns only
 * if it created it. A later process writes its command line into the named pipe and exits with
 * code 0. The first process loops on a pool thread, serving one pipe client at a time. It reads an
 * int count and then that many strings, and posts OnOtherInstanceStartedUp to the UI dispatcher,
 * which activates the main window if enabled and raises the event. Any other failure ends the loop
 * and posts OnWaitForConnectionException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Sytazo.Windows
{
    /// <summary>
    /// 只运行一个实例的程序。第一个实例持有以 <see cref="UniqueName"/> 命名的互斥量并在同名管道上等待；
    /// 之后启动的实例把自己的命令行发给第一个实例，然后退出。第一个实例在 UI 线程上引发 <see cref="OtherInstanceStartedUp"/>
    /// </summary>
    public class SingleInstanceApp : Application
    {
        private readonly SingleInstanceOptions _options;
        /// <summary>
        /// Held in a field for the application's lifetime so the name stays taken while this
        /// instance runs.
        /// </summary>
        private readonly Mutex _mutex;

        public SingleInstanceApp(string uniqueName, SingleInstanceOptions options)
        {
            UniqueName = uniqueName;
            _options = options;
            _mutex = new Mutex(true, uniqueName, out var isFirstInstance);
            if (!isFirstInstance)
            {
                SendToFirstInstance(Environment.GetCommandLineArgs());
                // Exits inside the constructor, before Run, so a second instance never shows a
                // window.
                Environment.Exit(0);
            }

            // Started from the constructor, so listening begins even before Run; the task is not
            // awaited.
            _ = Task.Run(WaitForOtherInstancesAsync);
        }

        /// <summary>
        /// 互斥量与管道的名称
        /// </summary>
        public string UniqueName { get; }

        /// <summary>
        /// 另一个实例启动时是否激活主窗口；默认激活
        /// </summary>
        public bool ActivatedOnOtherInstanceStartingUp { get; set; } = true;

        /// <summary>
        /// 另一个实例启动并发来它的命令行
        /// </summary>
        public event EventHandler<OtherInstanceStartedUpEventArgs>? OtherInstanceStartedUp;

        /// <summary>
        /// 等待其它实例连接失败；之后再启动的实例不能再把命令行交给此实例
        /// </summary>
        protected virtual void OnWaitForConnectionException(Exception? exception)
        {
        }

        /// <summary>
        /// Both the client and the server use this, so with CurrentUser only processes of the same
        /// user can connect.
        /// </summary>
        private PipeOptions PipeOptions => _options.HasFlag(SingleInstanceOptions.CurrentUser)
            ? PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly
            : PipeOptions.Asynchronous;

        private void SendToFirstInstance(string[] args)
        {
            try
            {
                // The Asynchronous flag is masked off because this client writes synchronously.
                using var client = new NamedPipeClientStream(".", UniqueName, PipeDirection.Out, PipeOptions & ~PipeOptions.Asynchronous);
                // Waits up to 5000 ms for the server; a TimeoutException is caught below.
                client.Connect(5000);
                using var writer = new BinaryWriter(client, Encoding.UTF8);
                // The wire format is an Int32 count followed by each string with BinaryWriter's
                // length prefix in UTF-8, matching the reads in WaitForOtherInstancesAsync.
                writer.Write(args.Length);
                foreach (var arg in args)
                {
                    writer.Write(arg);
                }
            }
            catch (Exception e) when (e is IOException or TimeoutException or UnauthorizedAccessException)
            {
                // The first instance is not listening (it is exiting or has failed): this launch is dropped.
            }
        }

        private async Task WaitForOtherInstancesAsync()
        {
            try
            {
                while (true)
                {
                    var args = new List<string>();
                    // Only one server instance exists at a time, and it is disposed after each
                    // client. A client that arrives in between waits in Connect.
                    await using (var server = new NamedPipeServerStream(UniqueName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions))
                    {
                        await server.WaitForConnectionAsync().ConfigureAwait(false);
                        try
                        {
                            using var reader = new BinaryReader(server, Encoding.UTF8);
                            // A count of zero or less reads nothing, so the event gets an empty
                            // list.
                            for (var count = reader.ReadInt32(); count > 0; count--)
                            {
                                args.Add(reader.ReadString());
                            }
                        }
                        catch (EndOfStreamException)
                        {
                            // A client that closes before sending the whole message is dropped
                            // without an event; leaving the block disposes the server, and the
                            // loop listens again.
                            continue;
                        }
                    }

                    // A new list is made for each client, so the posted handler never sees the
                    // next client's arguments.
                    _ = Dispatcher.InvokeAsync(() => OnOtherInstanceStartedUp(args));
                }
            }
            catch (Exception e)
            {
                // Only failures outside the read end up here, and they stop the loop for good.
                _ = Dispatcher.InvokeAsync(() => OnWaitForConnectionException(e));
            }
        }

        private void OnOtherInstanceStartedUp(IReadOnlyList<string> args)
        {
            if (ActivatedOnOtherInstanceStartingUp)
            {
                MainWindow?.Activate();
            }

            OtherInstanceStartedUp?.Invoke(this, new OtherInstanceStartedUpEventArgs(args));
        }
    }
}

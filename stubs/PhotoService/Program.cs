// Stand-in for the remote photo service: starts PhotoServer on a local address.
// Usage: dotnet run --project stubs/PhotoService -- <photo folder> [http://127.0.0.1:5090/]
using System;
using System.Threading;
using PhotoService;

var root = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
var prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:5090/";
using var server = new PhotoServer(root, prefix);
server.Start();
Console.WriteLine($"Photo service serving {root} at {prefix}; Ctrl+C stops it.");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();

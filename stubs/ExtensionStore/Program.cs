// Stand-in for the remote extension store: starts ExtensionStoreServer on a local address.
// Usage: dotnet run --project stubs/ExtensionStore -- <package folder> [http://127.0.0.1:5123/]
using System;
using System.Threading;
using ExtensionStore;

var root = args.Length > 0 ? args[0] : Environment.CurrentDirectory;
var prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:5123/";
using var server = new ExtensionStoreServer(root, prefix);
server.Start();
Console.WriteLine($"Extension store serving {root} at {prefix}; Ctrl+C stops it.");
var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();

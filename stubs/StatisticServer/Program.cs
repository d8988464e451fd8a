// Stand-in for the statistics and event-report servers: runs RecordingServer and prints each
// request it receives as a JSON line (and appends it to a file when one is given).
// Usage: dotnet run --project stubs/StatisticServer -- [port, default 5080] [file]
using System.Text.Json;
using StatisticServer;

using var server = new RecordingServer(args.Length > 0 ? int.Parse(args[0]) : 5080);
Console.WriteLine($"Listening on {server.Address}; set SYTAZO_WEBSERVICE_HOST={server.Address}");
foreach (var request in server.Requests.GetConsumingEnumerable())
{
    var line = JsonSerializer.Serialize(request);
    Console.WriteLine(line);
    if (args.Length > 1)
    {
        File.AppendAllText(args[1], line + Environment.NewLine);
    }
}

/*
 * Runs the Cloud's pipe server inside the test process and connects to it as a Shell, to check how
 * the Cloud tracks a Shell's mode switches and readiness. Each test first adds the current process
 * to the shared ClientCreator.Clients list under its lock. It then runs the IPC handler
 * registration and connects ClientProxy. Finally it sends notifications and polls for their
 * effect. The finally blocks remove every entry with this process id, because the list is static
 * and outlives the test.
 */
using System.Diagnostics;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Cloud.Tasks;
using Sytazo.EasiNote.Extensions.EasiNote5C;

namespace Tests.Startup;

/// <summary>
/// This test process is both the Cloud (its pipe server and handlers) and a Shell that the Cloud started.
/// </summary>
public class CloudShellPipeTests
{
    /// <summary>
    /// Polls every 50 ms for at most 200 tries, about 10 seconds. It then asserts the condition
    /// once more, so a timeout fails the test instead of hanging it.
    /// </summary>
    private static async Task WaitUntil(Func<bool> condition)
    {
        for (var i = 0; i < 200 && !condition(); i++) await Task.Delay(50);
        Assert.True(condition());
    }

    [Fact]
    public async Task TheCloudKeepsTheModeAShellSwitchedToAndPicksItForDisplay()
    {
        var self = Process.GetCurrentProcess();
        lock (ClientCreator.Clients) ClientCreator.Clients.Add((self, AppMode.Edit, ""));
        try
        {
            // The registration task is run with a null context.
            await new CloudEasiServerIpcHandlerRegisterStartup().RunTaskAsync(null!);
            await ClientProxy.Instance.ConnectAsync();

            // After this mode switch, the entry added as Edit is expected to be found only under
            // Display.
            ClientProxy.Instance.Notify("AppModeChange", AppMode.Display);
            await WaitUntil(() => ClientCreator.GetRunningClients(AppMode.Display).Count == 1);
            Assert.Empty(ClientCreator.GetRunningClients(AppMode.Edit));
            // ActiveOrNewDisplay is expected to return this running Display client rather than a
            // new process.
            Assert.Equal(self.Id, (await ServerOperator.ActiveOrNewDisplay())!.Id);

            Assert.Null(ClientManager.Instance.NewestClient);
            ClientProxy.Instance.Notify(ClientToCloudNotifyId.SetAppReady);
            // The client name is built from the Shell's process id, here Shell_<id>.
            await WaitUntil(() => ClientManager.Instance.NewestClient == $"Shell_{self.Id}");
        }
        finally
        {
            lock (ClientCreator.Clients) ClientCreator.Clients.RemoveAll(c => c.Process.Id == self.Id);
        }
    }

    [Fact]
    public async Task APushAndPullBlackboardStartKeepsTheOneShellOfThatSubMode()
    {
        var self = Process.GetCurrentProcess();
        lock (ClientCreator.Clients) ClientCreator.Clients.Add((self, AppMode.ControlPanel, "PushAndPullBlackboard"));
        try
        {
            await new CloudEasiServerIpcHandlerRegisterStartup().RunTaskAsync(null!);
            await ClientProxy.Instance.ConnectAsync();
            ClientProxy.Instance.Notify("AppModeChange", AppMode.Display);
            await WaitUntil(() => ClientCreator.GetRunningClients(AppMode.Display).Count == 1);

            // The first launch, then a second one with the same command line.
            await EasiNote5CCloudModeHandler.HandleSubmode("PushAndPullBlackboard", "monitor");
            await EasiNote5CCloudModeHandler.HandleSubmode("PushAndPullBlackboard", "monitor");

            // Both calls used the same submode and argument, and only one client of that submode
            // may remain.
            lock (ClientCreator.Clients) Assert.Single(ClientCreator.Clients, c => c.SubMode == "PushAndPullBlackboard");
        }
        finally
        {
            lock (ClientCreator.Clients) ClientCreator.Clients.RemoveAll(c => c.Process.Id == self.Id);
        }
    }
}

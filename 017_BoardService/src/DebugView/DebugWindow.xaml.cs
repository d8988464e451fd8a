/*
 * Debug window whose buttons drive the board service in two ways: over HTTP to the local address
 * from DebugContext, and by feeding synthetic touch events straight to DebugInputConnector. Each
 * HTTP click builds a fresh HttpClient and disposes it after its post completes. Closing the
 * window stops its dispatcher.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using Newtonsoft.Json;
using BoardService;
using BoardService.Contexts;
using System.Threading.Tasks;
using Sytazo.Paint.FourSidesInfraredBlackboardSDK;

namespace BoardService.DebugView
{
    /// <summary>
    /// DebugWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DebugWindow : Window
    {
        public DebugWindow()
        {
            InitializeComponent();
            Closed += DebugWindow_Closed;
        }

        /// <summary>
        /// Shutting down the dispatcher ends the message loop of this window's UI thread once the
        /// window has closed.
        /// </summary>
        private void DebugWindow_Closed(object sender, EventArgs e)
        {
            this.Dispatcher.InvokeShutdown();
        }

        private async void StartFourSidesInfraredBlackboardWindowButton_OnClick(object sender, RoutedEventArgs e)
        {
            using (var client = GetClient())
            {
                var param = new Program.ShowWindowParamJsonObj
                {
                    Type = "FourSidesInfraredBlackboard"
                };
                // The serialized ShowWindowParamJsonObj is sent as the body of the request.
                await client.PostAsync("/api/showboard/123", new StringContent(JsonConvert.SerializeObject(param)));
            }
        }

        private async void PenModeButton_OnClick(object sender, RoutedEventArgs e)
        {
            using (var client = GetClient())
            {
                await client.PostAsync("/api/switchmode/123", new StringContent("{\"mode\": \"pen\"}"));
            }
        }

        /// <summary>
        /// Each call returns a new client, which the caller owns and disposes with using.
        /// </summary>
        public HttpClient GetClient() => new HttpClient { BaseAddress = new Uri(Host) };

        private string Host => $"http://{DebugContext.Address}";

        private void FakeInputLineButton_OnClick(object sender, RoutedEventArgs e)
        {
            FakeInputDownMoveUp(257, new Point(0.001, 0.001), new Point(0.001, 0.900), 10, TimeSpan.FromSeconds(1));
        }

        private void FakeGestureButton_OnClick(object sender, RoutedEventArgs e)
        {
            FakeInputDownMoveUp(257, new Point(0.001, 0.001), new Point(0.001, 0.900), 10, TimeSpan.FromSeconds(1), new Size(100, 100));
        }

        /// <summary>
        /// Sends one contact as DOWN at start, then step MOVE events, then UP at end, spaced evenly
        /// over during. With step 10 and one second, stepDelay is 1000/12 ≈ 83 ms, and the eleven
        /// waits take about 917 ms. The MOVEs run from start to start plus nine steps, so the last
        /// jump to end arrives with the UP.
        /// </summary>
        private async void FakeInputDownMoveUp(int id, Point start, Point end, int step, TimeSpan during, Size? size = null)
        {
            var stepX = (end.X - start.X) / step;
            var stepY = (end.Y - start.Y) / step;
            var stepDelay = during / (step + 2);
            // Width and height are zero when size is omitted; the gesture button passes 100×100.
            ushort w = (ushort)(size?.Width ?? 0);
            ushort h = (ushort)(size?.Height ?? 0);

            // The first event is sent as DOWN to start the contact.
            DebugInputConnector.FakeInput(new TouchEventArgs(start.X, start.Y, w, h, TouchRegion.NONE, id, TouchStatus.DOWN));
            await Task.Delay(stepDelay);
            for (int i = 0; i < step; i++)
            {
                DebugInputConnector.FakeInput(new TouchEventArgs(start.X + i * stepX, start.Y + i * stepY, w, h, TouchRegion.NONE, id, TouchStatus.MOVE));
                await Task.Delay(stepDelay);
            }
            DebugInputConnector.FakeInput(new TouchEventArgs(end.X, end.Y, w, h, TouchRegion.NONE, id, TouchStatus.UP));
        }
    }
}

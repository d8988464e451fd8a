/*
 * Hosts the uninstall wizard: the Selector page raises StartUninstall, the pages slide left to the
 * progress view, and a DispatcherTimer moves the bar toward a cap of 80. A background task waits
 * until a named mutex is free, runs the uninstaller silently, runs AfterUninstall, then raises the
 * cap to 100 and speeds up the timer so the bar fills before the final page slides in. If the
 * uninstaller fails to start, the bar resets and the view returns to the selector.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Sytazo.EasiUI.Helper;
using Sytazo.EasiNote.Customs;
using Sytazo.Windows.Localization;
using NsisHelper.Feedback_;

namespace NsisHelper
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private DispatcherTimer? _timer;
        /// <summary>
        /// OnTimer advances this value by one step on each tick; _progressbarMaxValue caps it at 80
        /// while the uninstaller runs and at 100 once the work is done.
        /// </summary>
        private double _progressbarValue;
        private readonly string _filePath;
        private double _progressbarMaxValue;
        private const double ProgressbarMaximun = 100;
        
        public string WindowTitle => string.Format(Lang.Get("Lang.Uninstall.Title"), CustomEdition.Current.Info.DisplayProductName);
        
        public MainWindow(string filePath)
        {
            InitializeComponent();
            _filePath = filePath;
            this.Selector.Cancel += (s, e) =>
            {
                Close();
            };

            this.FinishUninstall.Close += (s, e) =>
            {
                Close();
            };

            this.Selector.StartUninstall += (s, e) =>
            {
                StartUninstall();
            };

            RootBorder.MouseLeftButtonDown += (s, e) =>
            {
                DragMove();
            };

            Loaded += (sender, args) =>
            {
                EventReporter.ReportEvent(EventIdCollection.SoftwareUninstallStart);
            };

            // The bar's range is 0 to 100, but the cap starts at 80, so the bar stops short until
            // the background work finishes.
            UninstallProcess.ProgressBarUninstall.Maximum = ProgressbarMaximun;
            _progressbarMaxValue = 80;
            _progressbarValue = 0;
        }

        private void MinimizeButton_OnClick(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each tick adds 1 up to the cap; at 50 ms per tick the bar reaches 80 in about 4 seconds.
        /// </summary>
        private void OnTimer(object? sender, EventArgs e)
        {
            if (_progressbarValue >= _progressbarMaxValue)
            {
                return;
            }

            UninstallProcess.ProgressBarUninstall.Value = ++_progressbarValue;
        }
        private bool IsProgressBarFinish()
        {
            return _progressbarValue >= _progressbarMaxValue;
        }
        
        private async void StartUninstall()
        {
            //向左滑动
            StoryboardProvider.StartTranslateX(UniformGrid, TimeSpan.FromMilliseconds(300), -600);

            _timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(50)
            };
            _timer.Tick += OnTimer;
            _timer.Start();
            var succeeded = await Task.Run(() =>
            {
                // A missing uninstaller counts as success, so the wizard goes to the final page
                // without running anything or filling the bar.
                if (string.IsNullOrEmpty(_filePath) || !File.Exists(_filePath))
                {
                    return true;
                }
                try
                {
                    bool createdNew;
                    // Polls once a second until this process is the creator of the named mutex,
                    // which means no other handle with that name is open; the handle is released
                    // at once, so this only checks the name and does not hold it.
                    do
                    {  
                        var mutex = new Mutex(false, $"EasiNote5_Uninstaller", out createdNew);
                        mutex.Dispose();
                        Thread.Sleep(1000);
                    } while (!createdNew);

                    var process = new Process
                    {
                        StartInfo = new ProcessStartInfo(_filePath)
                        {
                            Arguments = @"/S",
                            UseShellExecute = true
                        }
                    };


                    process.Start();
                    // Waits at most 20 seconds, and execution continues even if the uninstaller is
                    // still running.
                    process.WaitForExit(20000);
                }
                catch (Exception)
                {
                    return false;
                }
                new AfterUninstall().Run();
                Thread.Sleep(3000);
                
                // Raising the cap to 100 and cutting the interval to 10 ms lets the bar cover the
                // last 20 steps in about 0.2 s; the loop below waits until OnTimer reaches the
                // cap.
                _timer.Interval =  TimeSpan.FromMilliseconds(10);
                _progressbarMaxValue = ProgressbarMaximun;
                while (!IsProgressBarFinish())
                {
                    Thread.Sleep(1000);
                }
                return true;
            });
            if (!succeeded)
            {
                // The uninstaller could not be run: stop the bar and go back to the first page,
                // where the uninstall can be started again.
                _timer?.Stop();
                _progressbarValue = 0;
                UninstallProcess.ProgressBarUninstall.Value = 0;
                // Both buttons are re-enabled because whichever one was pressed disabled itself in
                // Selector.
                Selector.BtnUninstall.IsEnabled = true;
                Selector.BtnCommitUninstall.IsEnabled = true;
                StoryboardProvider.StartTranslateX(UniformGrid, TimeSpan.FromMilliseconds(300), 0);
                return;
            }
            // Page offsets step by 600: -600 showed the progress page, and -1200 shows the finish
            // page.
            EventReporter.ReportEvent(EventIdCollection.SoftwareUninstallComplete);
            //向左滑动
            StoryboardProvider.StartTranslateX(UniformGrid, TimeSpan.FromMilliseconds(300), -1200);
        }

        public ImageSource? IconImage => new BitmapImage(new Uri("/Resources/icon.png", UriKind.Relative));
    }
}

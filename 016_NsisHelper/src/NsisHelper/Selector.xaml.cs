/*
 * First wizard page: the radio buttons choose a reason, and ChangeInterfaceContent switches which
 * action button and side panel are visible for that choice. Both uninstall buttons send feedback
 * and then raise StartUninstall for MainWindow, while the update button opens the download page
 * and raises Cancel. SendFeedbackAsync maps the checked radio button to an UninstallType and reads
 * the edit box texts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sytazo.EasiUI.Helper;
using Sytazo.EasiNote.Customs;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.GurnetUI.Controls;
using Sytazo.Windows.Localization;
using NsisHelper.Feedback_;
using Button = Sytazo.GurnetUI.Controls.Button;

namespace NsisHelper
{
    /// <summary>
    /// Selector.xaml 的交互逻辑
    /// </summary>
    public partial class Selector : UserControl
    {
        public string UninstallImmediatelyLabel => string.Format(Lang.Get("Lang.Uninstall.RBtn.UninstallImmediately"), CustomEdition.Current.Info.DisplayProductName);
        public string UninstallTipTitle => string.Format(Lang.Get("Lang.Uninstall.TextBox.MakeSureToUninstall"),CustomEdition.Current.Info.DisplayProductName);

        /// <summary>
        /// A feature flag picks the English or default image, and a new BitmapImage is created on
        /// each read.
        /// </summary>
        public ImageSource UninstallImmediatelyImage =>
            FeatureEntryControllerFactory.OperationsFeatureEntryController.IsEnglishUninstallView
                ? new BitmapImage(new Uri("Resources/UninstallImmediately_US.png", UriKind.Relative))
                : new BitmapImage(new Uri("Resources/UninstallImmediately.png", UriKind.Relative));
        public ImageSource UpdateBannerImage { get; } = new BitmapImage(new Uri("/Resources/UpdateBanner.png", UriKind.Relative));

        public event EventHandler? Cancel;
        public event EventHandler? StartUninstall;

        public Selector()
        {
            InitializeComponent();
            Loaded += Selector_Loaded;
        }

        private void Selector_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus goes to the feedback box on load and whenever one of the two reasons that show
            // the box is chosen.
            EditBox.FeedBackContent.Focus();
        }

        private void RBtnLessFunctions_OnClick(object sender, RoutedEventArgs e)
        {
            ChangeInterfaceContent(RBtnLessFunctions);
            EditBox.FeedBackContent.Focus();
        }

        private void RBtnException_OnClick(object sender, RoutedEventArgs e)
        {
            ChangeInterfaceContent(RBtnException);
        }

        private void RBtnComplexOperation_OnClick(object sender, RoutedEventArgs e)
        {
            ChangeInterfaceContent(RBtnComplexOperation);
            EditBox.FeedBackContent.Focus();
        }

        private void RBtnUninstallImmediately_OnClick(object sender, RoutedEventArgs e)
        {
            ChangeInterfaceContent(RBtnUninstallImmediately);
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            OnCancel();
        }

        /// <summary>
        /// Only RBtnUninstallImmediately gives None. Any other state, including RBtnException or no
        /// radio checked, gives LessFunctions if that radio is checked and ComplexOperation
        /// otherwise. The edit box texts are sent even while the box is hidden.
        /// </summary>
        private async Task<FeedbackResponse> SendFeedbackAsync()
        {
            var uninstallType = UninstallType.None;
            if (RBtnUninstallImmediately.IsChecked == true)
            {
                EventReporter.ReportEvent(EventIdCollection.SoftwareUninstallDirect);
            }
            else
            {
                EventReporter.ReportEvent(EventIdCollection.SoftwareUninstallSubmint);
                uninstallType = RBtnLessFunctions.IsChecked == true ? UninstallType.LessFunctions : UninstallType.ComplexOperation;
            }
            var response = await Feedback.Send(uninstallType, EditBox.FeedBackContent.Text, EditBox.ContactWay.Text);
            return response;
        }


        /// <summary>
        /// The button disables itself before the post, and StartUninstall is raised only after the
        /// post completes; if the post throws, OnStartUninstall is not reached.
        /// </summary>
        private async void BtnUninstall_OnClick(object sender, RoutedEventArgs e)
        {
            BtnUninstall.IsEnabled = false;
            await SendFeedbackAsync();
            OnStartUninstall();
        }
        
        /// <summary>
        /// Follows the same sequence for the reason-based path; MainWindow re-enables both buttons
        /// if the uninstaller cannot be run.
        /// </summary>
        private async void BtnCommitUninstall_OnClick(object sender, RoutedEventArgs e)
        {
            BtnCommitUninstall.IsEnabled = false;
            await SendFeedbackAsync();
            OnStartUninstall();
        }

        private void BtnUpdate_OnClick(object sender, RoutedEventArgs e)
        {
            BtnUpdate.IsEnabled = false;
            EventReporter.ReportEvent(EventIdCollection.SoftwareUninstallUpgrade);
            // UseShellExecute opens the download address with the system's default handler.
            Process.Start(new ProcessStartInfo(CustomEdition.Current.Info.SoftwareDownloadUrl) { UseShellExecute = true });
            OnCancel();
        }

        /// <summary>
        /// Each radio shows one action: commit for the two text reasons, update for the exception
        /// reason, and uninstall for the immediate one; any other sender hides all three.
        /// </summary>
        private void ChangeButtonVisibility(object sender)
        {
            BtnCommitUninstall.Visibility = Equals(RBtnLessFunctions, sender) || Equals(RBtnComplexOperation, sender) ? Visibility.Visible : Visibility.Collapsed;
            BtnUpdate.Visibility = Equals(RBtnException, sender) ? Visibility.Visible : Visibility.Collapsed;
            BtnUninstall.Visibility = Equals(RBtnUninstallImmediately, sender) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The edit box appears only for the two text reasons, with a hint that matches the chosen
        /// one; the update banner and the apology panel each belong to a single radio.
        /// </summary>
        private void ChangeBanner(object sender)
        {
            if (Equals(RBtnLessFunctions, sender) || Equals(RBtnComplexOperation, sender))
            {
                EditBox.Visibility = Visibility.Visible;
                TextBoxHelper.SetHintText(EditBox.FeedBackContent, Equals(RBtnLessFunctions, sender) ? Lang.Get("Lang.Uninstall.Hint.WhatYouWant") : Lang.Get("Lang.Uninstall.Hint.ComplexOperation"));
            }
            else
            {
                EditBox.Visibility = Visibility.Collapsed;
            }
            UpdateBanner.Visibility = Equals(RBtnException, sender) ? Visibility.Visible : Visibility.Collapsed;
            SaySorry.Visibility = Equals(RBtnUninstallImmediately, sender) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ChangeInterfaceContent(object sender)
        {
            ChangeButtonVisibility(sender);
            ChangeBanner(sender);
        }

        /// <summary>
        /// Raises the event only when a handler is attached; MainWindow closes the window in
        /// response.
        /// </summary>
        protected virtual void OnCancel()
        {
            Cancel?.Invoke(this, EventArgs.Empty);
        }
        
        protected virtual void OnStartUninstall()
        {
             StartUninstall?.Invoke(this, EventArgs.Empty);
        }
    }
}

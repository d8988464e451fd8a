/*
 * Code-behind for a content dialog bound to a GurnetCommonMessageViewModel that turns a button
 * click or an Enter or Escape key press into a three-state outcome. The three click handlers and
 * the key handler all lead to OnPrimary, OnSecondary or OnClose. Each of these sets the base
 * ContentDialogResult and the Result wrapper (true, false or null), then hides the dialog. Callers
 * read Result after the dialog is hidden, and it holds null until one of those paths runs.
 */
using System.Windows;
using System.Windows.Input;
using Sytazo.GurnetUI.Controls;
using Sytazo.Windows.Notifications;

namespace Sytazo.GurnetUI.EasiNote
{
    public partial class GurnetCommonMessageContentDialog
    {
        /// <summary>
        /// Same instance as DataContext; OnKeyDown reads its default, cancel and visibility flags.
        /// </summary>
        private readonly GurnetCommonMessageViewModel _viewModel;

        /// <summary>
        /// Hides the base Result with a nullable-bool wrapper that starts as null, so a dialog
        /// hidden by any other route reports no choice.
        /// </summary>
        public new GurnetCommonMessageResult Result { get; private set; } = new(null);

        public GurnetCommonMessageContentDialog(GurnetCommonMessageViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            _viewModel = viewModel;
        }

        private void OnPrimaryButtonClick(object sender, RoutedEventArgs e)
        {
            OnPrimary();
        }

        private void OnSecondaryButtonClick(object sender, RoutedEventArgs e)
        {
            OnSecondary();
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            OnClose();
        }

        private void OnPrimary()
        {
            // Both results are written before Hide, so whatever reacts to the dialog hiding
            // already sees the final choice.
            base.Result = ContentDialogResult.Primary;
            Result = new GurnetCommonMessageResult(true);
            Hide();
        }

        private void OnSecondary()
        {
            base.Result = ContentDialogResult.Secondary;
            Result = new GurnetCommonMessageResult(false);
            Hide();
        }

        private void OnClose()
        {
            base.Result = ContentDialogResult.None;
            Result = new GurnetCommonMessageResult(null);
            Hide();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.Key)
            {
                case Key.Enter:
                {
                    // Enter takes the first default button in the order primary, secondary, close.
                    // The primary flag is used without a visibility check, while secondary and
                    // close must also be visible. If nothing matches, Enter does nothing.
                    if (_viewModel.IsPrimaryButtonDefault)
                        OnPrimary();
                    else if (_viewModel is { IsSecondaryButtonDefault: true, IsSecondaryButtonVisible: true })
                        OnSecondary();
                    else if (_viewModel is { IsCloseButtonDefault: true, IsCloseButtonVisible: true })
                        OnClose();
                    break;
                }
                // Auto-repeated Escape presses are ignored, so holding the key acts once. The
                // cancel flags are checked in the order close, secondary, primary.
                case Key.Escape when e != null && !e.IsRepeat:
                {
                    if (_viewModel.IsCloseButtonCancel)
                        OnClose();
                    else if (_viewModel is { IsSecondaryButtonCancel: true, IsSecondaryButtonVisible: true })
                        OnSecondary();
                    else if (_viewModel is { IsPrimaryButtonCancel: true, IsCloseButtonVisible: true })
                        OnPrimary();
                    break;
                }
            }
        }
    }
}

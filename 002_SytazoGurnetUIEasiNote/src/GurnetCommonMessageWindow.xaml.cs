/*
 * Code-behind for a window form of the common message prompt, driven by the same view model flags
 * as the content dialog. Clicks and Enter or Escape presses go through OnPrimary, OnSecondary or
 * OnClose, which store true, false or null in _result and then close the window. OnClosing copies
 * _result into Result. Closing the window any other way therefore still produces a Result, which
 * is null when no button chose.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Sytazo.GurnetUI.EasiNote
{
    public partial class GurnetCommonMessageWindow
    {
        /// <summary>
        /// Pending choice: null until a button path sets it, and read only when the window starts
        /// closing.
        /// </summary>
        private bool? _result;

        private readonly GurnetCommonMessageViewModel _viewModel;

        public GurnetCommonMessageResult Result { get; private set; } = new(null);

        public GurnetCommonMessageWindow(GurnetCommonMessageViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Result is rebuilt on every closing attempt, even if a Closing handler cancels it, so
            // it always mirrors the latest _result.
            Result = new GurnetCommonMessageResult(_result);
        }

        #region == Event ==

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
            // _result has to be set before Close, because Close raises the closing step
            // synchronously and that step copies _result.
            _result = true;
            Close();
        }

        private void OnSecondary()
        {
            _result = false;
            Close();
        }

        private void OnClose()
        {
            _result = null;
            Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.Key)
            {
                case Key.Enter:
                {
                    // Enter picks the first default button in the order primary, secondary, close.
                    // Secondary and close also need to be visible, and a key with no match is
                    // ignored.
                    if (_viewModel.IsPrimaryButtonDefault)
                        OnPrimary();
                    else if (_viewModel is { IsSecondaryButtonDefault: true, IsSecondaryButtonVisible: true })
                        OnSecondary();
                    else if (_viewModel is { IsCloseButtonDefault: true, IsCloseButtonVisible: true })
                        OnClose();
                    break;
                }
                // Repeated Escape presses from a held key are skipped. The cancel flags are tried
                // in the order close, secondary, primary.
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
        #endregion
    }
}

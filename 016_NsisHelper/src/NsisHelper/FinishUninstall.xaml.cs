/*
 * User control whose close button raises the Close event, leaving it to the host to decide what
 * closing means.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NsisHelper
{
    /// <summary>
    /// FinishUninstall.xaml 的交互逻辑
    /// </summary>
    public partial class FinishUninstall : UserControl
    {
        public FinishUninstall()
        {
            this.InitializeComponent();

        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.OnClose();
        }

        #region Event

        public event EventHandler Close;
        /// <summary>
        /// The null-conditional invoke means a click with no subscribers does nothing.
        /// </summary>
        protected virtual void OnClose() => this.Close?.Invoke(this, EventArgs.Empty);

        #endregion
    }
}

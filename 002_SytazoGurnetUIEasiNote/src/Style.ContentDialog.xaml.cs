/*
 * Handlers wired from the content dialog style's XAML that close the dialog containing whatever
 * element raised them. The click handler and the close command both go through CloseDialog, which
 * finds the owning dialog with ContentDialog.GetDialog and hides it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Sytazo.GurnetUI.Controls;

namespace Sytazo.GurnetUI.EasiNote
{
    /// <summary>
    /// Interaction logic for Style.ContentDialog.xaml
    /// </summary>
    public partial class ContentDialogStyle : ResourceDictionary
    {
        private void CloseButton_Click(object sender, EventArgs e)
        {
            CloseDialog(sender);
        }

        private void CloseDialog_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            CloseDialog(sender);
        }

        private void CloseDialog_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always executable, so a control bound to the close command stays enabled.
            e.CanExecute = true;
        }

        private void CloseDialog(object sender)
        {
            Sytazo.Windows.Notifications.ContentDialog.GetDialog(sender as DependencyObject).Hide();
        }
    }
}

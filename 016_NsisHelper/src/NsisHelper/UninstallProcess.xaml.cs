/*
 * Progress page of the wizard: exposes the localized uninstalling label and a banner image for
 * binding, while MainWindow drives its ProgressBarUninstall.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Sytazo.EasiNote.Customs;
using Sytazo.Windows.Localization;

namespace NsisHelper
{
    /// <summary>
    /// UninstallProcess.xaml 的交互逻辑
    /// </summary>
    public partial class UninstallProcess : UserControl
    {
        /// <summary>
        /// Formatted on each read from the localized template and the product's display name.
        /// </summary>
        public string UninstallingLabel => string.Format(Lang.Get("Lang.Uninstall.Label.Uninstalling"),CustomEdition.Current.Info.DisplayProductName);
        public ImageSource UninstallingBanner { get; } = new BitmapImage(new System.Uri("/Resources/RememberBack.png",
                   System.UriKind.Relative));
        
        public UninstallProcess()
        {
            InitializeComponent();
        }


    }
}

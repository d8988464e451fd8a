/*
 * Control that only loads its XAML layout and adds no code of its own.
 */
using System.Windows.Controls;

namespace NsisHelper
{
    /// <summary>
    /// UpdateBanner.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateBanner : UserControl
    {
        public UpdateBanner()
        {
            InitializeComponent();
        }
    }
}

/*
 * Code-behind that only loads the control's XAML; everything visible is defined there.
 */
using System.Windows;
using System.Windows.Controls;

namespace NsisHelper
{
    /// <summary>
    /// EditBox.xaml 的交互逻辑
    /// </summary>
    public partial class EditBox : UserControl
    {
        public EditBox()
        {
            this.InitializeComponent();
        }
    }
}

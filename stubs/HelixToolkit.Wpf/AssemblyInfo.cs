// Stand-in for HelixToolkit.Wpf (not served here): the XAML namespace the library maps its types to.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]

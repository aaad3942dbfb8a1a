using System.Windows.Controls;

namespace Weather.Client.Views;

/// <summary>
/// AboutUsView.xaml 的交互逻辑
/// </summary>
public partial class AboutUsView : UserControl
{
    public AboutUsView()
    {
        // Loads the XAML and creates the Block text field.
        InitializeComponent();
    }
}

using System.Windows;
using System.Windows.Interop;

namespace Weather.Client.Views;

/// <summary>
/// HomePageView.xaml 的交互逻辑
/// </summary>
public partial class HomePageView : Window
{
    public HomePageView()
    {
        // Loads the XAML. App resolves MainWindow as its shell, so this window stays unused.
        InitializeComponent();
    }
}

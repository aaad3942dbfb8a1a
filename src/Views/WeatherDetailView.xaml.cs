/*
 * Code-behind for the weather detail control, which only loads its XAML.
 */
using System.Windows.Controls;

namespace Weather.Client.Views;

/// <summary>
/// WeatherDetailView.xaml 的交互逻辑
/// </summary>
public partial class WeatherDetailView : UserControl
{
    public WeatherDetailView()
    {
        InitializeComponent();
    }
}

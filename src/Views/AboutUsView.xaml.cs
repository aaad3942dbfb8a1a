/*
 * Code-behind for the about page; its back button sends a null message on
 * TokenHelper.MainInfo_Token through the default MvvmLight messenger.
 */
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using Weather.Client.Utility;

namespace Weather.Client.Views;

/// <summary>
/// AboutUsView.xaml 的交互逻辑
/// </summary>
public partial class AboutUsView : UserControl
{
    public AboutUsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 返回天气页面
    /// </summary>
    private void Back_Click(object sender, RoutedEventArgs e)
    {
        Messenger.Default.Send<object>(null, TokenHelper.MainInfo_Token);
    }
}

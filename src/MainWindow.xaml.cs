/*
 * Code-behind for the main window that swaps its content area between the weather view and an
 * about page, and drives a loading overlay from messages. The constructor subscribes to four
 * Messenger tokens, and on Loaded the weather control is built hidden before the first lookup
 * starts. An update message dims the content and shows the overlay. A data or an error message
 * clears the overlay and closes the search box, and the data message also reveals the weather
 * control. A search toggle, window buttons, dragging and a store link complete the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Weather.Client.Utility;
using Weather.Client.View;
using Weather.Client.Views;

using FactoryControl;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Media.Animation;

namespace Weather.Client
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 定义

        private InfoControl info;
        private AboutUsView more;
        private Grid grid;
        #endregion

        public MainWindow()
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;

            Messenger.Default.Register<object>(this, TokenHelper.MainInfo_Token, obj =>
            {
                // Clearing first detaches the about page or whatever else is shown, so infoGrid
                // can be re-added as the only child; adding it while it is still present would
                // throw.
                mainGrid.Children.Clear();
                mainGrid.Children.Add(infoGrid);
            });
            Messenger.Default.Register<object>(this, TokenHelper.GetInfo_Token, GetInfoExcuted);
            Messenger.Default.Register<object>(this, TokenHelper.UpdateInfo_Token, UpdateInfoExcuted);
            Messenger.Default.Register<object>(this, TokenHelper.GetInfoError_Token, GetInfoErrorExcuted);
        }

        private void GetInfoErrorExcuted(object obj)
        {
            // Invoke marshals to the UI thread and blocks the sender until the delegate is done,
            // so these messages may be sent from any thread.
            Dispatcher.Invoke(() =>
            {
                loading.Visibility = Visibility.Collapsed;
                mainGrid.Opacity = 1;
                menuPanel.Visibility = Visibility.Visible;
                HideSearch();
            });
        }

        private void UpdateInfoExcuted(object obj)
        {
            Dispatcher.Invoke(() =>
            {
                loading.Visibility = Visibility.Visible;
                // Opacity 0.4 dims the content behind the overlay, and the menu stays hidden until
                // the data or error message restores it.
                mainGrid.Opacity = 0.4;
                menuPanel.Visibility = Visibility.Collapsed;
            });
        }

        private void GetInfoExcuted(object obj)
        {
            Dispatcher.Invoke(() =>
            {
                // Info starts hidden in Loaded and is shown only once data arrives.
                info.Visibility = Visibility.Visible;
                loading.Visibility = Visibility.Collapsed;
                mainGrid.Opacity = 1;
                menuPanel.Visibility = Visibility.Visible;
                HideSearch();
            });
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Invoke returns only after the delegate has run, so info exists before the lookup
            // below can raise its messages.
            Dispatcher.Invoke(() =>
            {
                grid = infoGrid;
                info = new InfoControl();
                info.Margin = new Thickness(0, 40, 0, 0);
                infoGrid.Children.Add(info);
                // Hidden, not collapsed, so its lists are laid out and have their panels when
                // InfoControl's Loaded handler looks for them.
                info.Visibility = Visibility.Hidden;
                // Preview tunnels, so a click anywhere in the weather view closes the search box
                // even when a child control handles the click.
                info.PreviewMouseDown += Info_MouseDown;
                more = new AboutUsView();
                // The menu stays collapsed until the first data or error message arrives.
                menuPanel.Visibility = Visibility.Collapsed;
            }, DispatcherPriority.Loaded);
            // The first weather, for the city HFHelper.GetLocation found at start.
            App.Locator.Main.GetLocationFromIPExcuted();
        }

        private void Info_MouseDown(object sender, MouseButtonEventArgs e)
        {
            HideSearch();
        }

        /// <summary>
        /// 搜索框按下转到
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter runs the view model's search command with a null parameter.
                App.Locator.Main.SearchCommand.Execute(null);
            }
        }

        private void toggleSearch_Checked(object sender, RoutedEventArgs e)
        {
            toggleSearch.Visibility = Visibility.Hidden;
            txtPanel.Visibility = Visibility.Visible;
            // Focus lets typing go straight into the box after the toggle is clicked.
            txtSearch.Focus();
        }

        private void HideSearch()
        {
            txtPanel.Visibility = Visibility.Hidden;
            // Unchecking lets the next click check the toggle again and raise Checked, which
            // reopens the box.
            toggleSearch.IsChecked = false;
            toggleSearch.Visibility = Visibility.Visible;
        }

        private void btnMore_Click(object sender, RoutedEventArgs e)
        {
            // This is the counterpart of the MainInfo message handler: the content area shows only
            // the about page until that message swaps back.
            mainGrid.Children.Clear();
            mainGrid.Children.Add(more);
        }

        /// <summary>
        /// 去应用商店评价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEvalution_Click(object sender, RoutedEventArgs e)
        {
            // Opens the product page through the ms-windows-store URI scheme handled by the shell.
            Process.Start("ms-windows-store://pdp/?productid=STORE_PRODUCT_ID");
        }

        #region 窗体基操
        /// <summary>
        /// 拖动窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 最大化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            // Toggles between maximized and normal, and WindowStatus.DisableDisplayTimeout is
            // called in both branches.
            var win = Application.Current.MainWindow;
            if (win.WindowState == WindowState.Maximized)
            {
                win.WindowState = WindowState.Normal;
                WindowStatus.DisableDisplayTimeout();
            }
            else
            {
                win.WindowState = WindowState.Maximized;
                WindowStatus.DisableDisplayTimeout();
            }
        }

        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }
        #endregion
    }
}

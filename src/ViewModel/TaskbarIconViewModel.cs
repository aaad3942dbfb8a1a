/*
 * Handles the tray icon's menu: hiding the main window, showing it again and shutting the
 * application down.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace Weather.Client.ViewModel
{
    public class TaskbarIconViewModel : ViewModelBase
    {
        public TaskbarIconViewModel()
        {
            ShowWindowCommand = new RelayCommand(ShowWindowCommandExcuted);
            ExitApplicationCommand = new RelayCommand(ExitApplicationCommandExcuted);
            HideWindowCommand = new RelayCommand(HideWindowCommandExcuted);
        }
        /// <summary>
        /// 隐藏页面
        /// </summary>
        public RelayCommand HideWindowCommand { get; private set; }
        private void HideWindowCommandExcuted()
        {
            // Hide keeps the window and its state alive, so ShowWindowCommand can bring the same
            // window back.
            if (System.Windows.Application.Current.MainWindow != null)
                System.Windows.Application.Current.MainWindow.Hide();
        }
        /// <summary>
        /// 退出应用程序
        /// </summary>
        public RelayCommand ExitApplicationCommand { get; private set; }
        private void ExitApplicationCommandExcuted()
        {
            System.Windows.Application.Current.Shutdown();
        }
        /// <summary>
        /// 打开应用程序
        /// </summary>
        public RelayCommand ShowWindowCommand { get; private set; }
        private void ShowWindowCommandExcuted()
        {
            // When no main window is set, a new MainWindow is created and registered as the main
            // window before it is shown.
            if (System.Windows.Application.Current.MainWindow == null)
                System.Windows.Application.Current.MainWindow = new MainWindow();
            System.Windows.Application.Current.MainWindow.Show();
        }
    }
}

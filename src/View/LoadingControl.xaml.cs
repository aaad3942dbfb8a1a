using System.Windows.Controls;

namespace Weather.Client.View
{
    /// <summary>
    /// The loading overlay MainWindow shows while weather data is fetched.
    /// </summary>
    public partial class LoadingControl : UserControl
    {
        public LoadingControl()
        {
            InitializeComponent();
        }
    }
}

using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;

namespace Weather.Client.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// See http://www.mvvmlight.net
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // ServiceLocator is pointed at SimpleIoc before anything is registered, so the
            // properties below resolve through it.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // Each registered type is created on first request, and the same instance is returned
            // after that. Every binding to Main therefore shares one view model.
            SimpleIoc.Default.Register<MainViewModel>();
            SimpleIoc.Default.Register<TaskbarIconViewModel>();
            SimpleIoc.Default.Register<MoreViewModel>();
        }

        public MainViewModel Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }


        public TaskbarIconViewModel TaskbarIcon
        {
            get
            {
                return ServiceLocator.Current.GetInstance<TaskbarIconViewModel>();
            }
        }

        public MoreViewModel More
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MoreViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}

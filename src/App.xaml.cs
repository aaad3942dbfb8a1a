/*
 * Starts the app through Prism and Unity: startup is passed as a callback to SingleInstance with
 * the process name, and that callback sets exception handling, rendering and shutdown mode, awaits
 * TorlaVex, then runs Prism's base startup.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Prism.Ioc;
using Weather.Client.Profiles;
using Weather.Client.Sections;
using Weather.Client.Utils;
using Weather.Client.ViewModel;

namespace Weather.Client;

public partial class App : Prism.Unity.PrismApplication
{
    /// <summary>
    /// The view models' locator, registered in the container by ViewModelProfile.
    /// </summary>
    public static ViewModelLocator Locator => ((App)Current).Container.Resolve<ViewModelLocator>();

    protected override Window CreateShell()
    {
        return this.Container.Resolve<MainWindow>();
    }

    protected override void OnStartup(StartupEventArgs e)
    {
        string processName = Process.GetCurrentProcess().ProcessName;
        SingleInstance.Instance.ListenForActiveRequest(async () =>
        {
            AppDomain.CurrentDomain.UnhandledException += (object sender, UnhandledExceptionEventArgs args) =>
            {

            };

            Dispatcher.UnhandledException += (sender, args) =>
            {
                // Marking the exception handled stops WPF from shutting the app down when the UI
                // thread throws.
                args.Handled = true;
            };

            DispatcherUnhandledException += (sender, args) =>
            {
                args.Handled = true;
            };

            // Forces software rendering for the whole process, so WPF does not use GPU
            // acceleration.
            System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;

            Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            //初始化应用程序
            await TorlaVex.Instance.InitTorlaVexAsync();
            // Runs last, so the modules and the MainWindow shell are built only after TorlaVex
            // initialization finishes.
            base.OnStartup(e);
        }, null, null, processName);
    }

    protected override void ConfigureModuleCatalog(Prism.Modularity.IModuleCatalog moduleCatalog)
    {
        // Adds ViewModelProfile to the catalog before the base setup.
        moduleCatalog.AddModule<ViewModelProfile>();

        base.ConfigureModuleCatalog(moduleCatalog);
    }
}

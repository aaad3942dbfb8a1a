using System;
using System.Threading;
using System.Windows;

namespace Weather.Client.Utils;

/// <summary>
/// Keeps one running instance per name, through a named mutex and a named event of the OS.
/// </summary>
public class SingleInstance
{
    public static SingleInstance Instance { get; } = new SingleInstance();

    private Mutex mutex;
    private EventWaitHandle activeRequest;

    /// <summary>
    /// The first instance runs start and then waits for requests, running activate for each (by
    /// default its main window is shown, restored and activated). A later instance signals the
    /// first one and runs exit (by default it shuts itself down).
    /// </summary>
    public void ListenForActiveRequest(Action start, Action activate, Action exit, string name)
    {
        mutex = new Mutex(true, name + ".Instance", out bool createdNew);
        activeRequest = new EventWaitHandle(false, EventResetMode.AutoReset, name + ".ActiveRequest");
        if (!createdNew)
        {
            activeRequest.Set();
            (exit ?? Application.Current.Shutdown)();
            return;
        }
        start();
        var listener = new Thread(() =>
        {
            while (activeRequest.WaitOne())
                Application.Current.Dispatcher.BeginInvoke(activate ?? ActivateMainWindow);
        });
        listener.IsBackground = true;
        listener.Start();
    }

    private static void ActivateMainWindow()
    {
        var window = Application.Current.MainWindow;
        if (window == null)
            return;
        window.Show();
        if (window.WindowState == WindowState.Minimized)
            window.WindowState = WindowState.Normal;
        window.Activate();
    }
}

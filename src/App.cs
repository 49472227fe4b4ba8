/*
 * Starts a WPF application on a single-threaded apartment thread and, once its Startup event
 * fires, creates and shows one main window.
 */
using System;
using System.Windows;

namespace TordeDor
{
    public class App : Application
    {
        MainWindow _view;

        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        public App()
        {
            // The handler runs only after Run starts, so the window is built inside the running
            // application.
            Startup += App_Startup;
        }

        void App_Startup(object sender, StartupEventArgs e)
        {
            _view = new MainWindow();
            _view.Show();
        }
    }
}

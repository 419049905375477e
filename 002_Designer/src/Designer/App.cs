using System;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Designer.Forms;

namespace Designer
{
    /// <summary>
    /// The application: releases the tablet devices, shows the main window, and opens the bug
    /// report (with a mini dump beside it) on an unhandled exception.
    /// </summary>
    public sealed class App : Application
    {
        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.DispatcherUnhandledException += app.OnUnhandledException;
            // Created once the dispatcher runs, so a fault while building the window is reported too.
            app.Startup += delegate
            {
                TabletDeviceReleaser.ReleaseTabletDevices();
                new Window1().Show();
            };
            app.Run();
        }

        private void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            string dumpPath = Path.Combine(Path.GetTempPath(), "Designer.dmp");
            try
            {
                using (FileStream stream = new FileStream(dumpPath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                {
                    if (!MiniDumpWriter.WriteMiniDump(stream.SafeFileHandle, MiniDumpWriter.DumpType.WithDataSegs))
                        dumpPath = null;
                }
            }
            catch (Exception)
            {
                dumpPath = null;
            }

            BugreportWindow report = new BugreportWindow();
            report.Owner = MainWindow != null && MainWindow.IsVisible ? MainWindow : null;
            report.SetText(e.Exception.ToString() + (dumpPath == null ? string.Empty : Environment.NewLine + dumpPath));
            report.ShowDialog();
            e.Handled = true;
            Shutdown(1);
        }
    }
}

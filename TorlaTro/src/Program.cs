using System;
using System.Windows.Forms;

namespace TorlaTro
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both handlers are hooked before any form is created, so exceptions during MainForm
            // construction are caught too.
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(GlobalThreadExceptionHandler);
            // Catches exceptions from non-UI threads, which Application.ThreadException does not
            // see.
            AppDomain.CurrentDomain.UnhandledException += GlobalUnhandledExceptionHandler;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(true);
            Application.Run(new MainForm());
        }

        /// <summary>
        /// This is the global thread exception event handler. All exceptions in any thread will be handled here
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">Provides data for the <see cref="System.Windows.Forms.Application.ThreadException"/> event</param>
        static void GlobalThreadExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception exception = e.Exception;
            // Message and stack trace go to the log before the box, so the log already holds the
            // details when the user is told to send it.
            Logger.WriteLine(exception.Message + "\n" + exception.StackTrace, Logger.ERROR);
            MessageBox.Show("An unhandled exception has occurred.  Please contact EvteTo support and attach the application log if you continue to see this error.");
            // Ends the process with code 1 after logging instead of trying to continue in an
            // unknown state.
            Environment.Exit(1);
        }

        /// <summary>
        /// This is the global unhandled exception event handler. All unhandled exceptions will be handled here
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">Provides data for the <see cref="System.AppDomain.UnhandledException"/> event</param>
        static void GlobalUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is cast straight to Exception, so a thrown non-Exception object
            // would fail here.
            Exception exception = (Exception)e.ExceptionObject;
            Logger.WriteLine(exception.Message + "\n" + exception.StackTrace, Logger.ERROR);
            MessageBox.Show("An unhandled exception has occurred.  Please contact EvteTo support and attach the application log if you continue to see this error.");
            Environment.Exit(1);
        }
    }
}

using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LanteRix;
using LanteRix.Types;
using Tascker.Classes;
using Tascker.Forms;

namespace Tascker
{
    static class Program
    {
        static ExecutionMode _executionMode = ExecutionMode.Default;

        /// <summary>
        /// The first argument, when given, names the execution mode (e.g. PortableApps).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var appSettings = LoadApplicationSettings(args);

            // unhandled errors go to the error log
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow(appSettings));
        }

        /// <summary>
        /// Sets up the settings for the execution mode, loads the saved settings when there are
        /// any, and creates the database when it is missing.
        /// </summary>
        internal static ApplicationSettings LoadApplicationSettings(string[] args)
        {
            var appSettings = new ApplicationSettings();
            appSettings.ExecutionMode = args.Length > 0 ? (ExecutionMode)Enum.Parse(typeof(ExecutionMode), args[0], true) : ExecutionMode.Default;
            _executionMode = appSettings.ExecutionMode;

            appSettings.SettingsFile = SettingsManagement.GetSettingsFilePath(Application.ProductName, appSettings.ExecutionMode);
            // a settings file that cannot be read keeps the defaults
            if (File.Exists(appSettings.SettingsFile))
                appSettings.SavedSettings = SettingsManagement.LoadSettings<UserSettings>(appSettings.SettingsFile) ?? appSettings.SavedSettings;

            // the database sits beside the executable for PortableApps, in AppData otherwise
            var dataFolder = appSettings.ExecutionMode == ExecutionMode.PortableApps ? RemoteLocations.GetApplicationPath() : RemoteLocations.GetMachineAppData();
            appSettings.DatabasePath = Path.Combine(dataFolder, "Tascker.sdf");
            if (!File.Exists(appSettings.DatabasePath))
                new DataRetrieval(appSettings).CreateDatabase();

            return appSettings;
        }

        internal static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ErrorHandler.LogErrors(sender, e, _executionMode, Application.ProductName);
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ErrorHandler.LogErrors((Exception)e.ExceptionObject, _executionMode, Application.ProductName);
        }
    }
}

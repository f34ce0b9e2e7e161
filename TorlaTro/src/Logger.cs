/*
 * Writes messages through log4net, configuring it from the application's XML config on first use
 * and setting a "logpath" property to a TorlaTro folder under local application data. Each call
 * gets a logger for the calling method's declaring type and maps the integer level to the matching
 * log4net call; NONE or any unknown level goes to the console instead.
 */
using System.Diagnostics;
using log4net;
using log4net.Util;

namespace TorlaTro
{
    class Logger
    {
        public const int DEBUG = 1;
        public const int INFO = 2;
        public const int ERROR = 3;
        public const int WARN = 4;
        public const int FATAL = 5;
        public const int NONE = 6;
        public const int FACILITY_HIGH_PRIORITY = ERROR;
        public const int FACILITY_INFORMATIONAL = INFO;
        public const int FACILITY_USER = INFO;
        private static bool bInitialized = false;
        public static string getLogPath()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\TorlaTro";
        }

        public static int WriteLine(string message, int level = INFO)
        {
            if (!bInitialized)
            {
                log4net.GlobalContext.Properties["logpath"] = getLogPath();
                log4net.Config.XmlConfigurator.Configure();
                bInitialized = true;
            }
            // Frame 1 is the method that called WriteLine, so a call from DeskewImage logs under
            // ImageProcessing.
            ILog logger = LogManager.GetLogger(new StackTrace().GetFrame(1).GetMethod().DeclaringType);
            switch (level)
            {
                case DEBUG: logger.Debug(message); break;
                case INFO: logger.Info(message); break;
                case ERROR: logger.Error(message); break;
                case WARN: logger.Warn(message); break;
                case FATAL: logger.Fatal(message); break;
                default: System.Console.WriteLine(message); break;
            }
            return 0;
        }

    }
}

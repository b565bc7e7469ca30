/*
 * Holds one process-wide FileLogger and hands it out only after LoggerInit has run, so callers
 * that ask earlier receive null. The first LoggerInit call fixes the file name, and later calls
 * are ignored.
 */
using System;
using System.IO;

namespace DSS.RegCodecFilterTool.Logger
{
    class LogManager
    {
        private static FileLogger logger = new FileLogger();
        private static bool bLoggerInit = false;

        public static void LoggerInit(string outputFileName)
        {
            if (!bLoggerInit)
            {
                if (String.IsNullOrEmpty(outputFileName))
                {
                    // A null or empty name falls back to the default file under the user's
                    // documents folder.
                    outputFileName = GenerateDefaultLogFileName();
                }
                bLoggerInit = logger.Initialize(outputFileName);
            }
        }

        public static ILogger GetLogger()
        {
            if (!bLoggerInit)
            {
                return null;
            }
            return logger;
        }

        /// <summary>
        /// Builds a fixed file name inside a Log folder under the Personal folder and creates the
        /// directory when it is missing. A failed creation is ignored and the path is still
        /// returned, so later writes just fail silently.
        /// </summary>
        internal static string GenerateDefaultLogFileName()
        {
            string fileName = "RegCodecFilterTool.log";

            string dirName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "DSSPlayer", "Log");
            try
            {
                if (!Directory.Exists(dirName)) { Directory.CreateDirectory(dirName); }
            }
            catch (Exception)
            {
            }
            string retName = Path.Combine(dirName, fileName);

            return retName;
        }

    }
}

/*
 * Prints one block of file details per call to the log writer; the diagnosis report calls it once
 * for each module file path.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace DSS.DSSLogger.Diagnosis
{
    internal class FileInformation
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated, leaving only the static
        /// method.
        /// </summary>
        private FileInformation()
        {
        }

        public static void PrintFileInfo(String fileName, ILogWriter writer)
        {
            try
            {
                // A missing file is reported with the full path it was given, while a found file
                // is headed by its bare name only.
                if (File.Exists(fileName) == false)
                {
                    writer.WriteLine("  -- " + fileName + " -- NOT FOUND");
                    return;
                }
                FileInfo info = new FileInfo(fileName);
                writer.WriteLine("  -- " + info.Name + " --");
                writer.WriteLine("    File Size : " + info.Length);
                writer.WriteLine("    Last Modified : " + info.LastWriteTime);
                // FileVersion comes from the file's version resource and prints as empty when
                // absent. Any exception is swallowed, leaving the lines already written in place.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fileName);
                writer.WriteLine("    File Version : " + fileVersionInfo.FileVersion);
            }
            catch
            {
            }
        }
    }
}

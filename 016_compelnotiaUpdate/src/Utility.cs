/*
 * Static helpers for two file jobs: applying an XSL stylesheet to an XML file, and extracting a
 * cabinet archive with the Windows expand.exe tool. Both work only on file paths and throw when
 * they fail: the transform lets XML and XSLT exceptions through, and the extraction throws
 * InvalidOperationException with the tool's error output. The private constructor keeps the class
 * from being instantiated.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Net;
using System.Diagnostics;

namespace com.pelnotia.Update {
    /// <summary>
    /// 공통으로 사용하는 Xml 및 압축파기 등을 할 수 있는 기능들입니다.
    /// </summary>
    public class Utility {
        private Utility() {
        }

        #region Xml Transform
        /// <summary>
        /// Xsl Transform 기능을 수행합니다.
        /// </summary>
        /// <param name="inputFilePath"></param>
        /// <param name="xslFilePath"></param>
        /// <param name="outputFilePath"></param>
        public static void DoXslTransform(string inputFilePath, string xslFilePath, string outputFilePath) {
            XmlTextWriter writer = null;
            try {
                XPathDocument doc = new XPathDocument(inputFilePath);
                // FileMode.Create overwrites any existing output; the output is UTF-8 text
                // indented by four spaces. Closing the writer in the finally block also closes
                // this stream.
                writer = new XmlTextWriter(new FileStream(outputFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite), Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;

                XsltSettings.Default.EnableDocumentFunction = true;

                XslCompiledTransform transform = new XslCompiledTransform();
                // The first argument enables the XSLT document() function and the second disables
                // embedded script blocks; the resolver's default credentials apply when the
                // stylesheet and the documents it loads are fetched.
                XsltSettings settings = new XsltSettings(true, false);
                XmlResolver resolver = new XmlUrlResolver();
                resolver.Credentials = CredentialCache.DefaultCredentials;

                transform.Load(xslFilePath, settings, resolver);
                transform.Transform(doc, writer);
            } finally {
                if (writer != null) {
                    writer.Close();
                }
            }
        }
        #endregion

        #region File Cab Compress/Uncompress
        /// <summary>
        /// 지정된 폴더에 cabFilePath를 해재합니다.
        /// </summary>
        /// <param name="cabFilePath"></param>
        /// <param name="outFolderpath"></param>
        public static void DoUncompress(string cabFilePath, string outFolderpath) {
            // folder create
            DirectoryInfo folder = new DirectoryInfo(outFolderpath);
            if (!folder.Exists) {
                folder.Create();
            }
            // Refresh reloads the cached directory information after Create, so FullName below
            // describes the folder as it now exists.
            folder.Refresh();

            ProcessStartInfo info = new ProcessStartInfo();
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            info.UseShellExecute = false;
            info.FileName = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\expand.exe";
            // -F:* extracts every file in the cabinet; both paths are quoted so that paths
            // containing spaces pass as single arguments.
            info.Arguments = "-F:* \"" + cabFilePath + "\" \"" + folder.FullName + "\"";

            Process process = Process.Start(info);

            // Standard error is read to the end before WaitForExit, so the tool cannot block on a
            // full pipe while this code waits for it to exit.
            StringReader errorReader = new StringReader(process.StandardError.ReadToEnd());
            process.WaitForExit();

            // A nonzero exit code is treated as failure, and all standard-error lines are joined
            // into the exception message; standard output is not captured.
            if(0 != process.ExitCode) {
                StringBuilder errorMsg = new StringBuilder();
                String line = String.Empty;
                while ((line = errorReader.ReadLine()) != null) {
                    errorMsg.AppendLine(line);
                }
                throw new InvalidOperationException(errorMsg.ToString());
            }
        }
        #endregion
    }
}

/*
 * Appends text lines to one log file whose name is set through Initialize, opening and closing the
 * file on every write so no handle is held between calls. The WriteLog variants prefix a local
 * timestamp and a tab, while the WriteString variants write the text as it is. The exception
 * overload collects the message plus indented exception details, following the inner-exception
 * chain, and appends them all in one open. File write failures are ignored.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

namespace DSS.RegCodecFilterTool.Logger
{
    class FileLogger : ILogger
    {
        string outputFileName;
        StreamWriter stream = null;

        internal FileLogger()
        {
        }

        /// <summary>
        /// Only records the file name, without opening or checking the file, so it always returns
        /// true. A bad path shows up only as writes that are silently dropped.
        /// </summary>
        internal bool Initialize(string outputFileName)
        {
            this.outputFileName = outputFileName;
            return true;
        }

        public void WriteString(string message)
        {
            WriteLine(message);
        }

        public void WriteString(string format, params object[] args)
        {
            string message = MessageFormat(format, args);
            WriteLine(message);
        }

        // ILogger
        public void WriteLog(string message)
        {
            WriteLine(AddTime(message));
        }

        public void WriteLog(string format, params object[] args)
        {
            string message = MessageFormat(format, args);
            WriteLine(AddTime(message));
        }
        public void WriteLog(string message, Exception exception)
        {
            ArrayList list = new ArrayList();
            list.Add(AddTime(message));

            // Depth 0 is for the top exception; each inner exception is nested one level deeper.
            int indent = 0;
            ExceptionFormat(list, exception, indent);

            WriteLines(list);
        }

        private void ExceptionFormat(ArrayList list, Exception exception, int indent)
        {

            StringBuilder sb = new StringBuilder();
            // The base indent is 16 spaces plus four per nesting level, so the first inner
            // exception (indent 1) gets 20 spaces.
            sb.Append("                ");
            for (int i = 0; i < indent; i++)
            {
                sb.Append("    ");
            }
            if (exception != null)
            {
                // sb is a StringBuilder, so the string concatenation calls its ToString to insert
                // the indent.
                list.Add(sb + "[Exception:Message] " + exception.Message);
                list.Add(sb + "[Exception:Source] " + exception.Source);
                list.Add(sb + "[Exception:StackTrace] " + exception.StackTrace);
                list.Add(sb + "[Exception:TargetSite.Module] " + exception.TargetSite.Module);
                string declaringTypeString = (exception.TargetSite.DeclaringType != null) ? exception.TargetSite.DeclaringType.FullName : "null";
                list.Add(sb + "[Exception:TargetSite.DeclaringType] " + declaringTypeString);
                list.Add(sb + "[Exception:TargetSite.Name] " + exception.TargetSite.Name);

                // Recursion follows InnerException until it is null, so each exception in the
                // chain adds one more indented block.
                Exception innerException = exception.InnerException;
                if (innerException != null)
                {
                    indent++;
                    ExceptionFormat(list, innerException, indent);
                }
            }
            else
            {
                // A null exception still produces one marker line, so the log shows that the call
                // was made without one.
                list.Add(sb + "[Exception] null");
            }
        }

        private string MessageFormat(string format, params object[] args)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(format, args);
            return sb.ToString();
        }
        private string AddTime(string message)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetDataTime());
            sb.Append("\t");
            sb.Append(message);
            return sb.ToString();
        }

        /// <summary>
        /// Zero-padded fields of 4, 2, 2, 2, 2, 2 and 3 digits give a fixed width, so month 3
        /// becomes 03 and millisecond 7 becomes 007.
        /// </summary>
        private string GetDataTime()
        {
            DateTime dt = System.DateTime.Now;
            return String.Format("{0:d4}/{1:d2}/{2:d2} {3:d2}:{4:d2}:{5:d2}.{6:d3}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
        }



        // stream write.
        internal void WriteLine(string line)
        {
            if (line == null) { return; }

            // The file is reopened in append mode for each line, created if missing, and closed
            // right after. Any exception is discarded, which loses that line.
            try
            {
                stream = File.AppendText(outputFileName);
                stream.WriteLine(line);
                stream.Close();
            }
            catch
            {
            }
        }

        internal void WriteLines(ArrayList list)
        {
            if (list == null){ return; }

            try
            {
                // All lines of one exception entry are written through a single open and close.
                stream = File.AppendText(outputFileName);
                foreach (String line in list)
                {
                    stream.WriteLine(line);
                }
                stream.Close();
            }
            catch
            {
            }
        }

    }
}

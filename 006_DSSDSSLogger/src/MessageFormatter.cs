/*
 * Builds the text lines the loggers write: a local timestamp, then the bracketed level, class and
 * method, tab-separated, then the message. The exception variant returns a list whose first line
 * is the plain message; further lines describe the exception and, recursively, each inner
 * exception at a deeper indent.
 */
using System;
using System.Text;
using System.Collections;

namespace DSS.DSSLogger
{
	internal class MessageFormatter
	{
		internal static string MessageFormat(
			string level, string className, string methodName, string message)
		{
			StringBuilder writeMessage = new StringBuilder();

			writeMessage.Append(GetDataTime());
			// Line layout: yyyy/MM/dd, tab, HH:mm:ss.fff, tab, [LEVEL], tab, class, tab, method,
			// tab, message.
			writeMessage.AppendFormat("[{0}]\t{1}\t{2}\t",
				level, className, methodName);
			writeMessage.Append(message);
			return writeMessage.ToString();
		}

		internal static string MessageFormat(string level, string className, string methodName, 
			string format, params object[] args)
		{
			StringBuilder writeMessage = new StringBuilder();

			writeMessage.Append(GetDataTime());
			writeMessage.AppendFormat("[{0}]\t{1}\t{2}\t",
				level, className, methodName);
			
			// With a null format the arguments are joined, each followed by a space: args a and b
			// give "a b ".
			if(format != null)
			{
				writeMessage.AppendFormat(format, args);
			}
			else
			{
				foreach(string arg in args)
				{
					writeMessage.AppendFormat("{0} ", arg);
				}
			}
			return writeMessage.ToString();
		}

		internal static ArrayList MessageFormat(
			string level, string className, string methodName, string message, 
			Exception exception)
		{
			ArrayList writeMessages = new ArrayList();

			// Add Message
			writeMessages.Add(
				MessageFormat(level, className, methodName, message));

			// Add Exception
			int indent = 0;
			ExceptionFormat(writeMessages, exception, indent);
			return writeMessages;
		}

		internal static void ExceptionFormat(ArrayList list, Exception exception, 
			int indent)
		{
			// Detail lines start with five tabs plus four spaces per nesting level, so the first
			// inner exception gets five tabs and four spaces.
			StringBuilder space = new StringBuilder();
			space.Append("\t\t\t\t\t");
			for(int i = 0; i < indent; i++)
			{
				space.Append("    ");
			}

			if(exception != null)
			{
				list.Add(space + "[Exception:Message] " + exception.Message);
				list.Add(space + "[Exception:Source] " + exception.Source);
				list.Add(space + "[Exception:StackTrace] " + exception.StackTrace);

				
				// Mono leaves TargetSite null for some exceptions (e.g. EntryPointNotFoundException from
				// a native call); "null" is written then instead of throwing while logging.
				System.Reflection.MethodBase targetSite = exception.TargetSite;
				list.Add(space + "[Exception:TargetSite.Module] " 
					+ (targetSite != null ? targetSite.Module.ToString() : "null"));

				string typeName = (targetSite != null && targetSite.DeclaringType != null)
					? targetSite.DeclaringType.FullName : "null";
				
				list.Add(space + "[Exception:TargetSite.DeclaringType] " 
					+ typeName);
				list.Add(space + "[Exception:TargetSite.Name] " 
					+ (targetSite != null ? targetSite.Name : "null"));
				
				Exception innerException = exception.InnerException;
				if(innerException != null)
				{
					// Recurses once per inner exception, one level deeper each time.
					ExceptionFormat(list, innerException, ++indent);
				}
			}
			else
			{
				// A null exception still yields one detail line after the message line.
				list.Add(space + "[Exception] null");
			}				
		}

		private static string GetDataTime()
		{
			// Local time with 24-hour hours and three-digit milliseconds, every field zero-padded.
			DateTime	dt = DateTime.Now;
			string		str;
			str = String.Format("{0:d4}/{1:d2}/{2:d2}\t{3:d2}:{4:d2}:{5:d2}.{6:d3}\t",
				dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
			return str;
		}
	}
}

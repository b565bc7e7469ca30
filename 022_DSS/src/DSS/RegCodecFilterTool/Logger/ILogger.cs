/*
 * Logging contract: in FileLogger the WriteLog variants add a timestamp, WriteString variants
 * write raw text, and the format overloads use composite formatting.
 */
using System;

namespace DSS.RegCodecFilterTool.Logger
{
    public interface ILogger
    {
        void WriteLog(string message);
        void WriteLog(string format, params object[] args);
        void WriteLog(string message, Exception exception);

        void WriteString(string message);
        void WriteString(string format, params object[] args);
    }
}

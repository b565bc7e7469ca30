/*
 * Converts between a "Process/Status" text such as "Recording/Pending" and a pair of
 * DictationProcess and DictationStatus values. GetString turns a pair into text through
 * GetProcessString and GetStatusString, and GetValue splits text on '/' and maps the parts back
 * through GetProcessValue and GetStatusValue. Text that matches no known word maps to NONE, and
 * NONE is written as "Unknown", so "Unknown/Unknown" and unrecognised text both read back as
 * NONE/NONE. Both directions share the word tables in the static fields, so changing one word
 * changes both what is written and what is read.
 */
#region Using Directives

using System;
using System.Text;

#endregion Using Directives

namespace DSS.UtilityLib
{
    public class ProcessStatusString
    {

        #region private member
        /// <summary>
        /// Process words; each must stay distinct from the others, because GetProcessValue takes
        /// the first field that matches exactly.
        /// </summary>
        private static string cPORCESS_UNKNOWN = "Unknown";
        private static string cPORCESS_RECORDING = "Recording";
        private static string cPORCESS_PLAYBACK = "Playback";
        private static string cPORCESS_EXPORT = "Export";
        private static string cPORCESS_TRANSCRIPTION = "Transcription";
        private static string cPORCESS_VOICERECOGNITION = "VoiceRecognition";
        private static string cPORCESS_ARCHIVING = "Archiving";
        private static string cPORCESS_SENDING = "Sending";
        private static string cPORCESS_DELETE = "Delete";

        /// <summary>
        /// Status words, used the same way as the process words; "Inprogress" is matched only with
        /// this exact casing.
        /// </summary>
        private static string cSTATUS_UNKNOWN = "Unknown";
        private static string cSTATUS_PENDING = "Pending";
        private static string cSTATUS_INPROGRESS = "Inprogress";
        private static string cSTATUS_INTERRUPTED = "Interrupted";
        private static string cSTATUS_FINISHED = "Finished";
        private static string cSTATUS_WAITING = "Waiting";
        private static string cSTATUS_FAILED = "Failed";
        #endregion private member

        public ProcessStatusString()
        {

        }


        /// <summary>
        /// Matches with ordinal, case-sensitive string equality, so "recording" or " Recording"
        /// falls through to the final branch and gives NONE, as does "Unknown".
        /// </summary>
        private static DictationProcess GetProcessValue(string value)
        {
            DictationProcess process = DictationProcess.NONE;
            if (value == cPORCESS_UNKNOWN)
            {
                process = DictationProcess.NONE;
            }
            else if (value == cPORCESS_RECORDING)
            {
                process = DictationProcess.RECORDING;
            }
            else if (value == cPORCESS_PLAYBACK)
            {
                process = DictationProcess.PLAYBACK;
            }
            else if (value == cPORCESS_EXPORT)
            {
                process = DictationProcess.EXPORT;
            }
            else if (value == cPORCESS_TRANSCRIPTION)
            {
                process = DictationProcess.TRANSCRIPTION;
            }
            else if (value == cPORCESS_VOICERECOGNITION)
            {
                process = DictationProcess.VOICERECOGNITION;
            }
            else if (value == cPORCESS_ARCHIVING)
            {
                process = DictationProcess.ARCHIVING;
            }
            else if (value == cPORCESS_SENDING)
            {
                process = DictationProcess.SENDING;
            }
            else if (value == cPORCESS_DELETE)
            {
                process = DictationProcess.DELETE;
            }
            else
            {
                process = DictationProcess.NONE;
            }

            return process;
        }

        /// <summary>
        /// Matches the same way as GetProcessValue: only exact text counts, and anything else,
        /// including "Unknown", yields NONE.
        /// </summary>
        private static DictationStatus GetStatusValue(string value)
        {
            DictationStatus status = DictationStatus.NONE;
            if (value == cSTATUS_UNKNOWN)
            {
                status = DictationStatus.NONE;
            }
            else if (value == cSTATUS_PENDING)
            {
                status = DictationStatus.PENDING;
            }
            else if (value == cSTATUS_INPROGRESS)
            {
                status = DictationStatus.INPROGRESS;
            }
            else if (value == cSTATUS_INTERRUPTED)
            {
                status = DictationStatus.INTERRUPTED;
            }
            else if (value == cSTATUS_FINISHED)
            {
                status = DictationStatus.FINISHED;
            }
            else if (value == cSTATUS_WAITING)
            {
                status = DictationStatus.WAITING;
            }
            else if (value == cSTATUS_FAILED)
            {
                status = DictationStatus.FAILED;
            }
            else
            {
                status = DictationStatus.NONE;
            }

            return status;
        }

        /// <summary>
        /// When Split returns, both out values are assigned; a null value throws from Split before
        /// either is set.
        /// </summary>
        public static void GetValue(string value, out DictationProcess process, out DictationStatus status)
        {
            string[] dataArray = value.Split('/');

            // Text without a '/' gives a single part, so "Recording" alone yields NONE for both.
            // Parts after the second are ignored, so "Sending/Failed/x" gives SENDING and FAILED.
            if (dataArray.Length < 2)
            {
                process = DictationProcess.NONE;
                status = DictationStatus.NONE;
                return;
            }
            process = GetProcessValue(dataArray[0]);
            status = GetStatusValue(dataArray[1]);
        }




        /// <summary>
        /// A process value with no case here keeps the "Unknown" default, which GetProcessValue
        /// reads back as NONE.
        /// </summary>
        private static string GetProcessString(DictationProcess process)
        {
            string ret = cPORCESS_UNKNOWN;
            switch (process)
            {
                case DictationProcess.NONE:
                    ret = cPORCESS_UNKNOWN;
                    break;
                case DictationProcess.RECORDING:
                    ret = cPORCESS_RECORDING;
                    break;
                case DictationProcess.PLAYBACK:
                    ret = cPORCESS_PLAYBACK;
                    break;
                case DictationProcess.EXPORT:
                    ret = cPORCESS_EXPORT;
                    break;
                case DictationProcess.TRANSCRIPTION:
                    ret = cPORCESS_TRANSCRIPTION;
                    break;
                case DictationProcess.VOICERECOGNITION:
                    ret = cPORCESS_VOICERECOGNITION;
                    break;
                case DictationProcess.ARCHIVING:
                    ret = cPORCESS_ARCHIVING;
                    break;
                case DictationProcess.SENDING:
                    ret = cPORCESS_SENDING;
                    break;
                case DictationProcess.DELETE:
                    ret = cPORCESS_DELETE;
                    break;
            }
            return ret;
        }


        /// <summary>
        /// As in GetProcessString, a status value with no case is written as "Unknown".
        /// </summary>
        private static string GetStatusString(DictationStatus status)
        {
            string ret = cSTATUS_UNKNOWN;
            switch (status)
            {
                case DictationStatus.NONE:
                    ret = cSTATUS_UNKNOWN;
                    break;
                case DictationStatus.PENDING:
                    ret = cSTATUS_PENDING;
                    break;
                case DictationStatus.INPROGRESS:
                    ret = cSTATUS_INPROGRESS;
                    break;
                case DictationStatus.INTERRUPTED:
                    ret = cSTATUS_INTERRUPTED;
                    break;
                case DictationStatus.FINISHED:
                    ret = cSTATUS_FINISHED;
                    break;
                case DictationStatus.WAITING:
                    ret = cSTATUS_WAITING;
                    break;
                case DictationStatus.FAILED:
                    ret = cSTATUS_FAILED;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// The '/' written here is the separator GetValue splits on. For example, RECORDING and
        /// PENDING give "Recording/Pending", which GetValue turns back into the same pair.
        /// </summary>
        public static string GetString(DictationProcess process, DictationStatus status)
        {
            string proStr = GetProcessString(process);
            string statusStr = GetStatusString(status);

            StringBuilder sb = new StringBuilder();
            sb.Append(proStr);
            sb.Append(@"/");
            sb.Append(statusStr);

            return sb.ToString();
        }
    }
}

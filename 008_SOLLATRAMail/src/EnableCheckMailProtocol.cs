/*
 * Reports whether a mail protocol can be used on this machine. MAPI is checked through
 * TorleVikOutlookLog.IsEnableMapi and MAPIEX through IsEnableExchange, both with a file logger.
 * Every other type gives false. An exception from either check is logged twice at error level,
 * once with the exception, and also gives false, so callers only ever get a bool.
 */
using System;
using System.Security;

using DSS.DSSLogger;

using DSS.Mail.Mapi;

namespace DSS.Mail
{
    public class EnableCheckMailProtocol
    {
        public static bool IsEnableProtocol(EnumMailType eType)
        {
            bool bRes = false;
            IDssLog logger = LogManager.GetFileLogger(ComponentType.MAIN_FORM);

            logger.Info(typeof(EnableCheckMailProtocol).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "start");
            try
            {
                switch (eType)
                {
                    case EnumMailType.MAPI:
                        bRes = TorleVikOutlookLog.IsEnableMapi(logger);
                        break;
                    case EnumMailType.MAPIEX:
                        bRes = TorleVikOutlookLog.IsEnableExchange(logger);
                        break;
                    // SMTP, POP, IMAP, NOTES, GROUPWISE and NONE all come here without any check.
                    default:
                        bRes = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(typeof(EnableCheckMailProtocol).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "fatal");
                logger.Error(typeof(EnableCheckMailProtocol).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "fatal", ex);
                bRes = false;
            }
            return bRes;
        }
    }
}

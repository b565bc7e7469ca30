/*
 * Maps between a position in a four-entry protocol list, the protocol strings defined on
 * FtpConnect, and a default port string. The enum values follow the order of selectListProtocol,
 * so an index read from that list can go straight to GetStandardPort or GetFtpProtocolType, and
 * GetSelectedIndex turns a stored protocol string back into that index. GetDefaultFtpProtocol
 * picks a protocol from a port and an SSL flag when no protocol string is at hand. An out-of-range
 * index gives an empty string, and an unknown protocol string gives the FTP index.
 */
using System;

namespace DSS.FTP
{
    public static class FtpGuiSupport
    {
        /// <summary>
        /// Ports are kept as strings, and GetDefaultFtpProtocol compares a port with the FTPS value
        /// by exact text.
        /// </summary>
        public static string cSTANDARDPORTNOFORFTP = "21";
        public static string cSTANDARDPORTNOFORFTPS = "990";
        public static string cSTANDARDPORTNOFORSFTP = "22";
        /// <summary>
        /// Each value is a position in selectListProtocol; Count is the number of protocols (4),
        /// not a protocol, and GetFtpProtocolType uses it as the upper bound.
        /// </summary>
        public enum cmbValueProtocol
        {
            cmbValueProtocolFtp = 0,
            cmbValueProtocolFtpS = 1,
            cmbValueProtocolFtpES = 2,
            cmbValueProtocolSftp = 3,
            Count,
        }
        /// <summary>
        /// Must stay in the same order as cmbValueProtocol, since entry i of this array is read as
        /// enum value i.
        /// </summary>
        public static string[] selectListProtocol = new string[] { "FTP", "FTPS(over Implicit SSL)", "FTPS(over Explicit SSL)", "SFTP" };
        /// <summary>
        /// Both FTPS variants, implicit (1) and explicit (2), give "990". An index outside 0 to 3,
        /// such as -1 for no selection, falls to default and returns the empty string.
        /// </summary>
        public static string GetStandardPort(int selectedIndex)
        {
            string standardPort = "";

            switch (selectedIndex)
            {
                case (int)cmbValueProtocol.cmbValueProtocolFtp:
                    standardPort = cSTANDARDPORTNOFORFTP;
                    break;
                case (int)cmbValueProtocol.cmbValueProtocolFtpS:
                    standardPort = cSTANDARDPORTNOFORFTPS;
                    break;
                case (int)cmbValueProtocol.cmbValueProtocolFtpES:
                    standardPort = cSTANDARDPORTNOFORFTPS;
                    break;
                case (int)cmbValueProtocol.cmbValueProtocolSftp:
                    standardPort = cSTANDARDPORTNOFORSFTP;
                    break;
                default:
                    break;
            }
            return standardPort;
        }

        public static string GetFtpProtocolType(int selectedIndex)
        {
            string protocol = "";
            // With Count at 4, only 0 to 3 reach the switch, and anything else returns the empty
            // string.
            if (0 <= selectedIndex && selectedIndex < (int)cmbValueProtocol.Count)
            {
                switch (selectedIndex)
                {
                    case (int)cmbValueProtocol.cmbValueProtocolFtp:
                        protocol = FtpConnect.FtpProtocolTypeFtp;
                        break;
                    case (int)cmbValueProtocol.cmbValueProtocolFtpS:
                        protocol = FtpConnect.FtpProtocolTypeFtpS;
                        break;
                    case (int)cmbValueProtocol.cmbValueProtocolFtpES:
                        protocol = FtpConnect.FtpProtocolTypeFtpES;
                        break;
                    case (int)cmbValueProtocol.cmbValueProtocolSftp:
                        protocol = FtpConnect.FtpProtocolTypeSFtp;
                        break;
                    default:
                        break;
                }
            }
            return protocol;
        }
        /// <summary>
        /// A null or unrecognised value gives index 0, the same as "FTP", so the list falls back to
        /// plain FTP.
        /// </summary>
        public static int GetSelectedIndex(string value)
        {
            int selectedIndex = (int)cmbValueProtocol.cmbValueProtocolFtp;
            // The string comparison is exact and case-sensitive, so "ftps" matches nothing and
            // yields index 0.
            if ( value == FtpConnect.FtpProtocolTypeFtp )
            {
                selectedIndex = (int)cmbValueProtocol.cmbValueProtocolFtp;
            }
            else if ( value == FtpConnect.FtpProtocolTypeFtpS )
            {
                selectedIndex = (int)cmbValueProtocol.cmbValueProtocolFtpS;
            }
            else if ( value == FtpConnect.FtpProtocolTypeFtpES )
            {
                selectedIndex = (int)cmbValueProtocol.cmbValueProtocolFtpES;
            }
            else if ( value == FtpConnect.FtpProtocolTypeSFtp )
            {
                selectedIndex = (int)cmbValueProtocol.cmbValueProtocolSftp;
            }
            return selectedIndex;
        }
        /// <summary>
        /// Without sslFlag the result is FTP whatever the port. With sslFlag, an exact string match
        /// of "990", the implicit SSL port, gives FTPS, and any other string, such as "0990" or
        /// "21", gives FTPES.
        /// </summary>
        public static string GetDefaultFtpProtocol(string port, bool sslFlag)
        {
            string protocol = FtpConnect.FtpProtocolTypeFtp;
            {
                if ( sslFlag )
                {
                    if ( port == cSTANDARDPORTNOFORFTPS)
                    {
                        protocol = FtpConnect.FtpProtocolTypeFtpS;                        
                    }
                    else
                    {
                        protocol = FtpConnect.FtpProtocolTypeFtpES;
                    }
                }
            }
            return protocol;
        }
    }
}

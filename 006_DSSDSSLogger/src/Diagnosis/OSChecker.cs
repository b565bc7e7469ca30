/*
 * Builds a one-line, readable Windows description from native version data. GetOperatingSystemInfo
 * calls GetVersionEx into the OSVERSIONINFOEX layout declared here and maps platform, major and
 * minor version, suite mask and product type to a name. For NT 6.x it then adds the edition
 * reported by GetProductInfo, and it appends an architecture tag from GetNativeSystemInfo. The
 * result ends with the raw platform, version, build and service-pack text. The class holds no
 * state, so each call queries the system anew.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace DSS.DSSLogger.Diagnosis
{
    /// <summary>
    /// This class is used to check OS version.
    /// </summary>
    internal class OSChecker
    {
        // Constants
        public const short OSVERSIONINFOEX_SIZE = 156;
        /// <summary>
        /// Byte sizes matching the struct below: five 4-byte ints plus the 128-char ANSI buffer
        /// give 148, and the three shorts and two bytes after it add 8 more for 156. The smaller
        /// size is used for the retry when the call with the larger one fails.
        /// </summary>
        public const short OSVERSIONINFO_SIZE = 148;

        /// <summary>
        /// dwPlatformId values; 1 selects the Windows 95/98/Me branch and 2 the NT branch, while 0
        /// or any other value leaves the name as Unknown Windows.
        /// </summary>
        public const byte VER_PLATFORM_WIN32s = 0;
        public const byte VER_PLATFORM_WIN32_WINDOWS = 1;
        public const byte VER_PLATFORM_WIN32_NT = 2;

        /// <summary>
        /// Bits tested in wSuiteMask to pick the Windows 2000, XP and Server 2003 edition names.
        /// </summary>
        public const short VER_SUITE_PERSONAL = 0x00000200;
        public const short VER_SUITE_DATACENTER = 0x00000080;
        public const short VER_SUITE_ENTERPRISE = 0x00000002;
        public const short VER_SUITE_BLADE = 0x00000400;

        /// <summary>
        /// wProductType values; only VER_NT_WORKSTATION is compared, so domain controllers and
        /// servers both take the server naming.
        /// </summary>
        public const byte VER_NT_WORKSTATION = 1;
        public const byte VER_NT_DOMAIN_CONTROLLER = 2;
        public const byte VER_NT_SERVER = 3;

        /// <summary>
        /// Product type codes returned by GetProductInfo. The switch in GetOperatingSystemInfo
        /// groups several of them under one edition name, and any code it does not list prints as
        /// Unknown Edition.
        /// </summary>
        public const uint PRODUCT_UNDEFINED = 0x00000000;
        public const uint PRODUCT_ULTIMATE = 0x00000001;
        public const uint PRODUCT_HOME_BASIC = 0x00000002;
        public const uint PRODUCT_HOME_PREMIUM = 0x00000003;
        public const uint PRODUCT_ENTERPRISE = 0x00000004;
        public const uint PRODUCT_HOME_BASIC_N = 0x00000005;
        public const uint PRODUCT_BUSINESS = 0x00000006;
        public const uint PRODUCT_STANDARD_SERVER = 0x00000007;
        public const uint PRODUCT_DATACENTER_SERVER = 0x00000008;
        public const uint PRODUCT_SMALLBUSINESS_SERVER = 0x00000009;
        public const uint PRODUCT_ENTERPRISE_SERVER = 0x0000000A;
        public const uint PRODUCT_STARTER = 0x0000000B;
        public const uint PRODUCT_DATACENTER_SERVER_CORE = 0x0000000C;
        public const uint PRODUCT_STANDARD_SERVER_CORE = 0x0000000D;
        public const uint PRODUCT_ENTERPRISE_SERVER_CORE = 0x0000000E;
        public const uint PRODUCT_ENTERPRISE_SERVER_IA64 = 0x0000000F;
        public const uint PRODUCT_BUSINESS_N = 0x00000010;
        public const uint PRODUCT_WEB_SERVER = 0x00000011;
        public const uint PRODUCT_CLUSTER_SERVER = 0x00000012;
        public const uint PRODUCT_HOME_SERVER = 0x00000013;
        public const uint PRODUCT_STORAGE_EXPRESS_SERVER = 0x00000014;
        public const uint PRODUCT_STORAGE_STANDARD_SERVER = 0x00000015;
        public const uint PRODUCT_STORAGE_WORKGROUP_SERVER = 0x00000016;
        public const uint PRODUCT_STORAGE_ENTERPRISE_SERVER = 0x00000017;
        public const uint PRODUCT_SERVER_FOR_SMALLBUSINESS = 0x00000018;
        public const uint PRODUCT_SMALLBUSINESS_SERVER_PREMIUM = 0x00000019;
        public const uint PRODUCT_HOME_PREMIUM_N = 0x0000001A;
        public const uint PRODUCT_ENTERPRISE_N = 0x0000001B;
        public const uint PRODUCT_ULTIMATE_N = 0x0000001C;
        public const uint PRODUCT_WEB_SERVER_CORE = 0x0000001D;
        public const uint PRODUCT_MEDIUMBUSINESS_SERVER_MANAGEMENT = 0x0000001E;
        public const uint PRODUCT_MEDIUMBUSINESS_SERVER_SECURITY = 0x0000001F;
        public const uint PRODUCT_MEDIUMBUSINESS_SERVER_MESSAGING = 0x00000020;
        public const uint PRODUCT_SMALLBUSINESS_SERVER_PRIME = 0x00000021;
        public const uint PRODUCT_HOME_PREMIUM_SERVER = 0x00000022;
        public const uint PRODUCT_SERVER_FOR_SMALLBUSINESS_V = 0x00000023;
        public const uint PRODUCT_STANDARD_SERVER_V = 0x00000024;
        public const uint PRODUCT_DATACENTER_SERVER_V = 0x00000025;
        public const uint PRODUCT_ENTERPRISE_SERVER_V = 0x00000026;
        public const uint PRODUCT_DATACENTER_SERVER_CORE_V = 0x00000027;
        public const uint PRODUCT_STANDARD_SERVER_CORE_V = 0x00000028;
        public const uint PRODUCT_ENTERPRISE_SERVER_CORE_V = 0x00000029;
        public const uint PRODUCT_HYPERV = 0x0000002A;
        public const uint PRODUCT_STORAGE_EXPRESS_SERVER_CORE = 0x0000002B;
        public const uint PRODUCT_STORAGE_STANDARD_SERVER_CORE = 0x0000002C;
        public const uint PRODUCT_STORAGE_WORKGROUP_SERVER_CORE = 0x0000002D;
        public const uint PRODUCT_STORAGE_ENTERPRISE_SERVER_CORE = 0x0000002E;
        public const uint PRODUCT_STARTER_N = 0x0000002F;
        public const uint PRODUCT_PROFESSIONAL = 0x00000030;
        public const uint PRODUCT_PROFESSIONAL_N = 0x00000031;
        public const uint PRODUCT_SB_SOLUTION_SERVER = 0x00000032;
        public const uint PRODUCT_SERVER_FOR_SB_SOLUTIONS = 0x00000033;
        public const uint PRODUCT_STANDARD_SERVER_SOLUTIONS = 0x00000034;
        public const uint PRODUCT_STANDARD_SERVER_SOLUTIONS_CORE = 0x00000035;
        public const uint PRODUCT_SB_SOLUTION_SERVER_EM = 0x00000036;
        public const uint PRODUCT_SERVER_FOR_SB_SOLUTIONS_EM = 0x00000037;
        public const uint PRODUCT_SOLUTION_EMBEDDEDSERVER = 0x00000038;
        public const uint PRODUCT_SOLUTION_EMBEDDEDSERVER_CORE = 0x00000039;
        public const uint PRODUCT_SMALLBUSINESS_SERVER_PREMIUM_CORE = 0x0000003F;
        public const uint PRODUCT_ESSENTIALBUSINESS_SERVER_MGMT = 0x0000003B;
        public const uint PRODUCT_ESSENTIALBUSINESS_SERVER_ADDL = 0x0000003C;
        public const uint PRODUCT_ESSENTIALBUSINESS_SERVER_MGMTSVC = 0x0000003D;
        public const uint PRODUCT_ESSENTIALBUSINESS_SERVER_ADDLSVC = 0x0000003E;
        public const uint PRODUCT_CLUSTER_SERVER_V = 0x00000040;
        public const uint PRODUCT_EMBEDDED = 0x00000041;
        public const uint PRODUCT_UNLICENSED = 0xABCDABCD;


        /// <summary>
        /// Processor architecture values from GetNativeSystemInfo; AMD64, INTEL and IA64 each add a
        /// suffix, and any other value adds nothing.
        /// </summary>
        internal const UInt16 PROCESSOR_ARCHITECTURE_INTEL = 0;
        internal const UInt16 PROCESSOR_ARCHITECTURE_IA64 = 6;
        internal const UInt16 PROCESSOR_ARCHITECTURE_AMD64 = 9;
        internal const UInt16 PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

        // Functions

        [DllImport("kernel32.dll", EntryPoint = "GetVersionExA", CharSet = CharSet.Ansi)]
        public static extern int GetVersionEx(ref OSVERSIONINFOEX o);
        /// <summary>
        /// Reports the edition code for the given OS and service-pack version. It is called only in
        /// the major-version-6 branch, and when it returns false no edition text is added.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern bool GetProductInfo(
            int dwOSMajorVersion, int dwOSMinorVersion,
            int dwSpMajorVersion, int dwSpMinorVersion,
            out UInt32 pdwReturnedProductType);

        /// <summary>
        /// Reports the machine's native architecture rather than that of the calling process, so a
        /// 32-bit process on 64-bit Windows still sees AMD64.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// The OSVERSIONINFO structure contains operating system version information.
        /// The information includes major and minor version numbers, a build number, 
        /// a platform identifier, and information about product suites and the latest 
        /// Service Pack installed on the system.
        /// </summary>
        public struct OSVERSIONINFOEX
        {
            /// <summary>
            /// Must hold the struct's byte size before GetVersionEx is called, since the API uses
            /// it to decide how many fields to fill.
            /// </summary>
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            /// <summary>
            /// Marshaled as an inline 128-character buffer, matching the fixed array in the native
            /// struct; its text is appended as-is at the end of the result.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public short wServicePackMajor;
            public short wServicePackMinor;
            /// <summary>
            /// Suite bits as a 16-bit value; the edition checks AND it with the VER_SUITE_*
            /// constants.
            /// </summary>
            public short wSuiteMask;
            /// <summary>
            /// One byte holding a VER_NT_* value, followed by one reserved byte to complete the
            /// 156-byte layout.
            /// </summary>
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// Managed mirror of the native SYSTEM_INFO; the IntPtr fields take the pointer size of the
        /// running process, so the layout matches in both 32- and 64-bit builds.
        /// </summary>
        public struct SYSTEM_INFO
        {
            public ushort processorArchitecture;
            /// <summary>
            /// Padding that keeps processorArchitecture in the first two bytes and pageSize at
            /// offset 4.
            /// </summary>
            ushort reserved;
            public uint pageSize;
            public IntPtr minimumApplicationAddress;
            public IntPtr maximumApplicationAddress;
            public IntPtr activeProcessorMask;
            public uint numberOfProcessors;
            public uint processorType;
            public uint allocationGranularity;
            public ushort processorLevel;
            public ushort processorRevision;
        }

        /// <summary>
        /// No instances: every member is static or a constant.
        /// </summary>
        private OSChecker()
        {
        }

        /// <summary>
        /// Returns the description. For example, version 6.1 on a workstation with
        /// PRODUCT_PROFESSIONAL, AMD64, build 7601 and CSD "Service Pack 1" gives "Windows 7
        /// Professional Edition(x64) (Platform Win32NT Version 6.1 Build 7601) Service Pack 1".
        /// </summary>
        internal static string GetOperatingSystemInfo()
        {
            OSChecker.OSVERSIONINFOEX osVersionInfo = new OSChecker.OSVERSIONINFOEX();
            osVersionInfo.dwOSVersionInfoSize = OSChecker.OSVERSIONINFOEX_SIZE;
            // A zero return means the extended request failed, so the call is repeated with the
            // basic size, which fills only the fields up to szCSDVersion and leaves the
            // service-pack, suite and product fields at zero.
            int ret = OSChecker.GetVersionEx(ref osVersionInfo);
            if (ret == 0)
            {
                osVersionInfo.dwOSVersionInfoSize = OSChecker.OSVERSIONINFO_SIZE;
                OSChecker.GetVersionEx(ref osVersionInfo);
            }


            // Default name, kept for any platform or version the branches below do not recognize,
            // for example an NT major version above 6.
            string os = "Unknown Windows";
            SYSTEM_INFO si = new SYSTEM_INFO();
            // Native system info is queried only from version 5.1 up; otherwise si stays zeroed.
            // The same condition guards the suffix below, so the zero architecture value, which
            // equals PROCESSOR_ARCHITECTURE_INTEL, is never turned into an (x86) tag.
            if ((osVersionInfo.dwMajorVersion > 5) ||
                (osVersionInfo.dwMajorVersion == 5 && osVersionInfo.dwMinorVersion >= 1))
            {
                OSChecker.GetNativeSystemInfo(ref si);
            }
            if (osVersionInfo.dwPlatformId == OSChecker.VER_PLATFORM_WIN32_WINDOWS)
            {
                if (osVersionInfo.dwMajorVersion == 4)
                {
                    switch (osVersionInfo.dwMinorVersion)
                    {
                        case 0:
                            os = "Windows 95";
                            break;
                        case 10:
                            // Minor version 10 is split on the CSD text: after spaces are removed
                            // it must be exactly "A" to report Second Edition, so " A " matches
                            // but "B" does not.
                            if (osVersionInfo.szCSDVersion.Length > 0 && osVersionInfo.szCSDVersion.Replace(" ", "") == "A")
                            {
                                os = "Windows 98 Second Edition";
                            }
                            else
                            {
                                os = "Windows 98";
                            }
                            break;
                        case 90:
                            os = "Windows Me";
                            break;
                    }
                }
            }
            else if (osVersionInfo.dwPlatformId == OSChecker.VER_PLATFORM_WIN32_NT)
            {
                // NT 4 gets no edition and no architecture tag, since the suffix check starts at
                // 5.1.
                if (osVersionInfo.dwMajorVersion == 4)
                {
                    os = "Windows NT 4.0";
                }
                else if (osVersionInfo.dwMajorVersion == 5)
                {
                    switch (osVersionInfo.dwMinorVersion)
                    {
                        case 0:
                            os = "Windows 2000"; 
                            // Datacenter is tested before Enterprise, so a mask with both bits
                            // reports Datacenter Server; with neither bit set, the plain name
                            // stays.
                            if ((osVersionInfo.wSuiteMask & OSChecker.VER_SUITE_DATACENTER) == OSChecker.VER_SUITE_DATACENTER)
                            {
                                os += " Datacenter Server";
                            }
                            else if ((osVersionInfo.wSuiteMask & OSChecker.VER_SUITE_ENTERPRISE) == OSChecker.VER_SUITE_ENTERPRISE)
                            {
                                os += " Advanced Server";
                            }
                            break;

                        case 1:
                            os = "Windows XP";
                            // The personal bit alone decides Home versus Professional; any mask
                            // without it reads as Professional.
                            if ((osVersionInfo.wSuiteMask & OSChecker.VER_SUITE_PERSONAL) == OSChecker.VER_SUITE_PERSONAL)
                            {
                                os += " Home Edition";
                            }
                            else
                            {
                                os += " Professional";
                            }
                            break;

                        case 2:
                            if (osVersionInfo.wProductType == OSChecker.VER_NT_WORKSTATION)
                            {
                                // The system is running the 64-bit version of Windows XP
                                os = "Windows XP Professional";
                            }
                            else
                            {
                                // The system is running the 32-bit version of Windows Server 2003, 
                                // the 64-bit version of Windows Server 2003, or the 32-bit or 64-bit 
                                // version of Windows Server 2003 R2.
                                os = "Windows Server 2003";

                                // Suite checks run in the order Datacenter, Enterprise, Blade, and
                                // any mask matching none of them is labelled Standard Edition.
                                if ((osVersionInfo.wSuiteMask & OSChecker.VER_SUITE_DATACENTER) == OSChecker.VER_SUITE_DATACENTER)
                                {
                                    os += " Datacenter Edition";
                                }
                                else if ((osVersionInfo.wSuiteMask & OSChecker.VER_SUITE_ENTERPRISE) == OSChecker.VER_SUITE_ENTERPRISE)
                                {
                                    os += " Enterprise Edition";
                                }
                                else if ((osVersionInfo.wSuiteMask & OSChecker.VER_SUITE_BLADE) == OSChecker.VER_SUITE_BLADE)
                                {
                                    os += " Web Edition";
                                }
                                else
                                {
                                    os += " Standard Edition";
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (osVersionInfo.dwMajorVersion == 6)
                {
                    // Version 6 splits on product type: workstation names come from the minor
                    // version, while every other product type takes the Windows Server naming.
                    if (osVersionInfo.wProductType == VER_NT_WORKSTATION)
                    {
                        switch (osVersionInfo.dwMinorVersion)
                        {
                            case 0:
                                os = "Windows Vista";
                                break;
                            case 1:
                                os = "Windows 7";
                                break;
                            case 2:
                                os = "Windows 8";
                                break;
                            default:
                                os = "Windows NT 6.x(unknown)";
                                break;
                        }
                    }
                    else
                    {
                        // Windows Server
                        os = "Windows Server ";
                        // An unknown minor version keeps the "Windows Server " prefix and adds
                        // 6.x(unknown).
                        switch (osVersionInfo.dwMinorVersion)
                        {
                            case 0:
                                // Windows Server 2008
                                os += "2008";
                                break;
                            case 1:
                                // Windows Server 2008 R2
                                os += "2008 R2";
                                break;
                            case 2:
                                // Windows Server 2012
                                os += "2012";
                                break;
                            default:
                                os += "6.x(unknown)";
                                break;
                        }
                    }
                    // The service-pack numbers passed to GetProductInfo come from the struct and
                    // are zero when only the basic size was filled.
                    UInt32 pdwReturnedProductType = 0;
                    if (GetProductInfo(osVersionInfo.dwMajorVersion, osVersionInfo.dwMinorVersion, osVersionInfo.wServicePackMajor, osVersionInfo.wServicePackMinor, out pdwReturnedProductType))
                    {
                        // Each edition text is appended after the name built above; for example,
                        // Windows Server 2008 with PRODUCT_DATACENTER_SERVER_CORE gives "Windows
                        // Server 2008 Datacenter Edition".
                        switch (pdwReturnedProductType)
                        {
                            // Client and server Enterprise codes are listed in two groups but add
                            // the same text.
                            case PRODUCT_ENTERPRISE:
                            case PRODUCT_ENTERPRISE_N:
                                os += " Enterprise Edition";
                                break;
                            case PRODUCT_ENTERPRISE_SERVER:
                            case PRODUCT_ENTERPRISE_SERVER_CORE:
                            case PRODUCT_ENTERPRISE_SERVER_IA64:
                            case PRODUCT_ENTERPRISE_SERVER_V:
                            case PRODUCT_ENTERPRISE_SERVER_CORE_V:
                                os += " Enterprise Edition";
                                break;
                            case PRODUCT_PROFESSIONAL:
                            case PRODUCT_PROFESSIONAL_N:
                                os += " Professional Edition";
                                break;
                            case PRODUCT_ULTIMATE:
                            case PRODUCT_ULTIMATE_N:
                                os += " Ultimate Edition";
                                break;
                            case PRODUCT_BUSINESS:
                            case PRODUCT_BUSINESS_N:
                                os += " Business Edition";
                                break;
                            case PRODUCT_HOME_PREMIUM:
                            case PRODUCT_HOME_PREMIUM_N:
                                os += " Home Premium Edition";
                                break;
                            case PRODUCT_HOME_BASIC:
                            case PRODUCT_HOME_BASIC_N:
                                os += " Home Basic Edition";
                                break;
                            case PRODUCT_STANDARD_SERVER:
                            case PRODUCT_STANDARD_SERVER_CORE:
                            case PRODUCT_STANDARD_SERVER_V:
                            case PRODUCT_STANDARD_SERVER_CORE_V:
                                os += " Standard Edition";
                                break;
                            case PRODUCT_STARTER:
                            case PRODUCT_STARTER_N:
                                os += " Starter Edition";
                                break;
                            case PRODUCT_DATACENTER_SERVER:
                            case PRODUCT_DATACENTER_SERVER_CORE:
                            case PRODUCT_DATACENTER_SERVER_V:
                            case PRODUCT_DATACENTER_SERVER_CORE_V:
                                os += " Datacenter Edition";
                                break;
                            case PRODUCT_SMALLBUSINESS_SERVER:
                            case PRODUCT_SMALLBUSINESS_SERVER_PREMIUM:
                                os += " Small Business Server";
                                break;

                            // Any code not listed, including PRODUCT_UNDEFINED, adds Unknown
                            // Edition rather than nothing.
                            default:
                                os += " Unknown Edition";
                                break;
                        }
                    }
                }
            }
            // 64 bit OS check.
            if ((osVersionInfo.dwMajorVersion > 5) ||
                (osVersionInfo.dwMajorVersion == 5 && osVersionInfo.dwMinorVersion >= 1))
            {
                // The tag is appended with no space before it, for example "Windows 8(x86)".
                if (si.processorArchitecture == OSChecker.PROCESSOR_ARCHITECTURE_AMD64)
                {
                    os += "(x64)";
                }
                else if (si.processorArchitecture == OSChecker.PROCESSOR_ARCHITECTURE_INTEL)
                {
                    os += "(x86)";
                }
                else if (si.processorArchitecture == OSChecker.PROCESSOR_ARCHITECTURE_IA64)
                {
                    os += "(IA64)";
                }
            }
            // Platform label for the part in parentheses, chosen only from dwPlatformId and
            // independent of the name built above.
            string operatingSys = "Unknown Windows";
            if (osVersionInfo.dwPlatformId == OSChecker.VER_PLATFORM_WIN32_WINDOWS)
            {
                operatingSys = "Win32Windows";
            }
            else if (osVersionInfo.dwPlatformId == OSChecker.VER_PLATFORM_WIN32_NT)
            {
                operatingSys = "Win32NT";
            }
            StringBuilder retVal = new StringBuilder();
            // szCSDVersion comes last, so with no service-pack text the string ends in a space
            // after the closing parenthesis.
            retVal.AppendFormat("{0} (Platform {1} Version {2}.{3} Build {4}) {5}",
                os,
                operatingSys,
                osVersionInfo.dwMajorVersion,
                osVersionInfo.dwMinorVersion,
                osVersionInfo.dwBuildNumber,
                osVersionInfo.szCSDVersion);

            return retVal.ToString();
        }
    }
}

/* Stand-in for kernel32 GetVersionExA / GetNativeSystemInfo (006 OSChecker): this host's uname and sysconf in the Windows structures. */
/* The platform id is neither Win32Windows (1) nor Win32NT (2), so the diagnosis names no Windows edition; the kernel name and release go in szCSDVersion. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/utsname.h>
#include <unistd.h>

typedef struct {
	int dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId;
	char szCSDVersion[128];
	short wServicePackMajor, wServicePackMinor, wSuiteMask;
	unsigned char wProductType, wReserved;
} OSVERSIONINFOEXA;

typedef struct {
	unsigned short wProcessorArchitecture, wReserved;
	unsigned int dwPageSize;
	void *lpMinimumApplicationAddress, *lpMaximumApplicationAddress;
	uintptr_t dwActiveProcessorMask;
	unsigned int dwNumberOfProcessors, dwProcessorType, dwAllocationGranularity;
	unsigned short wProcessorLevel, wProcessorRevision;
} SYSTEM_INFO;

#define VER_PLATFORM_OTHER 3

int GetVersionExA(OSVERSIONINFOEXA *o)
{
	struct utsname u;
	int size;
	if (!o || uname(&u) != 0) return 0;
	size = o->dwOSVersionInfoSize;
	if (size != 148 && size != (int)sizeof(OSVERSIONINFOEXA)) return 0;
	o->dwMajorVersion = o->dwMinorVersion = o->dwBuildNumber = 0;
	sscanf(u.release, "%d.%d.%d", &o->dwMajorVersion, &o->dwMinorVersion, &o->dwBuildNumber);
	o->dwPlatformId = VER_PLATFORM_OTHER;
	snprintf(o->szCSDVersion, sizeof(o->szCSDVersion), "%s %s %s", u.sysname, u.release, u.machine);
	if (size == (int)sizeof(OSVERSIONINFOEXA)) {
		o->wServicePackMajor = o->wServicePackMinor = o->wSuiteMask = 0;
		o->wProductType = 1; /* VER_NT_WORKSTATION */
		o->wReserved = 0;
	}
	return 1;
}

void GetNativeSystemInfo(SYSTEM_INFO *si)
{
	struct utsname u;
	long n = sysconf(_SC_NPROCESSORS_ONLN);
	long page = sysconf(_SC_PAGESIZE);
	if (!si) return;
	memset(si, 0, sizeof(*si));
	si->wProcessorArchitecture = 0xFFFF;
	if (uname(&u) == 0) {
		if (!strcmp(u.machine, "x86_64")) si->wProcessorArchitecture = 9;
		else if (u.machine[0] == 'i' && !strcmp(u.machine + 2, "86")) si->wProcessorArchitecture = 0;
		else if (!strcmp(u.machine, "ia64")) si->wProcessorArchitecture = 6;
		else if (!strcmp(u.machine, "aarch64")) si->wProcessorArchitecture = 12;
	}
	si->dwPageSize = page > 0 ? (unsigned int)page : 4096;
	si->dwAllocationGranularity = si->dwPageSize;
	si->dwNumberOfProcessors = n > 0 ? (unsigned int)n : 1;
	si->dwActiveProcessorMask = n > 0 && n < (long)(8 * sizeof(uintptr_t)) ? (((uintptr_t)1 << n) - 1) : ~(uintptr_t)0;
}

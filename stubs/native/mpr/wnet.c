/* Stand-in for mpr network connections: no drive letters here, shares are already-mounted directories. */
#include <stdint.h>
#include <string.h>
#include <sys/stat.h>

#define NO_ERROR            0
#define ERROR_BAD_NET_NAME  67
#define ERROR_NOT_CONNECTED 2250

/* NETRESOURCE as the callers marshal it (CharSet.Auto = UTF-8 under Mono). */
typedef struct {
	uint32_t dwScope, dwType, dwDisplayType, dwUsage;
	const char *lpLocalName;
	const char *lpRemoteName;
	const char *lpComment;
	const char *lpProvider;
} netresource_t;

/* A local name (drive letter) is never redirected to a share on this system. */
int WNetGetConnection(const char *localName, char *remoteName, int32_t *length)
{
	return ERROR_NOT_CONNECTED;
}

int WNetGetConnectionW(const uint16_t *localName, uint16_t *remoteName, int32_t *length)
{
	return ERROR_NOT_CONNECTED;
}

/* Connecting a share succeeds when its path is a reachable directory (a mounted share). */
int WNetUseConnection(void *owner, netresource_t *resource, const char *user, const char *password,
	uint32_t flags, char *accessName, int32_t *bufferSize, uint32_t *result)
{
	char path[4096];
	struct stat st;
	char *p;
	if (result)
		*result = 0;
	if (resource == NULL || resource->lpRemoteName == NULL)
		return ERROR_BAD_NET_NAME;
	strncpy(path, resource->lpRemoteName, sizeof path - 1);
	path[sizeof path - 1] = 0;
	for (p = path; *p; p++)
		if (*p == '\\')
			*p = '/';
	if (stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
		return ERROR_BAD_NET_NAME;
	if (accessName && bufferSize && *bufferSize > 0) {
		strncpy(accessName, resource->lpRemoteName, (size_t)*bufferSize - 1);
		accessName[*bufferSize - 1] = 0;
	}
	return NO_ERROR;
}

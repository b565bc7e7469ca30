/* Stand-in for setupapi disk space lists: sums the bytes to be written per volume (statvfs fsid). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/statvfs.h>

#define MAX_VOLUMES 64

typedef struct {
	int count;
	unsigned long fsid[MAX_VOLUMES];
	uint64_t bytes[MAX_VOLUMES];
} space_list_t;

static void to_unix(char *s) { for (; *s; s++) if (*s == '\\') *s = '/'; }

/* The volume of a path: the nearest existing directory above it decides. */
static int volume_of(const char *spec, unsigned long *fsid)
{
	char path[4096];
	struct statvfs v;
	char *slash;
	strncpy(path, spec ? spec : ".", sizeof path - 1);
	path[sizeof path - 1] = 0;
	to_unix(path);
	while (statvfs(path, &v) != 0) {
		slash = strrchr(path, '/');
		if (slash == NULL)
			return 0;
		if (slash == path) {
			path[1] = 0;
		} else {
			*slash = 0;
		}
	}
	*fsid = v.f_fsid;
	return 1;
}

intptr_t SetupCreateDiskSpaceList(void *reserved1, uint32_t reserved2, uint32_t flags)
{
	return (intptr_t)calloc(1, sizeof(space_list_t));
}

int SetupAddToDiskSpaceList(intptr_t handle, const char *target, uint64_t size, uint32_t operation, void *reserved1, uint32_t reserved2)
{
	space_list_t *list = (space_list_t *)handle;
	unsigned long fsid;
	int i;
	if (list == NULL || !volume_of(target, &fsid))
		return 0;
	for (i = 0; i < list->count; i++)
		if (list->fsid[i] == fsid)
			break;
	if (i == list->count) {
		if (list->count == MAX_VOLUMES)
			return 0;
		list->fsid[list->count++] = fsid;
	}
	list->bytes[i] += size;
	return 1;
}

int SetupQuerySpaceRequiredOnDrive(intptr_t handle, const char *drive, uint64_t *required, void *reserved1, uint32_t reserved2)
{
	space_list_t *list = (space_list_t *)handle;
	unsigned long fsid;
	int i;
	if (list == NULL || required == NULL || !volume_of(drive, &fsid))
		return 0;
	*required = 0;
	for (i = 0; i < list->count; i++)
		if (list->fsid[i] == fsid)
			*required = list->bytes[i];
	return 1;
}

int SetupDestroyDiskSpaceList(intptr_t handle)
{
	free((space_list_t *)handle);
	return handle != 0;
}

/* Stand-in for shlwapi PathIsNetworkPath: UNC paths and paths on network file systems (NFS, SMB/CIFS, ...). */
#include <string.h>
#include <sys/vfs.h>

#define NFS_SUPER_MAGIC   0x6969
#define SMB_SUPER_MAGIC   0x517B
#define CIFS_MAGIC_NUMBER 0xFF534D42
#define SMB2_MAGIC_NUMBER 0xFE534D42
#define FUSE_SUPER_MAGIC  0x65735546

int PathIsNetworkPath(const char *path)
{
	char buf[4096];
	struct statfs fs;
	char *p;
	if (path == NULL)
		return 0;
	if ((path[0] == '\\' && path[1] == '\\') || (path[0] == '/' && path[1] == '/'))
		return 1;
	strncpy(buf, path, sizeof buf - 1);
	buf[sizeof buf - 1] = 0;
	for (p = buf; *p; p++)
		if (*p == '\\')
			*p = '/';
	if (statfs(buf, &fs) != 0)
		return 0;
	switch ((unsigned long)fs.f_type) {
	case NFS_SUPER_MAGIC:
	case SMB_SUPER_MAGIC:
	case CIFS_MAGIC_NUMBER:
	case SMB2_MAGIC_NUMBER:
		return 1;
	}
	return 0;
}

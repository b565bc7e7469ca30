/* Stand-in for kernel32 FindFirstFile / FindNextFile / FindClose, for Linux: a file name or a wildcard search in one directory
 * (FolderLib Folder: the times of a file; FileOperationLib: the files of a folder), on opendir/stat, '\\' taken as '/'.
 * Times as Windows FILETIME (100 ns since 1601). DSS.dll.config maps the three here. */
#define _GNU_SOURCE
#include <dirent.h>
#include <fnmatch.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define FILE_ATTRIBUTE_READONLY  0x01
#define FILE_ATTRIBUTE_HIDDEN    0x02
#define FILE_ATTRIBUTE_DIRECTORY 0x10
#define FILE_ATTRIBUTE_NORMAL    0x80
#define INVALID_HANDLE ((intptr_t)-1)

/* WIN32_FIND_DATA as the callers marshal it (CharSet.Auto = 1-byte chars under Mono). */
typedef struct {
	uint32_t dwFileAttributes;
	uint32_t ftCreationTime[2];
	uint32_t ftLastAccessTime[2];
	uint32_t ftLastWriteTime[2];
	uint32_t nFileSizeHigh;
	uint32_t nFileSizeLow;
	uint32_t dwReserved0;
	uint32_t dwReserved1;
	char cFileName[260];
	char cAlternateFileName[14];
} find_data_t;

typedef struct {
	DIR *dir;
	char dirpath[4096];
	char pattern[1024];
} search_t;

/* "C:\a\b" style separators become '/'. */
static void to_unix(char *s) { for (; *s; s++) if (*s == '\\') *s = '/'; }

/* Seconds since 1970 to 100 ns units since 1601. */
static void filetime(time_t t, long nsec, uint32_t ft[2])
{
	uint64_t v = ((uint64_t)t + 11644473600ULL) * 10000000ULL + (uint64_t)(nsec / 100);
	ft[0] = (uint32_t)(v & 0xffffffffu);
	ft[1] = (uint32_t)(v >> 32);
}

static int fill(const char *dirpath, const char *name, find_data_t *fd)
{
	char full[8192];
	struct stat st;
	snprintf(full, sizeof full, "%s/%s", dirpath, name);
	if (stat(full, &st) != 0)
		return 0;
	memset(fd, 0, sizeof *fd);
	fd->dwFileAttributes = S_ISDIR(st.st_mode) ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL;
	if (!(st.st_mode & S_IWUSR))
		fd->dwFileAttributes |= FILE_ATTRIBUTE_READONLY;
	if (name[0] == '.' && strcmp(name, ".") && strcmp(name, ".."))
		fd->dwFileAttributes |= FILE_ATTRIBUTE_HIDDEN;
	filetime(st.st_ctim.tv_sec, st.st_ctim.tv_nsec, fd->ftCreationTime);
	filetime(st.st_atim.tv_sec, st.st_atim.tv_nsec, fd->ftLastAccessTime);
	filetime(st.st_mtim.tv_sec, st.st_mtim.tv_nsec, fd->ftLastWriteTime);
	if (!S_ISDIR(st.st_mode)) {
		fd->nFileSizeHigh = (uint32_t)((uint64_t)st.st_size >> 32);
		fd->nFileSizeLow = (uint32_t)((uint64_t)st.st_size & 0xffffffffu);
	}
	strncpy(fd->cFileName, name, sizeof fd->cFileName - 1);
	return 1;
}

/* "*.*" matches every name, as on Windows; matching ignores case. */
static int matches(const char *pattern, const char *name)
{
	if (strcmp(pattern, "*.*") == 0 || strcmp(pattern, "*") == 0)
		return 1;
	return fnmatch(pattern, name, FNM_CASEFOLD) == 0;
}

static int next(search_t *s, find_data_t *fd)
{
	struct dirent *e;
	if (s->dir == NULL)
		return 0;
	while ((e = readdir(s->dir)) != NULL)
		if (matches(s->pattern, e->d_name) && fill(s->dirpath, e->d_name, fd))
			return 1;
	return 0;
}

intptr_t FindFirstFile(const char *fileName, find_data_t *fd)
{
	search_t *s;
	char *slash;
	char path[4096];
	if (fileName == NULL)
		return INVALID_HANDLE;
	strncpy(path, fileName, sizeof path - 1);
	path[sizeof path - 1] = 0;
	to_unix(path);
	s = calloc(1, sizeof *s);
	if (s == NULL)
		return INVALID_HANDLE;
	slash = strrchr(path, '/');
	if (slash == NULL) {
		strcpy(s->dirpath, ".");
		strncpy(s->pattern, path, sizeof s->pattern - 1);
	} else {
		*slash = 0;
		strncpy(s->dirpath, slash == path ? "/" : path, sizeof s->dirpath - 1);
		strncpy(s->pattern, slash + 1, sizeof s->pattern - 1);
	}
	/* A name without wildcards is the file itself (no pattern matching on its characters). */
	if (strpbrk(s->pattern, "*?") == NULL) {
		if (!fill(s->dirpath, s->pattern, fd)) {
			free(s);
			return INVALID_HANDLE;
		}
		return (intptr_t)s;
	}
	s->dir = opendir(s->dirpath);
	if (s->dir == NULL || !next(s, fd)) {
		if (s->dir)
			closedir(s->dir);
		free(s);
		return INVALID_HANDLE;
	}
	return (intptr_t)s;
}

int FindNextFile(intptr_t handle, find_data_t *fd)
{
	if (handle == INVALID_HANDLE || handle == 0)
		return 0;
	return next((search_t *)handle, fd);
}

int FindClose(intptr_t handle)
{
	search_t *s = (search_t *)handle;
	if (handle == INVALID_HANDLE || handle == 0)
		return 0;
	if (s->dir)
		closedir(s->dir);
	free(s);
	return 1;
}

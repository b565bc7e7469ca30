/* Stand-in for shell32 SHFileOperation (delete only): FOF_ALLOWUNDO moves files to the desktop trash (XDG), otherwise they are removed. */
#define _GNU_SOURCE
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define FO_DELETE     3
#define FOF_ALLOWUNDO 0x0040

/* SHFILEOPSTRUCT as the callers marshal it (CharSet.Unicode). */
typedef struct {
	void *hwnd;
	uint32_t wFunc;
	const uint16_t *pFrom;
	const uint16_t *pTo;
	uint16_t fFlags;
	int32_t fAnyOperationsAborted;
	void *hNameMappings;
	const uint16_t *lpszProgressTitle;
} shfileop_t;

/* One UTF-16 string to UTF-8, '\' becoming '/'; returns the length read (without the NUL). */
static size_t utf8(const uint16_t *s, char *out, size_t size)
{
	size_t n = 0, i = 0;
	while (s[i] && n + 4 < size) {
		uint32_t c = s[i++];
		if (c >= 0xD800 && c < 0xDC00 && s[i] >= 0xDC00 && s[i] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[i++] - 0xDC00);
		if (c == '\\')
			c = '/';
		if (c < 0x80) {
			out[n++] = (char)c;
		} else if (c < 0x800) {
			out[n++] = (char)(0xC0 | (c >> 6));
			out[n++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			out[n++] = (char)(0xE0 | (c >> 12));
			out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[n++] = (char)(0x80 | (c & 0x3F));
		} else {
			out[n++] = (char)(0xF0 | (c >> 18));
			out[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
			out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[n++] = (char)(0x80 | (c & 0x3F));
		}
	}
	out[n] = 0;
	while (s[i])
		i++;
	return i;
}

static void mkdirs(const char *dir)
{
	char tmp[4096];
	char *p;
	snprintf(tmp, sizeof tmp, "%s", dir);
	for (p = tmp + 1; *p; p++) {
		if (*p == '/') {
			*p = 0;
			mkdir(tmp, 0700);
			*p = '/';
		}
	}
	mkdir(tmp, 0700);
}

/* Moves a file into $XDG_DATA_HOME/Trash (files + .trashinfo) under a free name. */
static int trash(const char *path)
{
	char base[4096], files[4200], info[4200], dest[8400], infofile[8400], abspath[4096];
	const char *name = strrchr(path, '/');
	const char *home = getenv("XDG_DATA_HOME");
	char stamp[32];
	time_t now = time(NULL);
	FILE *f;
	int i;
	name = name ? name + 1 : path;
	if (home && *home)
		snprintf(base, sizeof base, "%s/Trash", home);
	else
		snprintf(base, sizeof base, "%s/.local/share/Trash", getenv("HOME") ? getenv("HOME") : "/tmp");
	snprintf(files, sizeof files, "%s/files", base);
	snprintf(info, sizeof info, "%s/info", base);
	mkdirs(files);
	mkdirs(info);
	for (i = 0; i < 10000; i++) {
		if (i == 0) {
			snprintf(dest, sizeof dest, "%s/%s", files, name);
			snprintf(infofile, sizeof infofile, "%s/%s.trashinfo", info, name);
		} else {
			snprintf(dest, sizeof dest, "%s/%s.%d", files, name, i);
			snprintf(infofile, sizeof infofile, "%s/%s.%d.trashinfo", info, name, i);
		}
		if (access(dest, F_OK) != 0 && access(infofile, F_OK) != 0)
			break;
	}
	if (realpath(path, abspath) == NULL)
		return errno;
	strftime(stamp, sizeof stamp, "%Y-%m-%dT%H:%M:%S", localtime(&now));
	f = fopen(infofile, "w");
	if (f == NULL)
		return errno;
	fprintf(f, "[Trash Info]\nPath=%s\nDeletionDate=%s\n", abspath, stamp);
	fclose(f);
	if (rename(path, dest) != 0) {
		int err = errno;
		unlink(infofile);
		return err;
	}
	return 0;
}

int SHFileOperationW(shfileop_t *op)
{
	char path[4096];
	const uint16_t *p;
	int result = 0;
	if (op == NULL || op->pFrom == NULL)
		return EINVAL;
	if (op->wFunc != FO_DELETE)
		return ENOSYS;
	op->fAnyOperationsAborted = 0;
	/* pFrom is a list of names, each ending in NUL, the list ending in a second NUL. */
	for (p = op->pFrom; *p; p++) {
		p += utf8(p, path, sizeof path);
		if (op->fFlags & FOF_ALLOWUNDO)
			result = trash(path);
		else
			result = (remove(path) == 0) ? 0 : errno;
		if (result != 0)
			break;
	}
	return result;
}

/* Stand-in for olycfasv.dll, the client file access over a remote desktop virtual channel: the DSS header
 * calls are the same as the DssFormat stand-in's, and the FA_ file calls reach the files of the machine the
 * user sits at, which here is this machine (paths are used as given). */
#include "../DssFormat/dssformat.c"
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <time.h>
#include <fnmatch.h>
#include <sys/statvfs.h>

#define FA_S_OK 0x00000000u
#define FA_E_NOT_EXISTS 0x80040200u
#define FA_E_ALREADY_EXISTS 0x80040201u
#define FA_E_NOMORE_DATA 0x80040202u
#define FA_E_NOT_OPEN 0x80040203u
#define FA_E_ACCESS 0x80040204u
#define FA_E_INVALID_HANDLE 0x80040206u
#define FA_E_INVALID_ARGUMENT 0x8004020Cu
#define FA_E_DEFICIENT_DISK_SPACE 0x8004020Du
#define FA_E_OPERATION_CANCELED 0x8004020Eu
#define FA_E_INSUFFICIENT_BUFFER 0x80040210u
#define FA_E_FILE_OPEN 0x80040212u

#pragma pack(push, 8)
typedef struct { uint16_t year, month, dayOfWeek, day, hour, minute, second, milliseconds; } SYSTEMTIME;
typedef struct { SYSTEMTIME creationTime, lastWriteTime, lastAccessTime; uint64_t fileSize, fileSizeOnDisk; uint32_t fileAttribute; } FA_FileStatus;
#pragma pack(pop)

typedef uint32_t (*progress_fn)(uint64_t total, uint64_t done, uint32_t param);

static uint32_t fa_error(int e)
{
	switch (e) {
	case ENOENT: case ENOTDIR: return FA_E_NOT_EXISTS;
	case EEXIST: return FA_E_ALREADY_EXISTS;
	case EACCES: case EPERM: case EROFS: return FA_E_ACCESS;
	case ENOSPC: return FA_E_DEFICIENT_DISK_SPACE;
	default: return FA_E_FILE_OPEN;
	}
}

static void path8(const uint16_t *w, char *out) { utf16_to_utf8(w, out, 4096); }

static void to_utf16(const char *s, uint16_t *out, uint32_t max)
{
	uint32_t o = 0;
	const unsigned char *p = (const unsigned char *)s;
	while (*p && o + 2 < max) {
		uint32_t c = *p++;
		if (c >= 0xF0 && p[0] && p[1] && p[2]) { c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
		else if (c >= 0xE0 && p[0] && p[1]) { c = ((c & 15) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
		else if (c >= 0xC0 && p[0]) { c = ((c & 31) << 6) | (p[0] & 0x3F); p += 1; }
		if (c >= 0x10000) { c -= 0x10000; out[o++] = (uint16_t)(0xD800 + (c >> 10)); out[o++] = (uint16_t)(0xDC00 + (c & 0x3FF)); }
		else out[o++] = (uint16_t)c;
	}
	out[o] = 0;
}

/* ---- listing: searchType 0 lists files, 1 folders ---- */
typedef struct { DIR *dir; uint32_t folders; char base[4096]; } find_t;

uint32_t FA_FindFirstFile(void **handle, const uint16_t *searchPath, uint32_t searchType)
{
	find_t *f;
	char p[4096];
	path8(searchPath, p);
	*handle = NULL;
	f = calloc(1, sizeof *f);
	if ((f->dir = opendir(p)) == NULL) { uint32_t e = fa_error(errno); free(f); return e; }
	f->folders = searchType;
	snprintf(f->base, sizeof f->base, "%s", p);
	*handle = f;
	return FA_S_OK;
}

uint32_t FA_FindNextFile(void *handle, uint32_t maxLength, uint16_t *fileName)
{
	find_t *f = handle;
	struct dirent *e;
	struct stat st;
	char full[8192];
	if (f == NULL || f->dir == NULL) return FA_E_INVALID_HANDLE;
	while ((e = readdir(f->dir)) != NULL) {
		if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
		snprintf(full, sizeof full, "%s/%s", f->base, e->d_name);
		if (stat(full, &st) != 0) continue;
		if ((S_ISDIR(st.st_mode) != 0) != (f->folders == 1)) continue;
		if (strlen(e->d_name) + 1 > maxLength) return FA_E_INSUFFICIENT_BUFFER;
		to_utf16(e->d_name, fileName, maxLength);
		return FA_S_OK;
	}
	return FA_E_NOMORE_DATA;
}

uint32_t FA_FindClose(void *handle)
{
	find_t *f = handle;
	if (f == NULL) return FA_E_INVALID_HANDLE;
	if (f->dir) closedir(f->dir);
	free(f);
	return FA_S_OK;
}

/* ---- open files: the handle is the descriptor + 1 ---- */
uint32_t FA_CreateFile(void **handle, const uint16_t *name, uint32_t access, uint32_t share, uint32_t disposition, uint32_t attributes)
{
	char p[4096];
	int flags, fd;
	(void)share; (void)attributes;
	path8(name, p);
	*handle = NULL;
	flags = (access & 0x40000000u) ? ((access & 0x80000000u) ? O_RDWR : O_WRONLY) : O_RDONLY;
	switch (disposition) {
	case 1: flags |= O_CREAT | O_EXCL; break;	/* CREATE_NEW */
	case 2: flags |= O_CREAT | O_TRUNC; break;	/* CREATE_ALWAYS */
	case 3: break;					/* OPEN_EXISTING */
	case 4: flags |= O_CREAT; break;		/* OPEN_ALWAYS */
	case 5: flags |= O_TRUNC; break;		/* TRUNCATE_EXISTING */
	default: return FA_E_INVALID_ARGUMENT;
	}
	if ((fd = open(p, flags, 0644)) < 0) return fa_error(errno);
	*handle = (void *)(intptr_t)(fd + 1);
	return FA_S_OK;
}

uint32_t FA_ReadFile(void *handle, uint8_t *buffer, uint32_t bytes, uint32_t *read_)
{
	int fd = (int)(intptr_t)handle - 1;
	ssize_t n;
	if (fd < 0) return FA_E_INVALID_HANDLE;
	n = read(fd, buffer, bytes);
	if (n < 0) return fa_error(errno);
	*read_ = (uint32_t)n;
	return FA_S_OK;
}

uint32_t FA_SetFilePointer(void *handle, int32_t low, int32_t *high, uint32_t method)
{
	int fd = (int)(intptr_t)handle - 1;
	int64_t dist = high ? (((int64_t)*high << 32) | (uint32_t)low) : low;
	off_t r;
	if (fd < 0) return FA_E_INVALID_HANDLE;
	r = lseek(fd, dist, method == 1 ? SEEK_CUR : method == 2 ? SEEK_END : SEEK_SET);
	if (r < 0) return FA_E_INVALID_ARGUMENT;
	if (high) *high = (int32_t)((int64_t)r >> 32);
	return FA_S_OK;
}

uint32_t FA_CloseHandle(void *handle)
{
	int fd = (int)(intptr_t)handle - 1;
	if (fd < 0 || close(fd) != 0) return FA_E_INVALID_HANDLE;
	return FA_S_OK;
}

uint32_t FA_DeleteFile(const uint16_t *name)
{
	char p[4096];
	path8(name, p);
	return unlink(p) == 0 ? FA_S_OK : fa_error(errno);
}

uint32_t FA_FileExists(const uint16_t *name)
{
	char p[4096];
	path8(name, p);
	return access(p, F_OK) == 0 ? FA_S_OK : FA_E_NOT_EXISTS;
}

/* ---- copy with progress; the callback returns 1 to cancel. mode: FM_OVERWRITE (1) replaces an existing
 * target, FM_CANCEL (0) leaves it and fails ---- */
static uint32_t copy_file(const char *from, const char *to, uint32_t failIfExists, progress_fn progress, uint32_t param)
{
	char buf[65536];
	struct stat st;
	int in, out;
	uint64_t done = 0;
	ssize_t n;
	if ((in = open(from, O_RDONLY)) < 0) return fa_error(errno);
	fstat(in, &st);
	out = open(to, O_WRONLY | O_CREAT | O_TRUNC | (failIfExists ? O_EXCL : 0), 0644);
	if (out < 0) { uint32_t e = fa_error(errno); close(in); return e; }
	while ((n = read(in, buf, sizeof buf)) > 0) {
		if (write(out, buf, (size_t)n) != n) { uint32_t e = fa_error(errno); close(in); close(out); unlink(to); return e; }
		done += (uint64_t)n;
		if (progress && progress((uint64_t)st.st_size, done, param) == 1) { close(in); close(out); unlink(to); return FA_E_OPERATION_CANCELED; }
	}
	close(in);
	close(out);
	return n < 0 ? FA_E_FILE_OPEN : FA_S_OK;
}

uint32_t FA_CopyFile(const uint16_t *from, const uint16_t *to, uint32_t mode, progress_fn progress, uint32_t param)
{
	char a[4096], b[4096];
	path8(from, a); path8(to, b);
	return copy_file(a, b, mode == 0, progress, param);
}

uint32_t FA_DownloadFile(const uint16_t *from, const uint16_t *to, uint32_t mode, progress_fn progress, uint32_t param)
{
	return FA_CopyFile(from, to, mode, progress, param);
}

uint32_t FA_UploadFile(const uint16_t *from, const uint16_t *to, uint32_t mode, progress_fn progress, uint32_t param)
{
	return FA_CopyFile(from, to, mode, progress, param);
}

uint32_t FA_MoveFile(const uint16_t *from, const uint16_t *to, uint32_t mode, progress_fn progress, uint32_t param)
{
	char a[4096], b[4096];
	uint32_t r;
	path8(from, a); path8(to, b);
	if (mode == 0 && access(b, F_OK) == 0) return FA_E_ALREADY_EXISTS;
	if (rename(a, b) == 0) return FA_S_OK;
	if (errno != EXDEV) return fa_error(errno);
	if ((r = copy_file(a, b, mode == 0, progress, param)) != FA_S_OK) return r;
	return unlink(a) == 0 ? FA_S_OK : fa_error(errno);
}

/* ---- status: times are local time, as SYSTEMTIME on the client ---- */
static void to_systemtime(time_t t, SYSTEMTIME *s)
{
	struct tm tm;
	localtime_r(&t, &tm);
	s->year = (uint16_t)(tm.tm_year + 1900); s->month = (uint16_t)(tm.tm_mon + 1); s->dayOfWeek = (uint16_t)tm.tm_wday;
	s->day = (uint16_t)tm.tm_mday; s->hour = (uint16_t)tm.tm_hour; s->minute = (uint16_t)tm.tm_min;
	s->second = (uint16_t)tm.tm_sec; s->milliseconds = 0;
}

static time_t from_systemtime(const SYSTEMTIME *s)
{
	struct tm tm;
	memset(&tm, 0, sizeof tm);
	tm.tm_year = s->year - 1900; tm.tm_mon = s->month - 1; tm.tm_mday = s->day;
	tm.tm_hour = s->hour; tm.tm_min = s->minute; tm.tm_sec = s->second; tm.tm_isdst = -1;
	return mktime(&tm);
}

uint32_t FA_GetFileStatus(const uint16_t *name, FA_FileStatus *st)
{
	char p[4096];
	struct stat s;
	path8(name, p);
	if (stat(p, &s) != 0) return fa_error(errno);
	to_systemtime(s.st_ctime, &st->creationTime);
	to_systemtime(s.st_mtime, &st->lastWriteTime);
	to_systemtime(s.st_atime, &st->lastAccessTime);
	st->fileSize = (uint64_t)s.st_size;
	st->fileSizeOnDisk = (uint64_t)s.st_blocks * 512;
	st->fileAttribute = S_ISDIR(s.st_mode) ? 0x10 : 0x80;	/* DIRECTORY / NORMAL */
	if (access(p, W_OK) != 0) st->fileAttribute |= 0x01;	/* READONLY */
	return FA_S_OK;
}

uint32_t FA_SetFileStatus(const uint16_t *name, const FA_FileStatus *st)
{
	char p[4096];
	struct timespec t[2];
	struct stat s;
	path8(name, p);
	if (stat(p, &s) != 0) return fa_error(errno);
	t[0].tv_sec = st->lastAccessTime.year ? from_systemtime(&st->lastAccessTime) : s.st_atime; t[0].tv_nsec = 0;
	t[1].tv_sec = st->lastWriteTime.year ? from_systemtime(&st->lastWriteTime) : s.st_mtime; t[1].tv_nsec = 0;
	if (utimensat(AT_FDCWD, p, t, 0) != 0) return fa_error(errno);
	if (chmod(p, (st->fileAttribute & 0x01) ? (s.st_mode & ~0222) : (s.st_mode | 0200)) != 0) return fa_error(errno);
	return FA_S_OK;
}

uint32_t FA_GetDiskFreeSpace(const uint16_t *folder, uint64_t *available, uint64_t *total, uint64_t *freeBytes)
{
	char p[4096];
	struct statvfs s;
	path8(folder, p);
	if (statvfs(p, &s) != 0) return fa_error(errno);
	*available = (uint64_t)s.f_bavail * s.f_frsize;
	*total = (uint64_t)s.f_blocks * s.f_frsize;
	*freeBytes = (uint64_t)s.f_bfree * s.f_frsize;
	return FA_S_OK;
}

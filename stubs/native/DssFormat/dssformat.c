/* Stand-in for the DSS header library (DssFormat.dll, and the same calls in olycfasv.dll): keeps the header
 * fields of a dictation file in the file itself, as a block appended after the audio data
 * ([fields][u32 length]["DSSHDRS1"]), so that what one call sets is read back by the next open. Audio is
 * not touched; files without the block read with defaults (format from the file name extension). Paths may
 * use '\' as a separator. */
#include <stdint.h>
#include <string.h>
#include <stdlib.h>
#include <stdio.h>
#include <strings.h>
#include <unistd.h>
#include <pthread.h>
#include <sys/stat.h>

/* DssHeaderResult */
enum { R_SUCCESS = 0, R_FAIL, R_INVALID_AUDIO, R_INVALID_PARAM, R_FILE_NOT_FOUND, R_FILE_BROKEN, R_FILE_OPEN_FAILED,
	R_WRITE_FAULT, R_READ_FAULT, R_READ_ONLY, R_LOCKED_FILE, R_NO_DISK_SPACE, R_FILE_IO, R_NO_HEADER,
	R_NO_OPTIONAL_HEADER, R_OTHER_LICENSE_HEADER, R_NO_DATA, R_HEADER_PARAM, R_NOT_INSERTED, R_NOT_DELETED,
	R_BUFFER_OVER };
/* DssFileFormat */
enum { F_UNKNOWN = 0, F_DSS, F_DSSPRO, F_WMADSS, F_WMADRM, F_WMA, F_MP3, F_WAV };

#define N_INDEX 32
#define N_OPTION 10
#define N_VERBAL 32
#define MAGIC "DSSHDRS1"

#pragma pack(push, 1)
typedef struct { uint16_t Year, Month, Day, Hour, Minute, Second; } DSSTIME;
typedef struct { char Name[17]; char Id[21]; } DSSOPTIONITEM;
typedef struct { uint32_t StartTime, EndTime; } DSSVERBALCOMMENT;
typedef struct {
	uint32_t LicenseID; char AuthorID[17]; char TypistID[17];
	uint32_t JobNumber, ObjectWord, ProcessWord, StatusWord, PriorityLevel;
	DSSTIME RecStartDateTime, RecEndDateTime;
	uint32_t RecTimeLength, IndexMarkCapacity; uint32_t IndexMarks[N_INDEX]; uint32_t AttributeFlag;
} DSSHEADERINFO;
typedef struct { uint32_t Quality; uint16_t Channels; uint32_t SamplesPerSec, BitsPerSec; uint16_t BitsPerSample; } DSSQUALITYDETAIL;
typedef struct {
	char WorkTypeID[17]; uint32_t Quality, DssStatus, PriorityStatus, PlaybackPosition; char Notes[101];
	uint32_t OptionItemCapacity; DSSOPTIONITEM OptionItems[N_OPTION];
	uint32_t VerbalCommentCapacity; DSSVERBALCOMMENT VerbalComments[N_VERBAL];
} DSSOPTIONALINFO;
/* what is kept in the file */
typedef struct {
	DSSHEADERINFO h; DSSOPTIONALINFO o; DSSQUALITYDETAIL q;
	uint32_t FileFormat, EncryptStatus;
} record_t;
#pragma pack(pop)

typedef struct { int used; char path[4096]; record_t r; } file_t;
#define MAX_FILES 256
static file_t files[MAX_FILES];
static pthread_mutex_t files_lock = PTHREAD_MUTEX_INITIALIZER;

/* UTF-16 (what Mono passes for LPWStr) to UTF-8 */
static void utf16_to_utf8(const uint16_t *w, char *out, size_t n)
{
	size_t o = 0;
	for (; w && *w && o + 4 < n; w++) {
		uint32_t c = *w;
		if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) { c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00); w++; }
		if (c < 0x80) out[o++] = (char)c;
		else if (c < 0x800) { out[o++] = (char)(0xC0 | (c >> 6)); out[o++] = (char)(0x80 | (c & 0x3F)); }
		else if (c < 0x10000) { out[o++] = (char)(0xE0 | (c >> 12)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
		else { out[o++] = (char)(0xF0 | (c >> 18)); out[o++] = (char)(0x80 | ((c >> 12) & 0x3F)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
	}
	out[o] = 0;
}

static uint32_t format_of(const char *path)
{
	const char *ext = strrchr(path, '.');
	if (ext == NULL) return F_UNKNOWN;
	if (!strcasecmp(ext, ".dss")) return F_DSS;
	if (!strcasecmp(ext, ".ds2")) return F_DSSPRO;
	if (!strcasecmp(ext, ".wma")) return F_WMA;
	if (!strcasecmp(ext, ".mp3")) return F_MP3;
	if (!strcasecmp(ext, ".wav")) return F_WAV;
	return F_UNKNOWN;
}

static void defaults(record_t *r, const char *path)
{
	memset(r, 0, sizeof *r);
	r->h.IndexMarkCapacity = N_INDEX;
	for (int i = 0; i < N_INDEX; i++) r->h.IndexMarks[i] = 0xFFFFFFFFu;
	r->o.OptionItemCapacity = N_OPTION;
	r->o.VerbalCommentCapacity = N_VERBAL;
	for (int i = 0; i < N_VERBAL; i++) r->o.VerbalComments[i].StartTime = r->o.VerbalComments[i].EndTime = 0xFFFFFFFFu;
	r->FileFormat = format_of(path);
}

/* the size of the block at the end of the file, 0 when there is none */
static long block_size(FILE *f, record_t *r)
{
	char magic[8];
	uint32_t len;
	long size;
	if (fseek(f, 0, SEEK_END) != 0 || (size = ftell(f)) < 12) return 0;
	if (fseek(f, size - 12, SEEK_SET) != 0 || fread(&len, 4, 1, f) != 1 || fread(magic, 8, 1, f) != 1) return 0;
	if (memcmp(magic, MAGIC, 8) != 0 || len != sizeof(record_t) || size < (long)len + 12) return 0;
	if (r != NULL && (fseek(f, size - 12 - (long)len, SEEK_SET) != 0 || fread(r, sizeof *r, 1, f) != 1)) return 0;
	return (long)len + 12;
}

static int load(const char *path, record_t *r)
{
	FILE *f = fopen(path, "rb");
	if (f == NULL) return R_FILE_NOT_FOUND;
	if (block_size(f, r) == 0) defaults(r, path);
	fclose(f);
	return R_SUCCESS;
}

static int save(const char *path, const record_t *r)
{
	FILE *f = fopen(path, "r+b");
	long size, old;
	uint32_t len = sizeof(record_t);
	if (f == NULL) return access(path, F_OK) == 0 ? R_READ_ONLY : R_FILE_NOT_FOUND;
	old = block_size(f, NULL);
	fseek(f, 0, SEEK_END);
	size = ftell(f) - old;
	if (fseek(f, size, SEEK_SET) != 0 || fwrite(r, sizeof *r, 1, f) != 1 || fwrite(&len, 4, 1, f) != 1 || fwrite(MAGIC, 8, 1, f) != 1) {
		fclose(f);
		return R_WRITE_FAULT;
	}
	fflush(f);
	if (ftruncate(fileno(f), size + (long)len + 12) != 0) { fclose(f); return R_WRITE_FAULT; }
	fclose(f);
	return R_SUCCESS;
}

static file_t *get(uint32_t h)
{
	if (h == 0 || h > MAX_FILES || !files[h - 1].used) return NULL;
	return &files[h - 1];
}

/* a file of unknown format without the block is no dictation (a received document, say): it has no header to
 * write (DssHeaderControl.HasHeader counts it as one without), and is left as it is */
static int save_field(const file_t *f)
{
	FILE *h;
	long old;
	if (f->r.FileFormat == F_UNKNOWN && (h = fopen(f->path, "rb")) != NULL) {
		old = block_size(h, NULL);
		fclose(h);
		if (old == 0) return R_NO_HEADER;
	}
	return save(f->path, &f->r);
}

/* every Set writes the block back at once, so a later open (in this or another process) reads it */
#define SETTER(body) do { file_t *f_ = get(handle); if (f_ == NULL) return R_INVALID_PARAM; \
	{ record_t *r = &f_->r; body; } return save_field(f_); } while (0)
#define GETTER(body) do { file_t *f_ = get(handle); if (f_ == NULL) return R_INVALID_PARAM; \
	{ record_t *r = &f_->r; body; } return R_SUCCESS; } while (0)

static int initialized;
int DssHeaderInitialize(void) { initialized = 1; return R_SUCCESS; }
int DssHeaderFinalize(void) { initialized = 0; return R_SUCCESS; }

/* a backslash in the path is a separator, as in the Windows library (the callers write folder + '\' + name) */
static int open_utf8(uint32_t *handle, const char *name)
{
	int res;
	char path[4096];
	*handle = 0;
	if (name == NULL || !*name) return R_INVALID_PARAM;
	snprintf(path, sizeof path, "%s", name);
	for (char *p = path; *p; p++) if (*p == '\\') *p = '/';
	pthread_mutex_lock(&files_lock);
	for (int i = 0; i < MAX_FILES; i++) {
		if (!files[i].used) {
			res = load(path, &files[i].r);
			if (res == R_SUCCESS) {
				files[i].used = 1;
				snprintf(files[i].path, sizeof files[i].path, "%s", path);
				*handle = (uint32_t)(i + 1);
			}
			pthread_mutex_unlock(&files_lock);
			return res;
		}
	}
	pthread_mutex_unlock(&files_lock);
	return R_FILE_OPEN_FAILED;
}

int DssOpenFileW(uint32_t *handle, const uint16_t *path)
{
	char p[4096];
	utf16_to_utf8(path, p, sizeof p);
	return open_utf8(handle, p);
}

int DssOpenFileA(uint32_t *handle, const char *path) { return open_utf8(handle, path); }

int DssCloseFile(uint32_t handle)
{
	file_t *f = get(handle);
	if (f == NULL) return R_INVALID_PARAM;
	pthread_mutex_lock(&files_lock);
	f->used = 0;
	pthread_mutex_unlock(&files_lock);
	return R_SUCCESS;
}

/* the start time and the capacities are not part of what SetHeaderInfo writes */
int DssGetHeaderInfo(uint32_t handle, DSSHEADERINFO *info) { GETTER(*info = r->h); }
int DssSetHeaderInfo(uint32_t handle, const DSSHEADERINFO *info)
{
	SETTER({ DSSTIME start = r->h.RecStartDateTime; uint32_t cap = r->h.IndexMarkCapacity;
		r->h = *info; r->h.RecStartDateTime = start; r->h.IndexMarkCapacity = cap;
		r->h.AuthorID[16] = r->h.TypistID[16] = 0; });
}
int DssGetOptionalHeaderInfo(uint32_t handle, DSSOPTIONALINFO *o) { GETTER(*o = r->o); }
int DssSetOptionalHeaderInfo(uint32_t handle, const DSSOPTIONALINFO *o)
{
	SETTER({ uint32_t q = r->o.Quality;
		r->o = *o; r->o.Quality = q; r->o.OptionItemCapacity = N_OPTION; r->o.VerbalCommentCapacity = N_VERBAL;
		r->o.WorkTypeID[16] = r->o.Notes[100] = 0; });
}

int DssGetFileFormat(uint32_t handle, uint32_t *v) { GETTER(*v = r->FileFormat); }
int DssGetEncryptStatus(uint32_t handle, uint32_t *v) { GETTER(*v = r->EncryptStatus); }
int DssGetLicenseID(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.LicenseID); }

static void copy_str(char *dst, const char *src, size_t n) { size_t i = 0; for (; src && src[i] && i + 1 < n; i++) dst[i] = src[i]; dst[i] = 0; }

int DssGetAuthorID(uint32_t handle, char *v) { GETTER(copy_str(v, r->h.AuthorID, 17)); }
int DssSetAuthorID(uint32_t handle, const char *v) { SETTER(copy_str(r->h.AuthorID, v, 17)); }
int DssGetTypistID(uint32_t handle, char *v) { GETTER(copy_str(v, r->h.TypistID, 17)); }
int DssSetTypistID(uint32_t handle, const char *v) { SETTER(copy_str(r->h.TypistID, v, 17)); }
int DssGetWorkTypeID(uint32_t handle, char *v) { GETTER(copy_str(v, r->o.WorkTypeID, 17)); }
int DssSetWorkTypeID(uint32_t handle, const char *v) { SETTER(copy_str(r->o.WorkTypeID, v, 17)); }
int DssGetNotes(uint32_t handle, char *v) { GETTER(copy_str(v, r->o.Notes, 101)); }
int DssSetNotes(uint32_t handle, const char *v) { SETTER(copy_str(r->o.Notes, v, 101)); }

int DssGetJobNumber(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.JobNumber); }
int DssSetJobNumber(uint32_t handle, uint32_t v) { SETTER(r->h.JobNumber = v); }
int DssGetObjectWord(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.ObjectWord); }
int DssSetObjectWord(uint32_t handle, uint32_t v) { SETTER(r->h.ObjectWord = v); }
int DssGetProcessWord(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.ProcessWord); }
int DssSetProcessWord(uint32_t handle, uint32_t v) { SETTER(r->h.ProcessWord = v); }
int DssGetStatusWord(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.StatusWord); }
int DssSetStatusWord(uint32_t handle, uint32_t v) { SETTER(r->h.StatusWord = v); }
int DssGetPriorityLevel(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.PriorityLevel); }
int DssSetPriorityLevel(uint32_t handle, uint32_t v) { SETTER(r->h.PriorityLevel = v); }
int DssGetRecStartDateTime(uint32_t handle, DSSTIME *t) { GETTER(*t = r->h.RecStartDateTime); }
int DssSetRecStartDateTime(uint32_t handle, const DSSTIME *t) { SETTER(r->h.RecStartDateTime = *t); }
/* DssFormat.dll exports the start time setter by ordinal only */
__asm__(".globl \"#65\"\n.set \"#65\", DssSetRecStartDateTime");
int DssGetRecEndDateTime(uint32_t handle, DSSTIME *t) { GETTER(*t = r->h.RecEndDateTime); }
int DssSetRecEndDateTime(uint32_t handle, const DSSTIME *t) { SETTER(r->h.RecEndDateTime = *t); }
int DssGetRecTimeLength(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.RecTimeLength); }
int DssSetRecTimeLength(uint32_t handle, uint32_t v) { SETTER(r->h.RecTimeLength = v); }
int DssGetAttributeFlag(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.AttributeFlag); }
int DssSetAttributeFlag(uint32_t handle, uint32_t v) { SETTER(r->h.AttributeFlag = v); }
int DssGetQuality(uint32_t handle, uint32_t *v) { GETTER(*v = r->o.Quality); }
int DssGetQualityDetail(uint32_t handle, DSSQUALITYDETAIL *d) { GETTER(*d = r->q; d->Quality = r->o.Quality); }
int DssGetDssStatus(uint32_t handle, uint32_t *v) { GETTER(*v = r->o.DssStatus); }
int DssSetDssStatus(uint32_t handle, uint32_t v) { SETTER(r->o.DssStatus = v); }
int DssGetPriorityStatus(uint32_t handle, uint32_t *v) { GETTER(*v = r->o.PriorityStatus); }
int DssSetPriorityStatus(uint32_t handle, uint32_t v) { SETTER(r->o.PriorityStatus = v); }
int DssGetPlaybackPosition(uint32_t handle, uint32_t *v) { GETTER(*v = r->o.PlaybackPosition); }
int DssSetPlaybackPosition(uint32_t handle, uint32_t v) { SETTER(r->o.PlaybackPosition = v); }

/* index marks: positions, ended by 0xFFFFFFFF */
static uint32_t count_marks(const record_t *r) { uint32_t n = 0; while (n < N_INDEX && r->h.IndexMarks[n] != 0xFFFFFFFFu) n++; return n; }
int DssGetIndexMarkCapacity(uint32_t handle, uint32_t *v) { GETTER(*v = r->h.IndexMarkCapacity); }
int DssGetIndexMarks(uint32_t handle, uint32_t *marks, uint32_t *count, uint32_t max)
{
	GETTER({ uint32_t n = count_marks(r); if (n > max) n = max; memcpy(marks, r->h.IndexMarks, n * 4); *count = n; });
}
int DssSetIndexMarks(uint32_t handle, const uint32_t *marks, uint32_t count)
{
	if (count > N_INDEX) return R_BUFFER_OVER;
	SETTER({ for (uint32_t i = 0; i < N_INDEX; i++) r->h.IndexMarks[i] = i < count ? marks[i] : 0xFFFFFFFFu; });
}
int DssInsertIndexMark(uint32_t handle, uint32_t pos)
{
	file_t *f = get(handle);
	uint32_t n, i;
	if (f == NULL) return R_INVALID_PARAM;
	n = count_marks(&f->r);
	if (n >= N_INDEX) return R_NOT_INSERTED;
	for (i = 0; i < n; i++) if (f->r.h.IndexMarks[i] == pos) return R_NOT_INSERTED;
	for (i = n; i > 0 && f->r.h.IndexMarks[i - 1] > pos; i--) f->r.h.IndexMarks[i] = f->r.h.IndexMarks[i - 1];
	f->r.h.IndexMarks[i] = pos;
	return save_field(f);
}
int DssDeleteIndexMark(uint32_t handle, uint32_t pos)
{
	file_t *f = get(handle);
	uint32_t n, i;
	if (f == NULL) return R_INVALID_PARAM;
	n = count_marks(&f->r);
	for (i = 0; i < n && f->r.h.IndexMarks[i] != pos; i++) ;
	if (i == n) return R_NOT_DELETED;
	for (; i + 1 < N_INDEX; i++) f->r.h.IndexMarks[i] = f->r.h.IndexMarks[i + 1];
	f->r.h.IndexMarks[N_INDEX - 1] = 0xFFFFFFFFu;
	return save_field(f);
}

/* option items: all slots, an empty name means unused */
int DssGetOptionItemCapacity(uint32_t handle, uint32_t *v) { GETTER(*v = r->o.OptionItemCapacity); }
int DssGetOptionItems(uint32_t handle, DSSOPTIONITEM *items, uint32_t *count, uint32_t max)
{
	GETTER({ uint32_t n = max < N_OPTION ? max : N_OPTION; memcpy(items, r->o.OptionItems, n * sizeof *items); *count = n; });
}
int DssSetOptionItems(uint32_t handle, const DSSOPTIONITEM *items, uint32_t count)
{
	if (count > N_OPTION) return R_BUFFER_OVER;
	SETTER({ memset(r->o.OptionItems, 0, sizeof r->o.OptionItems); memcpy(r->o.OptionItems, items, count * sizeof *items);
		for (uint32_t i = 0; i < N_OPTION; i++) { r->o.OptionItems[i].Name[16] = 0; r->o.OptionItems[i].Id[20] = 0; } });
}

/* verbal comments: (start, end) pairs, ended by a start of 0xFFFFFFFF */
static uint32_t count_verbal(const record_t *r) { uint32_t n = 0; while (n < N_VERBAL && r->o.VerbalComments[n].StartTime != 0xFFFFFFFFu) n++; return n; }
int DssGetVerbalCommentCapacity(uint32_t handle, uint32_t *v) { GETTER(*v = r->o.VerbalCommentCapacity); }
int DssGetVerbalComments(uint32_t handle, DSSVERBALCOMMENT *c, uint32_t *count, uint32_t max)
{
	GETTER({ uint32_t n = count_verbal(r); if (n > max) n = max; memcpy(c, r->o.VerbalComments, n * sizeof *c); *count = n; });
}
int DssSetVerbalComments(uint32_t handle, const DSSVERBALCOMMENT *c, uint32_t count)
{
	if (count > N_VERBAL) return R_BUFFER_OVER;
	SETTER({ for (uint32_t i = 0; i < N_VERBAL; i++) { if (i < count) r->o.VerbalComments[i] = c[i];
		else r->o.VerbalComments[i].StartTime = r->o.VerbalComments[i].EndTime = 0xFFFFFFFFu; } });
}
int DssInsertVerbalComment(uint32_t handle, const DSSVERBALCOMMENT *c)
{
	file_t *f = get(handle);
	uint32_t n, i;
	if (f == NULL || c == NULL) return R_INVALID_PARAM;
	n = count_verbal(&f->r);
	if (n >= N_VERBAL) return R_NOT_INSERTED;
	for (i = n; i > 0 && f->r.o.VerbalComments[i - 1].StartTime > c->StartTime; i--) f->r.o.VerbalComments[i] = f->r.o.VerbalComments[i - 1];
	f->r.o.VerbalComments[i] = *c;
	return save_field(f);
}
int DssDeleteVerbalComment(uint32_t handle, uint32_t pos)
{
	file_t *f = get(handle);
	uint32_t n, i;
	if (f == NULL) return R_INVALID_PARAM;
	n = count_verbal(&f->r);
	for (i = 0; i < n && f->r.o.VerbalComments[i].StartTime != pos; i++) ;
	if (i == n) return R_NOT_DELETED;
	for (; i + 1 < N_VERBAL; i++) f->r.o.VerbalComments[i] = f->r.o.VerbalComments[i + 1];
	f->r.o.VerbalComments[N_VERBAL - 1].StartTime = f->r.o.VerbalComments[N_VERBAL - 1].EndTime = 0xFFFFFFFFu;
	return save_field(f);
}

/* DssEncryptW / DssDecryptW (DssCryptMulti): the audio part (everything before the header block) is
 * turned into "DSSENC01" + a 4-byte password check + the audio XORed with a keystream drawn from the
 * password; the header block is kept and its EncryptStatus set (1) or cleared. Paths may use '\'. */
#define ENC_MAGIC "DSSENC01"
#define R_ENCRYPTED 24
#define R_DECRYPT 25
#define R_INVALID_PASSWORD 26
#define R_MEM_ALLOC 27
typedef unsigned char (*dss_progress_cb)(int progress, int param);

static uint64_t fnv64(const char *s, uint64_t h)
{
	for (; *s; s++) { h ^= (unsigned char)*s; h *= 1099511628211ULL; }
	return h;
}

static void xor_stream(unsigned char *data, long n, const char *password)
{
	uint64_t x = fnv64(password, 14695981039346656037ULL) | 1;
	for (long i = 0; i < n; i++) {
		x ^= x << 13; x ^= x >> 7; x ^= x << 17;
		data[i] ^= (unsigned char)(x >> 24);
	}
}

static void unix_path(const uint16_t *w, char *out, size_t n)
{
	utf16_to_utf8(w, out, n);
	for (char *p = out; *p; p++) if (*p == '\\') *p = '/';
}

/* the audio part of a file (without the header block) into a new buffer */
static int read_audio(const char *path, unsigned char **data, long *len)
{
	FILE *f = fopen(path, "rb");
	long block, size;
	if (f == NULL) return R_FILE_NOT_FOUND;
	block = block_size(f, NULL);
	fseek(f, 0, SEEK_END);
	size = ftell(f) - block;
	*data = malloc(size > 0 ? (size_t)size : 1);
	if (*data == NULL) { fclose(f); return R_MEM_ALLOC; }
	fseek(f, 0, SEEK_SET);
	if (size > 0 && fread(*data, (size_t)size, 1, f) != 1) { fclose(f); free(*data); return R_READ_FAULT; }
	fclose(f);
	*len = size;
	return R_SUCCESS;
}

static int write_file(const char *path, const unsigned char *head, long headLen, const unsigned char *data, long len, const record_t *r)
{
	FILE *f = fopen(path, "wb");
	if (f == NULL) return R_WRITE_FAULT;
	if ((headLen > 0 && fwrite(head, (size_t)headLen, 1, f) != 1) || (len > 0 && fwrite(data, (size_t)len, 1, f) != 1)) { fclose(f); return R_WRITE_FAULT; }
	fclose(f);
	return save(path, r);
}

static int cancelled(dss_progress_cb callback, int progress, int param)
{
	return callback != NULL && callback(progress, param) != 0;
}

int DssEncryptW(const uint16_t *dest, const uint16_t *source, const uint16_t *password, dss_progress_cb callback, int param)
{
	char d[4096], s[4096], pw[1024];
	unsigned char head[12], *data;
	long len;
	uint32_t check;
	record_t r;
	int res;
	if (dest == NULL || source == NULL || password == NULL) return R_INVALID_PARAM;
	unix_path(dest, d, sizeof d); unix_path(source, s, sizeof s); utf16_to_utf8(password, pw, sizeof pw);
	if (!*pw) return R_INVALID_PARAM;
	if ((res = load(s, &r)) != R_SUCCESS) return res;
	if (r.EncryptStatus) return R_ENCRYPTED;
	if ((res = read_audio(s, &data, &len)) != R_SUCCESS) return res;
	if (cancelled(callback, 0, param)) { free(data); return R_FAIL; }
	check = (uint32_t)fnv64(pw, 1469598103934665603ULL);
	memcpy(head, ENC_MAGIC, 8); memcpy(head + 8, &check, 4);
	xor_stream(data, len, pw);
	r.EncryptStatus = 1;
	res = write_file(d, head, 12, data, len, &r);
	free(data);
	if (res == R_SUCCESS && cancelled(callback, 100, param)) return R_FAIL;
	return res;
}

int DssDecryptW(const uint16_t *dest, const uint16_t *source, const uint16_t *password, dss_progress_cb callback, int param)
{
	char d[4096], s[4096], pw[1024];
	unsigned char *data;
	long len;
	uint32_t check;
	record_t r;
	int res;
	if (dest == NULL || source == NULL || password == NULL) return R_INVALID_PARAM;
	unix_path(dest, d, sizeof d); unix_path(source, s, sizeof s); utf16_to_utf8(password, pw, sizeof pw);
	if ((res = load(s, &r)) != R_SUCCESS) return res;
	if (!r.EncryptStatus) return R_DECRYPT;
	if ((res = read_audio(s, &data, &len)) != R_SUCCESS) return res;
	check = (uint32_t)fnv64(pw, 1469598103934665603ULL);
	if (len < 12 || memcmp(data, ENC_MAGIC, 8) != 0) { free(data); return R_DECRYPT; }
	if (memcmp(data + 8, &check, 4) != 0) { free(data); return R_INVALID_PASSWORD; }
	if (cancelled(callback, 0, param)) { free(data); return R_FAIL; }
	xor_stream(data + 12, len - 12, pw);
	r.EncryptStatus = 0;
	res = write_file(d, NULL, 0, data + 12, len - 12, &r);
	free(data);
	if (res == R_SUCCESS && cancelled(callback, 100, param)) return R_FAIL;
	return res;
}

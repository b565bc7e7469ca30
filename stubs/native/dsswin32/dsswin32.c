/* Stand-in for the kernel32/user32/advapi32 entries that DSS.dll calls (DSS.UtilityLib.Win32), for Linux:
 * named file mappings on POSIX shared memory, window messages through X11 (the ClientMessage that Mono's
 * WinForms driver turns into a posted message), free disk space from statvfs, and the Base provider's RC4
 * with an MD5-derived 40-bit key. DSS.dll.config maps each entry here by name. */
#include <stdint.h>
#include <string.h>
#include <stdlib.h>
#include <stdio.h>
#include <errno.h>
#include <fcntl.h>
#include <unistd.h>
#include <pthread.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/file.h>
#include <sys/statvfs.h>
#include <dlfcn.h>

#define ERROR_FILE_NOT_FOUND 2u
#define ERROR_INVALID_HANDLE 6u
#define ERROR_INVALID_PARAMETER 87u
#define ERROR_ALREADY_EXISTS 183u
#define NTE_BAD_KEY 0x80090003u
#define NTE_BAD_ALGID 0x80090008u
#define NTE_NO_KEY 0x8009000Du

static __thread uint32_t last_error;
uint32_t GetLastError(void) { return last_error; }

/* ---- named file mappings ---------------------------------------------------------------------------------
 * Every process that holds a mapping keeps a shared flock on it; the last one to close removes it, and a
 * mapping nobody holds any more (its processes died) counts as absent, as a Windows mapping would be. */
#define MAX_MAPPINGS 64
typedef struct { int used; int fd; char name[256]; } mapping_t;
static mapping_t mappings[MAX_MAPPINGS];
typedef struct { void *ptr; size_t size; } view_t;
static view_t views[256];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void shm_name(const char *name, char *out, size_t n)
{
	size_t i = 1;
	out[0] = '/';
	for (; *name && i + 1 < n; name++)
		out[i++] = (*name == '/' || *name == '\\') ? '_' : *name;
	out[i] = 0;
}

static void *add_mapping(int fd, const char *shm)
{
	pthread_mutex_lock(&lock);
	for (int i = 0; i < MAX_MAPPINGS; i++) {
		if (!mappings[i].used) {
			mappings[i].used = 1;
			mappings[i].fd = fd;
			snprintf(mappings[i].name, sizeof mappings[i].name, "%s", shm);
			pthread_mutex_unlock(&lock);
			return (void *)(intptr_t)(0x1000 + i);
		}
	}
	pthread_mutex_unlock(&lock);
	close(fd);
	last_error = ERROR_INVALID_HANDLE;
	return NULL;
}

static mapping_t *get_mapping(void *h)
{
	intptr_t i = (intptr_t)h - 0x1000;
	if (i < 0 || i >= MAX_MAPPINGS || !mappings[i].used)
		return NULL;
	return &mappings[i];
}

void *CreateFileMapping(void *hFile, void *attributes, uint32_t protect, uint32_t sizeHigh, uint32_t sizeLow, const char *name)
{
	char shm[260];
	int fd;
	off_t size = ((off_t)sizeHigh << 32) | sizeLow;
	(void)attributes; (void)protect;
	if ((intptr_t)hFile != -1 || size == 0) {	/* only paging-file backed mappings are used here */
		last_error = ERROR_INVALID_PARAMETER;
		return NULL;
	}
	if (name == NULL) {
		static int serial;
		snprintf(shm, sizeof shm, "/dsswin32-%d-%d", (int)getpid(), ++serial);
	} else
		shm_name(name, shm, sizeof shm);
	fd = shm_open(shm, O_RDWR | O_CREAT, 0600);
	if (fd < 0) {
		last_error = ERROR_FILE_NOT_FOUND;
		return NULL;
	}
	if (flock(fd, LOCK_EX | LOCK_NB) == 0) {
		/* nobody else holds it: a new mapping, or one left by dead processes; start it zeroed */
		if (ftruncate(fd, 0) != 0 || ftruncate(fd, size) != 0) {
			close(fd);
			last_error = ERROR_INVALID_PARAMETER;
			return NULL;
		}
		flock(fd, LOCK_SH);
		last_error = 0;
	} else {
		flock(fd, LOCK_SH);
		last_error = ERROR_ALREADY_EXISTS;
	}
	if (name == NULL)
		shm_unlink(shm);
	return add_mapping(fd, name == NULL ? "" : shm);
}

void *OpenFileMapping(uint32_t access, int inherit, const char *name)
{
	char shm[260];
	int fd;
	(void)access; (void)inherit;
	if (name == NULL) {
		last_error = ERROR_INVALID_PARAMETER;
		return NULL;
	}
	shm_name(name, shm, sizeof shm);
	fd = shm_open(shm, O_RDWR, 0);
	if (fd < 0) {
		last_error = ERROR_FILE_NOT_FOUND;
		return NULL;
	}
	if (flock(fd, LOCK_EX | LOCK_NB) == 0) {
		/* left over by processes that are gone: as on Windows, it no longer exists */
		shm_unlink(shm);
		close(fd);
		last_error = ERROR_FILE_NOT_FOUND;
		return NULL;
	}
	flock(fd, LOCK_SH);
	last_error = 0;
	return add_mapping(fd, shm);
}

void *MapViewOfFile(void *h, uint32_t access, uint32_t offHigh, uint32_t offLow, uint32_t bytes32)
{
	mapping_t *m = get_mapping(h);
	struct stat st;
	void *p;
	off_t off = ((off_t)offHigh << 32) | offLow;
	size_t bytes = bytes32;
	(void)access;
	if (m == NULL || fstat(m->fd, &st) != 0) {
		last_error = ERROR_INVALID_HANDLE;
		return NULL;
	}
	if (bytes == 0)
		bytes = (size_t)(st.st_size - off);
	p = mmap(NULL, bytes, PROT_READ | PROT_WRITE, MAP_SHARED, m->fd, off);
	if (p == MAP_FAILED) {
		last_error = ERROR_INVALID_PARAMETER;
		return NULL;
	}
	pthread_mutex_lock(&lock);
	for (int i = 0; i < 256; i++)
		if (views[i].ptr == NULL) { views[i].ptr = p; views[i].size = bytes; break; }
	pthread_mutex_unlock(&lock);
	return p;
}

int UnmapViewOfFile(void *p)
{
	int ok = 0;
	pthread_mutex_lock(&lock);
	for (int i = 0; i < 256; i++)
		if (p != NULL && views[i].ptr == p) {
			munmap(p, views[i].size);
			views[i].ptr = NULL;
			ok = 1;
			break;
		}
	pthread_mutex_unlock(&lock);
	if (!ok)
		last_error = ERROR_INVALID_PARAMETER;
	return ok;
}

int CloseHandle(void *h)
{
	mapping_t *m = get_mapping(h);
	if (m == NULL) {
		last_error = ERROR_INVALID_HANDLE;
		return 0;
	}
	pthread_mutex_lock(&lock);
	if (m->name[0] && flock(m->fd, LOCK_EX | LOCK_NB) == 0)
		shm_unlink(m->name);		/* the last holder removes it */
	close(m->fd);
	m->used = 0;
	pthread_mutex_unlock(&lock);
	return 1;
}

/* ---- disk space --------------------------------------------------------------------------------------------- */
int GetDiskFreeSpaceEx(const char *dir, uint64_t *avail, uint64_t *total, uint64_t *totalFree)
{
	struct statvfs s;
	if (dir == NULL || statvfs(dir, &s) != 0) {
		last_error = ERROR_FILE_NOT_FOUND;
		return 0;
	}
	if (avail) *avail = (uint64_t)s.f_bavail * s.f_frsize;
	if (total) *total = (uint64_t)s.f_blocks * s.f_frsize;
	if (totalFree) *totalFree = (uint64_t)s.f_bfree * s.f_frsize;
	return 1;
}

/* ---- windows (X11) ------------------------------------------------------------------------------------------
 * libX11 is opened at run time (no X11 headers or link needed); the types are the few Xlib ones used here. */
typedef struct {
	int type; unsigned long serial; int send_event; void *display; unsigned long window;
	unsigned long message_type; int format; long l[5];
} client_message_t;
typedef union { client_message_t xclient; long pad[24]; } xevent_t;
#define X_CLIENT_MESSAGE 33

static struct {
	int loaded;
	void *(*OpenDisplay)(const char *);
	int (*CloseDisplay)(void *);
	unsigned long (*InternAtom)(void *, const char *, int);
	int (*SendEvent)(void *, unsigned long, int, long, xevent_t *);
	int (*Sync)(void *, int);
	void *(*SetErrorHandler)(void *);
	int (*GetWindowAttributes)(void *, unsigned long, void *);
} x;

static int x_error;
static int on_x_error(void *d, void *e) { (void)d; (void)e; x_error = 1; return 0; }

static void *x_open(void)
{
	if (!x.loaded) {
		void *lib = dlopen("libX11.so.6", RTLD_NOW | RTLD_GLOBAL);
		x.loaded = 1;
		if (lib == NULL)
			return NULL;
		x.OpenDisplay = dlsym(lib, "XOpenDisplay");
		x.CloseDisplay = dlsym(lib, "XCloseDisplay");
		x.InternAtom = dlsym(lib, "XInternAtom");
		x.SendEvent = dlsym(lib, "XSendEvent");
		x.Sync = dlsym(lib, "XSync");
		x.SetErrorHandler = dlsym(lib, "XSetErrorHandler");
		x.GetWindowAttributes = dlsym(lib, "XGetWindowAttributes");
	}
	if (x.OpenDisplay == NULL || x.GetWindowAttributes == NULL)
		return NULL;
	return x.OpenDisplay(NULL);
}

/* Delivers msg to the window as a posted message: Mono's X11 driver turns a ClientMessage of type
 * _SWF_PostMessageAtom (hwnd, msg, wParam, lParam) into a message for that window's queue. */
intptr_t SendMessage(void *hwnd, uint32_t msg, int wParam, int lParam)
{
	void *d = x_open(), *old;
	xevent_t ev;
	if (d == NULL)
		return 0;
	old = x.SetErrorHandler((void *)on_x_error);
	x_error = 0;
	memset(&ev, 0, sizeof ev);
	ev.xclient.type = X_CLIENT_MESSAGE;
	ev.xclient.display = d;
	ev.xclient.window = (unsigned long)hwnd;
	ev.xclient.message_type = x.InternAtom(d, "_SWF_PostMessageAtom", 0);
	ev.xclient.format = 32;
	ev.xclient.l[0] = (long)(intptr_t)hwnd;
	ev.xclient.l[1] = (long)msg;
	ev.xclient.l[2] = (long)wParam;
	ev.xclient.l[3] = (long)lParam;
	x.SendEvent(d, (unsigned long)hwnd, 0, 0, &ev);
	x.Sync(d, 0);
	x.SetErrorHandler(old);
	x.CloseDisplay(d);
	return 0;
}

int IsWindow(void *hwnd)
{
	void *d, *old;
	long attributes[64];
	int ok;
	if (hwnd == NULL || (d = x_open()) == NULL)
		return 0;
	old = x.SetErrorHandler((void *)on_x_error);
	x_error = 0;
	ok = x.GetWindowAttributes(d, (unsigned long)hwnd, attributes) != 0;
	x.Sync(d, 0);
	ok = ok && !x_error;
	x.SetErrorHandler(old);
	x.CloseDisplay(d);
	return ok;
}

/* Only the two metrics DSS asks for: SM_REMOTESESSION (0x1000) and SM_SERVERR2 (89). This is no terminal
 * server session and no Server 2003 R2, so both are 0, as they are on a local Windows console. */
int GetSystemMetrics(int index)
{
	(void)index;
	return 0;
}

/* ---- CryptoAPI: MD5 hash and RC4 key derived as the Base provider does -------------------------------------- */
typedef struct { uint32_t a, b, c, d; uint64_t len; unsigned char buf[64]; } md5_t;

static uint32_t rol(uint32_t x, int c) { return (x << c) | (x >> (32 - c)); }

static void md5_block(md5_t *m, const unsigned char *p)
{
	static const uint32_t K[64] = {
		0xd76aa478, 0xe8c7b756, 0x242070db, 0xc1bdceee, 0xf57c0faf, 0x4787c62a, 0xa8304613, 0xfd469501,
		0x698098d8, 0x8b44f7af, 0xffff5bb1, 0x895cd7be, 0x6b901122, 0xfd987193, 0xa679438e, 0x49b40821,
		0xf61e2562, 0xc040b340, 0x265e5a51, 0xe9b6c7aa, 0xd62f105d, 0x02441453, 0xd8a1e681, 0xe7d3fbc8,
		0x21e1cde6, 0xc33707d6, 0xf4d50d87, 0x455a14ed, 0xa9e3e905, 0xfcefa3f8, 0x676f02d9, 0x8d2a4c8a,
		0xfffa3942, 0x8771f681, 0x6d9d6122, 0xfde5380c, 0xa4beea44, 0x4bdecfa9, 0xf6bb4b60, 0xbebfbc70,
		0x289b7ec6, 0xeaa127fa, 0xd4ef3085, 0x04881d05, 0xd9d4d039, 0xe6db99e5, 0x1fa27cf8, 0xc4ac5665,
		0xf4292244, 0x432aff97, 0xab9423a7, 0xfc93a039, 0x655b59c3, 0x8f0ccc92, 0xffeff47d, 0x85845dd1,
		0x6fa87e4f, 0xfe2ce6e0, 0xa3014314, 0x4e0811a1, 0xf7537e82, 0xbd3af235, 0x2ad7d2bb, 0xeb86d391 };
	static const int R[64] = { 7, 12, 17, 22, 7, 12, 17, 22, 7, 12, 17, 22, 7, 12, 17, 22,
		5, 9, 14, 20, 5, 9, 14, 20, 5, 9, 14, 20, 5, 9, 14, 20,
		4, 11, 16, 23, 4, 11, 16, 23, 4, 11, 16, 23, 4, 11, 16, 23,
		6, 10, 15, 21, 6, 10, 15, 21, 6, 10, 15, 21, 6, 10, 15, 21 };
	uint32_t w[16], a = m->a, b = m->b, c = m->c, d = m->d, f, t;
	int i, g;
	for (i = 0; i < 16; i++)
		w[i] = p[i * 4] | (p[i * 4 + 1] << 8) | (p[i * 4 + 2] << 16) | ((uint32_t)p[i * 4 + 3] << 24);
	for (i = 0; i < 64; i++) {
		if (i < 16) { f = (b & c) | (~b & d); g = i; }
		else if (i < 32) { f = (d & b) | (~d & c); g = (5 * i + 1) % 16; }
		else if (i < 48) { f = b ^ c ^ d; g = (3 * i + 5) % 16; }
		else { f = c ^ (b | ~d); g = (7 * i) % 16; }
		t = d; d = c; c = b;
		b = b + rol(a + f + K[i] + w[g], R[i]);
		a = t;
	}
	m->a += a; m->b += b; m->c += c; m->d += d;
}

static void md5_init(md5_t *m) { m->a = 0x67452301; m->b = 0xefcdab89; m->c = 0x98badcfe; m->d = 0x10325476; m->len = 0; }

static void md5_update(md5_t *m, const unsigned char *p, size_t n)
{
	size_t have = (size_t)(m->len % 64);
	m->len += n;
	while (n > 0) {
		size_t k = 64 - have < n ? 64 - have : n;
		memcpy(m->buf + have, p, k);
		have += k; p += k; n -= k;
		if (have == 64) { md5_block(m, m->buf); have = 0; }
	}
}

static void md5_final(md5_t *m, unsigned char out[16])
{
	unsigned char pad[72] = { 0x80 };
	uint64_t bits = m->len * 8;
	size_t have = (size_t)(m->len % 64), padlen = have < 56 ? 56 - have : 120 - have;
	unsigned char lenb[8];
	for (int i = 0; i < 8; i++) lenb[i] = (unsigned char)(bits >> (8 * i));
	md5_update(m, pad, padlen);
	md5_update(m, lenb, 8);
	uint32_t v[4] = { m->a, m->b, m->c, m->d };
	for (int i = 0; i < 16; i++) out[i] = (unsigned char)(v[i / 4] >> (8 * (i % 4)));
}

#define CALG_MD5 0x8003u
#define CALG_RC4 0x6801u
#define AT_KEYEXCHANGE 1u
#define AT_SIGNATURE 2u
#define CRYPT_NO_SALT 0x10u

typedef struct { int user_keys; } prov_t;
typedef struct { md5_t md5; int done; unsigned char value[16]; } hash_t;
typedef struct { int rc4; unsigned char s[256]; unsigned i, j; } key_t_;

int CryptAcquireContext(void **prov, const char *container, const char *provider, uint32_t type, uint32_t flags)
{
	(void)container; (void)provider; (void)type; (void)flags;
	*prov = calloc(1, sizeof(prov_t));
	return *prov != NULL;
}

int CryptReleaseContext(void *prov, uint32_t flags) { (void)flags; free(prov); return 1; }

/* The provider keeps no key container, so a user key exists only once CryptGenKey has made it. */
int CryptGetUserKey(void *prov, uint32_t spec, void **key)
{
	prov_t *p = prov;
	*key = NULL;
	if (p == NULL || !(p->user_keys & (1 << spec))) {
		last_error = NTE_NO_KEY;
		return 0;
	}
	*key = calloc(1, sizeof(key_t_));
	return 1;
}

/* Key pairs (AT_SIGNATURE, AT_KEYEXCHANGE) are only noted as present; nothing here signs or exchanges keys. */
int CryptGenKey(void *prov, uint32_t alg, uint32_t flags, void **key)
{
	prov_t *p = prov;
	(void)flags;
	if (p == NULL || (alg != AT_SIGNATURE && alg != AT_KEYEXCHANGE)) {
		last_error = NTE_BAD_ALGID;
		return 0;
	}
	p->user_keys |= 1 << alg;
	*key = calloc(1, sizeof(key_t_));
	return 1;
}

int CryptCreateHash(void *prov, uint32_t alg, void *key, uint32_t flags, void **hash)
{
	hash_t *h;
	(void)prov; (void)key; (void)flags;
	if (alg != CALG_MD5) {
		last_error = NTE_BAD_ALGID;
		return 0;
	}
	h = calloc(1, sizeof(hash_t));
	md5_init(&h->md5);
	*hash = h;
	return 1;
}

int CryptHashData(void *hash, const unsigned char *data, uint32_t len, uint32_t flags)
{
	hash_t *h = hash;
	(void)flags;
	if (h == NULL || h->done) {
		last_error = ERROR_INVALID_PARAMETER;
		return 0;
	}
	md5_update(&h->md5, data, len);
	return 1;
}

int CryptDestroyHash(void *hash) { free(hash); return 1; }
int CryptDestroyKey(void *key) { free(key); return 1; }

/* Key length from the upper 16 bits of the flags, 40 bits when 0. Keys shorter than 128 bits get 11 zero
 * bytes of salt after the hash bytes unless CRYPT_NO_SALT is given. */
int CryptDeriveKey(void *prov, uint32_t alg, void *hash, uint32_t flags, void **key)
{
	hash_t *h = hash;
	key_t_ *k;
	unsigned char material[16] = { 0 };
	unsigned bits = flags >> 16, len, klen, i, j;
	(void)prov;
	if (h == NULL || alg != CALG_RC4) {
		last_error = NTE_BAD_ALGID;
		return 0;
	}
	if (!h->done) { md5_final(&h->md5, h->value); h->done = 1; }
	if (bits == 0) bits = 40;
	len = bits / 8;
	if (len > 16) len = 16;
	memcpy(material, h->value, len);
	klen = (len < 16 && !(flags & CRYPT_NO_SALT)) ? len + 11 : len;
	if (klen > 16) klen = 16;
	k = calloc(1, sizeof(key_t_));
	k->rc4 = 1;
	for (i = 0; i < 256; i++) k->s[i] = (unsigned char)i;
	for (i = j = 0; i < 256; i++) {
		unsigned char t = k->s[i];
		j = (j + t + material[i % klen]) & 255;
		k->s[i] = k->s[j];
		k->s[j] = t;
	}
	*key = k;
	return 1;
}

int CryptDecrypt(void *key, void *hash, int final, uint32_t flags, unsigned char *data, uint32_t *len)
{
	key_t_ *k = key;
	(void)hash; (void)final; (void)flags;
	if (k == NULL || !k->rc4) {
		last_error = NTE_BAD_KEY;
		return 0;
	}
	for (uint32_t n = 0; n < *len; n++) {
		unsigned char t;
		k->i = (k->i + 1) & 255;
		k->j = (k->j + k->s[k->i]) & 255;
		t = k->s[k->i]; k->s[k->i] = k->s[k->j]; k->s[k->j] = t;
		data[n] ^= k->s[(k->s[k->i] + k->s[k->j]) & 255];
	}
	return 1;
}

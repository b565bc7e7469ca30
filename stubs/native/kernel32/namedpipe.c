/* Stand-in for the kernel32 named-pipe calls of 025 and 027 NamedPipeMethod: \\.\pipe\<name> is a Unix socket <dir>/<name>. */
/* <dir> is $NAMED_PIPE_DIR, else /tmp/named-pipes. Handles are small numbers, so the callers' IntPtr.ToInt32() holds. */
#define _GNU_SOURCE
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <time.h>
#include <unistd.h>

#define INVALID_HANDLE_VALUE ((intptr_t)-1)
#define PIPE_NOWAIT 0x00000001u
#define ERROR_FILE_NOT_FOUND 2u
#define ERROR_INVALID_HANDLE 6u
#define ERROR_INVALID_PARAMETER 87u
#define ERROR_BROKEN_PIPE 109u
#define ERROR_NO_DATA 232u
#define ERROR_PIPE_CONNECTED 535u
#define ERROR_PIPE_LISTENING 536u

#define MAX_PIPES 1024

typedef struct {
	int used, gen;
	int server;     /* made by CreateNamedPipe */
	int listen_fd;  /* a server instance's bound socket until a client comes; -1 after, and for a client */
	int fd;         /* the connection, -1 while a server instance has no client */
	int nowait;     /* PIPE_NOWAIT: ConnectNamedPipe and ReadFile return at once */
	ino_t ino;      /* the socket file this server instance bound, removed on close if still its own */
	char path[sizeof(((struct sockaddr_un *)0)->sun_path)];
} pipe_t;

static pipe_t pipes[MAX_PIPES];
static int next_gen = 1;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static __thread uint32_t last_error;

static intptr_t fail(uint32_t err, intptr_t ret) { last_error = err; return ret; }

/* "\\.\pipe\Name" -> "<dir>/Name"; 0 when the name is not a local pipe name. */
static int pipe_path(const char *name, struct sockaddr_un *sa)
{
	const char *p = name ? strstr(name, "\\pipe\\") : NULL;
	const char *dir = getenv("NAMED_PIPE_DIR");
	if (!p || !p[6]) return 0;
	if (!dir || !*dir) dir = "/tmp/named-pipes";
	mkdir(dir, 01777);
	memset(sa, 0, sizeof *sa);
	sa->sun_family = AF_UNIX;
	if ((size_t)snprintf(sa->sun_path, sizeof sa->sun_path, "%s/%s", dir, p + 6) >= sizeof sa->sun_path) return 0;
	for (char *c = sa->sun_path + strlen(dir) + 1; *c; c++) if (*c == '/' || *c == '\\') *c = '_';
	return 1;
}

static intptr_t add_pipe(int listen_fd, int fd, int nowait, const struct sockaddr_un *sa)
{
	pthread_mutex_lock(&lock);
	for (int i = 0; i < MAX_PIPES; i++) {
		if (pipes[i].used) continue;
		pipe_t *p = &pipes[i];
		struct stat st;
		p->used = 1; p->gen = next_gen++ & 0xFFFFF; if (!p->gen) p->gen = next_gen++;
		p->server = listen_fd >= 0; p->listen_fd = listen_fd; p->fd = fd; p->nowait = nowait; p->ino = 0; p->path[0] = 0;
		if (listen_fd >= 0) { strcpy(p->path, sa->sun_path); if (stat(p->path, &st) == 0) p->ino = st.st_ino; }
		intptr_t h = ((intptr_t)p->gen << 10) | i;
		pthread_mutex_unlock(&lock);
		return h;
	}
	pthread_mutex_unlock(&lock);
	return -1;
}

/* Copies the entry for handle h into *out; 0 when h is not an open handle. */
static int get_pipe(intptr_t h, pipe_t *out)
{
	int i = (int)(h & 1023), ok;
	if (h <= 0) return 0;
	pthread_mutex_lock(&lock);
	ok = pipes[i].used && pipes[i].gen == (int)(h >> 10);
	if (ok) *out = pipes[i];
	pthread_mutex_unlock(&lock);
	return ok;
}

intptr_t CreateNamedPipe(const char *name, uint32_t openMode, uint32_t pipeMode, uint32_t maxInstances,
	uint32_t outBufferSize, uint32_t inBufferSize, uint32_t defaultTimeOut, void *securityAttributes)
{
	struct sockaddr_un sa;
	int s;
	intptr_t h;
	if (!pipe_path(name, &sa)) return fail(ERROR_INVALID_PARAMETER, INVALID_HANDLE_VALUE);
	s = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC | ((pipeMode & PIPE_NOWAIT) ? SOCK_NONBLOCK : 0), 0);
	if (s < 0) return fail(ERROR_INVALID_HANDLE, INVALID_HANDLE_VALUE);
	unlink(sa.sun_path);
	if (bind(s, (struct sockaddr *)&sa, sizeof sa) != 0 || listen(s, 16) != 0) {
		close(s);
		return fail(ERROR_INVALID_PARAMETER, INVALID_HANDLE_VALUE);
	}
	h = add_pipe(s, -1, (pipeMode & PIPE_NOWAIT) != 0, &sa);
	if (h < 0) { close(s); unlink(sa.sun_path); return fail(ERROR_INVALID_HANDLE, INVALID_HANDLE_VALUE); }
	return h;
}

static void unbind(const pipe_t *p)
{
	struct stat st;
	if (p->path[0] && stat(p->path, &st) == 0 && st.st_ino == p->ino) unlink(p->path);
	shutdown(p->listen_fd, SHUT_RDWR);
	close(p->listen_fd);
}

/* Non-waiting mode as Windows has it: FALSE with ERROR_PIPE_LISTENING until a client comes, then ERROR_PIPE_CONNECTED.
   A connected instance takes no other client (Windows: pipe busy), so its name goes until the server makes a new one. */
int ConnectNamedPipe(intptr_t h, void *overlapped)
{
	pipe_t p;
	int c, i = (int)(h & 1023);
	if (!get_pipe(h, &p) || !p.server) return (int)fail(ERROR_INVALID_HANDLE, 0);
	if (p.fd >= 0) return (int)fail(ERROR_PIPE_CONNECTED, 0);
	c = accept4(p.listen_fd, NULL, NULL, SOCK_CLOEXEC);
	if (c < 0) return (int)fail(p.nowait && (errno == EAGAIN || errno == EWOULDBLOCK) ? ERROR_PIPE_LISTENING : ERROR_BROKEN_PIPE, 0);
	pthread_mutex_lock(&lock);
	if (pipes[i].used && pipes[i].gen == (int)(h >> 10) && pipes[i].fd < 0) { pipes[i].fd = c; pipes[i].listen_fd = -1; }
	else { close(c); c = -1; }
	pthread_mutex_unlock(&lock);
	if (c < 0) return (int)fail(ERROR_INVALID_HANDLE, 0);
	unbind(&p);
	return p.nowait ? (int)fail(ERROR_PIPE_CONNECTED, 0) : 1;
}

/* Only pipe names open; anything else is not found. */
intptr_t CreateFile(const char *name, uint32_t access, uint32_t shareMode, void *securityAttributes,
	uint32_t creationDisposition, uint32_t flagsAndAttributes, intptr_t templateFile)
{
	struct sockaddr_un sa;
	int s;
	intptr_t h;
	if (!pipe_path(name, &sa)) return fail(ERROR_FILE_NOT_FOUND, INVALID_HANDLE_VALUE);
	s = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
	if (s < 0) return fail(ERROR_INVALID_HANDLE, INVALID_HANDLE_VALUE);
	if (connect(s, (struct sockaddr *)&sa, sizeof sa) != 0) { close(s); return fail(ERROR_FILE_NOT_FOUND, INVALID_HANDLE_VALUE); }
	h = add_pipe(-1, s, 0, &sa);
	if (h < 0) { close(s); return fail(ERROR_INVALID_HANDLE, INVALID_HANDLE_VALUE); }
	return h;
}

int ReadFile(intptr_t h, void *buffer, uint32_t toRead, int32_t *read, void *overlapped)
{
	pipe_t p;
	ssize_t r;
	if (read) *read = 0;
	if (!get_pipe(h, &p)) return (int)fail(ERROR_INVALID_HANDLE, 0);
	if (p.fd < 0) return (int)fail(ERROR_PIPE_LISTENING, 0);
	r = recv(p.fd, buffer, toRead, p.nowait ? MSG_DONTWAIT : 0);
	if (r > 0) { if (read) *read = (int32_t)r; return 1; }
	if (r < 0 && (errno == EAGAIN || errno == EWOULDBLOCK)) return (int)fail(ERROR_NO_DATA, 0);
	return (int)fail(ERROR_BROKEN_PIPE, 0);
}

int WriteFile(intptr_t h, const void *buffer, uint32_t toWrite, int32_t *written, void *overlapped)
{
	pipe_t p;
	uint32_t done = 0;
	if (written) *written = 0;
	if (!get_pipe(h, &p)) return (int)fail(ERROR_INVALID_HANDLE, 0);
	if (p.fd < 0) return (int)fail(ERROR_PIPE_LISTENING, 0);
	while (done < toWrite) {
		ssize_t r = send(p.fd, (const char *)buffer + done, toWrite - done, MSG_NOSIGNAL);
		if (r < 0 && errno == EINTR) continue;
		if (r <= 0) { if (written) *written = (int32_t)done; return (int)fail(ERROR_NO_DATA, 0); }
		done += (uint32_t)r;
	}
	if (written) *written = (int32_t)done;
	return 1;
}

/* Looks without taking: FALSE with ERROR_BROKEN_PIPE once the other end has gone and nothing is left to read. */
int PeekNamedPipe(intptr_t h, void *buffer, uint32_t size, int32_t *read, int32_t *avail, int32_t *left)
{
	pipe_t p;
	char c;
	int n = 0;
	ssize_t r;
	if (read) *read = 0;
	if (avail) *avail = 0;
	if (left) *left = 0;
	if (!get_pipe(h, &p)) return (int)fail(ERROR_INVALID_HANDLE, 0);
	if (p.fd < 0) return (int)fail(ERROR_PIPE_LISTENING, 0);
	r = recv(p.fd, &c, 1, MSG_PEEK | MSG_DONTWAIT);
	if (r == 0 || (r < 0 && errno != EAGAIN && errno != EWOULDBLOCK)) return (int)fail(ERROR_BROKEN_PIPE, 0);
	if (ioctl(p.fd, FIONREAD, &n) != 0) n = 0;
	if (avail) *avail = n;
	if (buffer && size && n > 0) { r = recv(p.fd, buffer, size, MSG_PEEK | MSG_DONTWAIT); if (read && r > 0) *read = (int32_t)r; }
	return 1;
}

int CloseHandle(intptr_t h)
{
	pipe_t p;
	int i = (int)(h & 1023);
	pthread_mutex_lock(&lock);
	if (h <= 0 || !pipes[i].used || pipes[i].gen != (int)(h >> 10)) { pthread_mutex_unlock(&lock); return (int)fail(ERROR_INVALID_HANDLE, 0); }
	p = pipes[i];
	pipes[i].used = 0;
	pthread_mutex_unlock(&lock);
	/* shutdown first, so that a call blocked on the socket in another thread returns */
	if (p.fd >= 0) { shutdown(p.fd, SHUT_RDWR); close(p.fd); }
	if (p.listen_fd >= 0) unbind(&p);
	return 1;
}

uint32_t GetLastError(void)
{
	return last_error;
}

void Sleep(uint32_t milliseconds)
{
	struct timespec ts = { milliseconds / 1000, (long)(milliseconds % 1000) * 1000000L };
	while (nanosleep(&ts, &ts) != 0 && errno == EINTR) { }
}

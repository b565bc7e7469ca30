/* Stand-in for the native FTP client library csftpav6.dll (the calls 005's FtpClient declares and RalroVel makes): plain FTP spoken over sockets. */
#include <arpa/inet.h>
#include <ctype.h>
#include <errno.h>
#include <netdb.h>
#include <poll.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

#define INVALID_CLIENT 0xFFFFFFFFu
#define MAX_CLIENTS 64

/* Error codes (FtpGetLastError) */
#define ERR_NONE 0u
#define ERR_INVALID_HANDLE 0x80050001u
#define ERR_HOST_NOT_FOUND 0x80050002u
#define ERR_CONNECT_FAILED 0x80050003u
#define ERR_LOGIN_FAILED 0x80050004u
#define ERR_NOT_CONNECTED 0x80050005u
#define ERR_COMMAND_FAILED 0x80050006u
#define ERR_DATA_CONNECTION 0x80050007u
#define ERR_LOCAL_FILE 0x80050008u
#define ERR_NOT_SUPPORTED 0x80050009u
#define ERR_TIMEOUT 0x8005000Au
#define ERR_NO_DIRECTORY 0x8005000Bu

/* FtpGetStatus values */
#define STATUS_IDLE 1
#define STATUS_DISCONNECT 5

/* Connect options (secure FTP and SSH are not spoken by this stand-in) */
#define OPTION_SECURE 0x1000u
#define OPTION_SECURE_AUTH 0x2000u
#define OPTION_SECURE_SHELL 0x4000u

typedef struct {
	uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SystemTime;

typedef struct {
	char szFileName[512];
	char szFileOwner[64];
	char szFileGroup[64];
	int32_t bIsDirectory;
	uint32_t dwFileSize;
	uint32_t dwFileLinks;
	uint32_t dwFileVersion;
	uint32_t dwFilePerms;
	SystemTime stFileDate;
} FileStatus;

typedef struct {
	int used;
	int sock;
	int timeout;
	char reply[1024];    /* text of the last server reply */
	char banner[1024];
	FileStatus *entries; /* open directory listing */
	int count, next;
} Client;

static Client clients[MAX_CLIENTS];
static __thread uint32_t last_error;

static int fail(uint32_t err)
{
	last_error = err;
	return -1;
}

static Client *get(uint32_t h)
{
	if (h == 0 || h > MAX_CLIENTS || !clients[h - 1].used) {
		last_error = ERR_INVALID_HANDLE;
		return NULL;
	}
	return &clients[h - 1];
}

static void set_timeout(int s, int seconds)
{
	struct timeval tv = { seconds > 0 ? seconds : 60, 0 };
	setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
	setsockopt(s, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv);
}

/* Mono's runtime signals interrupt socket calls (EINTR, not restarted with socket timeouts): they are resumed. */
static ssize_t recv_retry(int s, void *buf, size_t n)
{
	ssize_t r;
	while ((r = recv(s, buf, n, 0)) < 0 && errno == EINTR) {}
	return r;
}

static int connect_retry(int s, const struct sockaddr *addr, socklen_t len)
{
	if (connect(s, addr, len) == 0) return 0;
	if (errno != EINTR) return -1;
	struct pollfd p = { s, POLLOUT, 0 };
	int err = 0;
	socklen_t el = sizeof err;
	while (poll(&p, 1, -1) < 0) if (errno != EINTR) return -1;
	if (getsockopt(s, SOL_SOCKET, SO_ERROR, &err, &el) < 0 || err) return -1;
	return 0;
}

static int send_all(int s, const char *p, size_t n)
{
	while (n > 0) {
		ssize_t w = send(s, p, n, MSG_NOSIGNAL);
		if (w < 0 && errno == EINTR) continue;
		if (w <= 0) return -1;
		p += w; n -= (size_t)w;
	}
	return 0;
}

static int read_line(int s, char *buf, size_t max)
{
	size_t n = 0;
	for (;;) {
		char c;
		ssize_t r = recv_retry(s, &c, 1);
		if (r <= 0) return -1;
		if (c == '\n') break;
		if (c != '\r' && n + 1 < max) buf[n++] = c;
	}
	buf[n] = 0;
	return (int)n;
}

/* Reads a (multi-line) reply; returns its code, -1 when the connection is lost. */
static int read_reply(Client *c)
{
	char line[1024];
	if (read_line(c->sock, line, sizeof line) < 0) return -1;
	snprintf(c->reply, sizeof c->reply, "%s", line);
	if (strlen(line) < 3) return -1;
	int code = atoi(line);
	if (line[3] == '-') {
		char end[5];
		snprintf(end, sizeof end, "%.3s ", line);
		do {
			if (read_line(c->sock, line, sizeof line) < 0) return -1;
		} while (strncmp(line, end, 4) != 0);
		snprintf(c->reply, sizeof c->reply, "%s", line);
	}
	return code;
}

static int command(Client *c, const char *cmd, const char *param)
{
	char buf[1200];
	if (param && *param) snprintf(buf, sizeof buf, "%s %s\r\n", cmd, param);
	else snprintf(buf, sizeof buf, "%s\r\n", cmd);
	if (send_all(c->sock, buf, strlen(buf)) < 0) return -1;
	return read_reply(c);
}

/* Opens a passive data connection (to the control connection's peer, port from the 227 reply). */
static int open_data(Client *c)
{
	int code = command(c, "PASV", NULL);
	if (code != 227) { last_error = code < 0 ? ERR_NOT_CONNECTED : ERR_DATA_CONNECTION; return -1; }
	char *p = strchr(c->reply, '(');
	int h1, h2, h3, h4, p1, p2;
	if (!p || sscanf(p + 1, "%d,%d,%d,%d,%d,%d", &h1, &h2, &h3, &h4, &p1, &p2) != 6) { last_error = ERR_DATA_CONNECTION; return -1; }
	struct sockaddr_storage peer;
	socklen_t len = sizeof peer;
	if (getpeername(c->sock, (struct sockaddr *)&peer, &len) < 0) { last_error = ERR_NOT_CONNECTED; return -1; }
	((struct sockaddr_in *)&peer)->sin_port = htons((uint16_t)(p1 * 256 + p2));
	int s = socket(peer.ss_family, SOCK_STREAM, 0);
	if (s < 0) { last_error = ERR_DATA_CONNECTION; return -1; }
	set_timeout(s, c->timeout);
	if (connect_retry(s, (struct sockaddr *)&peer, len) < 0) { close(s); last_error = ERR_DATA_CONNECTION; return -1; }
	return s;
}

uint32_t FtpGetLastError(void) { return last_error; }

uint32_t FtpSetLastError(uint32_t err)
{
	uint32_t old = last_error;
	last_error = err;
	return old;
}

int FtpGetErrorStringA(uint32_t err, char *buf, int max)
{
	const char *t;
	switch (err) {
	case ERR_NONE: t = "No error"; break;
	case ERR_INVALID_HANDLE: t = "Invalid client handle"; break;
	case ERR_HOST_NOT_FOUND: t = "Unable to resolve host name"; break;
	case ERR_CONNECT_FAILED: t = "Unable to connect to the server"; break;
	case ERR_LOGIN_FAILED: t = "Login failed: user name or password rejected"; break;
	case ERR_NOT_CONNECTED: t = "Not connected to the server"; break;
	case ERR_COMMAND_FAILED: t = "The server rejected the command"; break;
	case ERR_DATA_CONNECTION: t = "Unable to open the data connection"; break;
	case ERR_LOCAL_FILE: t = "Unable to access the local file"; break;
	case ERR_NOT_SUPPORTED: t = "Secure FTP and SFTP are not supported"; break;
	case ERR_TIMEOUT: t = "The operation timed out"; break;
	case ERR_NO_DIRECTORY: t = "No directory listing is open"; break;
	default: t = "Unknown error"; break;
	}
	if (!buf || max <= 0) return (int)strlen(t);
	snprintf(buf, (size_t)max, "%s", t);
	return (int)strlen(buf);
}

int FtpInitializeA(const char *key, uint32_t reserved)
{
	(void)key; (void)reserved;
	last_error = ERR_NONE;
	return 1;
}

int FtpCreateSecurityCredentialsA(uint32_t protocol, uint32_t options, const char *user, const char *password,
	const char *store, const char *name, uint32_t reserved, uint32_t *credentials)
{
	(void)protocol; (void)options; (void)user; (void)password; (void)store; (void)name; (void)reserved; (void)credentials;
	return fail(ERR_NOT_SUPPORTED);
}

uint32_t FtpConnectA(const char *host, uint32_t port, const char *user, const char *password, uint32_t timeout,
	uint32_t options, uint32_t credentials)
{
	(void)credentials;
	if (options & (OPTION_SECURE | OPTION_SECURE_AUTH | OPTION_SECURE_SHELL)) { last_error = ERR_NOT_SUPPORTED; return INVALID_CLIENT; }
	int slot = -1;
	for (int i = 0; i < MAX_CLIENTS; i++) if (!clients[i].used) { slot = i; break; }
	if (slot < 0) { last_error = ERR_CONNECT_FAILED; return INVALID_CLIENT; }

	char service[16];
	snprintf(service, sizeof service, "%u", port ? port : 21u);
	struct addrinfo hints, *res = NULL;
	memset(&hints, 0, sizeof hints);
	hints.ai_socktype = SOCK_STREAM;
	hints.ai_family = AF_INET;
	if (!host || getaddrinfo(host, service, &hints, &res) != 0 || !res) { last_error = ERR_HOST_NOT_FOUND; return INVALID_CLIENT; }
	int s = socket(res->ai_family, SOCK_STREAM, 0);
	if (s < 0) { freeaddrinfo(res); last_error = ERR_CONNECT_FAILED; return INVALID_CLIENT; }
	set_timeout(s, (int)timeout);
	int rc = connect_retry(s, res->ai_addr, res->ai_addrlen);
	freeaddrinfo(res);
	if (rc < 0) { last_error = (errno == ETIMEDOUT || errno == EAGAIN) ? ERR_TIMEOUT : ERR_CONNECT_FAILED; close(s); return INVALID_CLIENT; }

	Client *c = &clients[slot];
	memset(c, 0, sizeof *c);
	c->sock = s;
	c->timeout = (int)timeout;
	int code = read_reply(c);
	if (code != 220) { close(s); last_error = ERR_CONNECT_FAILED; return INVALID_CLIENT; }
	snprintf(c->banner, sizeof c->banner, "%s", c->reply);
	code = command(c, "USER", user && *user ? user : "anonymous");
	if (code == 331) code = command(c, "PASS", password ? password : "");
	if (code != 230) { close(s); last_error = code < 0 ? ERR_CONNECT_FAILED : ERR_LOGIN_FAILED; return INVALID_CLIENT; }
	c->used = 1;
	last_error = ERR_NONE;
	return (uint32_t)(slot + 1);
}

int FtpCommandA(uint32_t h, const char *cmd, const char *param)
{
	Client *c = get(h);
	if (!c) return -1;
	int code = command(c, cmd, param);
	if (code < 0) return fail(ERR_NOT_CONNECTED);
	if (code >= 400) return fail(ERR_COMMAND_FAILED);
	return code;
}

int FtpIsConnected(uint32_t h)
{
	if (h == 0 || h > MAX_CLIENTS || !clients[h - 1].used) return 0;
	return 1;
}

int FtpLogout(uint32_t h)
{
	Client *c = get(h);
	if (!c) return -1;
	command(c, "QUIT", NULL);
	return 0;
}

int FtpDisconnect(uint32_t h)
{
	Client *c = get(h);
	if (!c) return -1;
	close(c->sock);
	free(c->entries);
	memset(c, 0, sizeof *c);
	return 0;
}

int FtpGetStatus(uint32_t h)
{
	if (!FtpIsConnected(h)) return STATUS_DISCONNECT;
	return STATUS_IDLE;
}

static int transfer_type(Client *c)
{
	int code = command(c, "TYPE", "I");
	if (code < 0) return fail(ERR_NOT_CONNECTED);
	if (code >= 400) return fail(ERR_COMMAND_FAILED);
	return 0;
}

/* The callers pass Windows paths (Mono maps '\\' only for managed file access): '\\' is taken as the folder separator. */
static const char *local_path(const char *p, char *buf, size_t max)
{
	snprintf(buf, max, "%s", p ? p : "");
	for (char *q = buf; *q; q++)
		if (*q == '\\') *q = '/';
	return buf;
}

int FtpPutFileA(uint32_t h, const char *local, const char *remote, uint32_t options, uint32_t reserved)
{
	(void)reserved;
	char path[4096];
	Client *c = get(h);
	if (!c) return -1;
	FILE *f = fopen(local_path(local, path, sizeof path), "rb");
	if (!f) return fail(ERR_LOCAL_FILE);
	if (transfer_type(c) < 0) { fclose(f); return -1; }
	int d = open_data(c);
	if (d < 0) { fclose(f); return -1; }
	int code = command(c, (options & 1) ? "APPE" : "STOR", remote);
	if (code != 150 && code != 125) { close(d); fclose(f); return fail(code < 0 ? ERR_NOT_CONNECTED : ERR_COMMAND_FAILED); }
	char buf[65536];
	size_t n;
	int ok = 1;
	while ((n = fread(buf, 1, sizeof buf, f)) > 0)
		if (send_all(d, buf, n) < 0) { ok = 0; break; }
	fclose(f);
	close(d);
	code = read_reply(c);
	if (!ok || (code != 226 && code != 250)) return fail(code < 0 ? ERR_NOT_CONNECTED : ERR_COMMAND_FAILED);
	return 0;
}

int FtpGetFileA(uint32_t h, const char *local, const char *remote, uint32_t options, uint32_t offset)
{
	(void)options; (void)offset;
	char path[4096];
	Client *c = get(h);
	if (!c) return -1;
	if (transfer_type(c) < 0) return -1;
	int d = open_data(c);
	if (d < 0) return -1;
	int code = command(c, "RETR", remote);
	if (code != 150 && code != 125) { close(d); return fail(code < 0 ? ERR_NOT_CONNECTED : ERR_COMMAND_FAILED); }
	FILE *f = fopen(local_path(local, path, sizeof path), "wb");
	if (!f) { close(d); read_reply(c); return fail(ERR_LOCAL_FILE); }
	char buf[65536];
	ssize_t n;
	int ok = 1;
	while ((n = recv_retry(d, buf, sizeof buf)) > 0)
		if (fwrite(buf, 1, (size_t)n, f) != (size_t)n) { ok = 0; break; }
	if (n < 0) ok = 0;
	fclose(f);
	close(d);
	code = read_reply(c);
	if (!ok || (code != 226 && code != 250)) { remove(path); return fail(ok ? (code < 0 ? ERR_NOT_CONNECTED : ERR_COMMAND_FAILED) : ERR_LOCAL_FILE); }
	return 0;
}

static int simple(uint32_t h, const char *cmd, const char *param, int want)
{
	Client *c = get(h);
	if (!c) return -1;
	int code = command(c, cmd, param);
	if (code < 0) return fail(ERR_NOT_CONNECTED);
	if (code != want) return fail(ERR_COMMAND_FAILED);
	return 0;
}

int FtpDeleteFileA(uint32_t h, const char *name) { return simple(h, "DELE", name, 250); }

int FtpChangeDirectoryA(uint32_t h, const char *path) { return simple(h, "CWD", path, 250); }

int FtpRenameFileA(uint32_t h, const char *from, const char *to)
{
	if (simple(h, "RNFR", from, 350) < 0) return -1;
	return simple(h, "RNTO", to, 250);
}

static uint32_t perms_of(const char *p)
{
	static const uint32_t bits[9] = { 0x400, 0x200, 0x100, 0x40, 0x20, 0x10, 4, 2, 1 };
	uint32_t v = p[0] == 'l' ? 0x1000 : 0;
	for (int i = 0; i < 9 && p[i + 1]; i++)
		if (p[i + 1] != '-') v |= bits[i];
	return v;
}

/* Parses one "ls -l" line: perms links owner group size month day time|year name. */
static int parse_entry(const char *line, FileStatus *e)
{
	static const char *months = "JanFebMarAprMayJunJulAugSepOctNovDec";
	char perms[16], owner[64], group[64], mon[8], tm[8];
	unsigned links, day;
	unsigned long long size;
	int pos = 0;
	if (sscanf(line, "%15s %u %63s %63s %llu %7s %u %7s %n", perms, &links, owner, group, &size, mon, &day, tm, &pos) < 8 || pos == 0)
		return 0;
	const char *m = strstr(months, mon);
	if (strlen(mon) != 3 || !m) return 0;
	memset(e, 0, sizeof *e);
	snprintf(e->szFileName, sizeof e->szFileName, "%s", line + pos);
	char *arrow = perms[0] == 'l' ? strstr(e->szFileName, " -> ") : NULL;
	if (arrow) *arrow = 0;
	snprintf(e->szFileOwner, sizeof e->szFileOwner, "%s", owner);
	snprintf(e->szFileGroup, sizeof e->szFileGroup, "%s", group);
	e->bIsDirectory = perms[0] == 'd';
	e->dwFileSize = (uint32_t)size;
	e->dwFileLinks = links;
	e->dwFilePerms = perms_of(perms);
	e->stFileDate.wMonth = (uint16_t)((m - months) / 3 + 1);
	e->stFileDate.wDay = (uint16_t)day;
	time_t now = time(NULL);
	struct tm t;
	gmtime_r(&now, &t);
	int hh = 0, mm = 0;
	if (strchr(tm, ':') && sscanf(tm, "%d:%d", &hh, &mm) == 2) {
		/* no year: within the last twelve months */
		int year = t.tm_year + 1900;
		if (e->stFileDate.wMonth > t.tm_mon + 1 || (e->stFileDate.wMonth == t.tm_mon + 1 && (int)day > t.tm_mday + 1)) year--;
		e->stFileDate.wYear = (uint16_t)year;
	} else {
		e->stFileDate.wYear = (uint16_t)atoi(tm);
	}
	e->stFileDate.wHour = (uint16_t)hh;
	e->stFileDate.wMinute = (uint16_t)mm;
	return 1;
}

int FtpOpenDirectoryA(uint32_t h, const char *dir)
{
	Client *c = get(h);
	if (!c) return -1;
	free(c->entries);
	c->entries = NULL; c->count = c->next = 0;
	if (transfer_type(c) < 0) return -1;
	int d = open_data(c);
	if (d < 0) return -1;
	int code = command(c, "LIST", dir);
	if (code != 150 && code != 125) { close(d); return fail(code < 0 ? ERR_NOT_CONNECTED : ERR_COMMAND_FAILED); }
	size_t cap = 0, len = 0;
	char *text = NULL, buf[8192];
	ssize_t n;
	while ((n = recv_retry(d, buf, sizeof buf)) > 0) {
		if (len + (size_t)n + 1 > cap) { cap = (len + (size_t)n + 1) * 2; text = realloc(text, cap); }
		memcpy(text + len, buf, (size_t)n);
		len += (size_t)n;
	}
	close(d);
	code = read_reply(c);
	if (n < 0 || (code != 226 && code != 250)) { free(text); return fail(code < 0 ? ERR_NOT_CONNECTED : ERR_DATA_CONNECTION); }
	int cap2 = 0;
	for (char *line = text ? strtok(text, "\r\n") : NULL; line; line = strtok(NULL, "\r\n")) {
		FileStatus e;
		if (!parse_entry(line, &e) || !strcmp(e.szFileName, ".") || !strcmp(e.szFileName, "..")) continue;
		if (c->count == cap2) { cap2 = cap2 ? cap2 * 2 : 16; c->entries = realloc(c->entries, (size_t)cap2 * sizeof e); }
		c->entries[c->count++] = e;
	}
	free(text);
	return 0;
}

int FtpGetFirstFileA(uint32_t h, FileStatus *status)
{
	Client *c = get(h);
	if (!c) return -1;
	c->next = 0;
	if (c->next >= c->count) return 0;
	*status = c->entries[c->next++];
	return 1;
}

int FtpGetNextFileA(uint32_t h, FileStatus *status)
{
	Client *c = get(h);
	if (!c) return -1;
	if (c->next >= c->count) return 0;
	*status = c->entries[c->next++];
	return 1;
}

int FtpCloseDirectory(uint32_t h)
{
	Client *c = get(h);
	if (!c) return -1;
	free(c->entries);
	c->entries = NULL; c->count = c->next = 0;
	return 0;
}

int FtpGetServerInformationA(uint32_t h, char *buf, int max)
{
	Client *c = get(h);
	if (!c || !buf || max <= 0) return -1;
	int code = command(c, "SYST", NULL);
	if (code < 0) return fail(ERR_NOT_CONNECTED);
	snprintf(buf, (size_t)max - 1, "%s %s", c->banner, code < 400 ? c->reply : "");
	return (int)strlen(buf);
}

int FtpGetResultStringA(uint32_t h, char *buf, int max)
{
	Client *c = get(h);
	if (!c || !buf || max <= 0) return -1;
	snprintf(buf, (size_t)max - 1, "%s", c->reply);
	return (int)strlen(buf);
}

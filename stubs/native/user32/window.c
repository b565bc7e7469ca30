/* Stand-in for user32.dll FindWindow/PostMessage under Mono: finds a top-level X11 window by its title and
 * posts a message to it as the ClientMessage that Mono's WinForms X11 driver turns into a posted message. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <dlfcn.h>

/* The few Xlib types and calls used, loaded from libX11 at run time (no X11 headers or link flags needed). */
typedef struct {
	int type;
	unsigned long serial;
	int send_event;
	void *display;
	unsigned long window;
	unsigned long message_type;
	int format;
	long l[5];
} client_message_t;
typedef union { client_message_t xclient; long pad[24]; } xevent_t;
#define X_CLIENT_MESSAGE 33
#define XA_WM_NAME 39ul

static struct {
	void *(*OpenDisplay)(const char *);
	int (*CloseDisplay)(void *);
	unsigned long (*DefaultRootWindow)(void *);
	int (*QueryTree)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *);
	int (*GetWindowProperty)(void *, unsigned long, unsigned long, long, long, int, unsigned long,
		unsigned long *, int *, unsigned long *, unsigned long *, unsigned char **);
	unsigned long (*InternAtom)(void *, const char *, int);
	int (*SendEvent)(void *, unsigned long, int, long, xevent_t *);
	int (*Sync)(void *, int);
	int (*Free)(void *);
	void *(*SetErrorHandler)(void *);
} x;

static int on_x_error(void *d, void *e) { (void)d; (void)e; return 0; }

static void *x_open(void)
{
	static void *lib;
	if (lib == NULL) {
		lib = dlopen("libX11.so.6", RTLD_NOW | RTLD_GLOBAL);
		if (lib == NULL)
			return NULL;
		x.OpenDisplay = dlsym(lib, "XOpenDisplay");
		x.CloseDisplay = dlsym(lib, "XCloseDisplay");
		x.DefaultRootWindow = dlsym(lib, "XDefaultRootWindow");
		x.QueryTree = dlsym(lib, "XQueryTree");
		x.GetWindowProperty = dlsym(lib, "XGetWindowProperty");
		x.InternAtom = dlsym(lib, "XInternAtom");
		x.SendEvent = dlsym(lib, "XSendEvent");
		x.Sync = dlsym(lib, "XSync");
		x.Free = dlsym(lib, "XFree");
		x.SetErrorHandler = dlsym(lib, "XSetErrorHandler");
	}
	return x.OpenDisplay ? x.OpenDisplay(NULL) : NULL;
}

/* UTF-16 (as the Unicode entries receive it) to UTF-8; NULL stays NULL. */
static char *to_utf8(const uint16_t *s)
{
	size_t n = 0, i = 0;
	char *out;
	if (s == NULL)
		return NULL;
	while (s[n])
		n++;
	out = malloc(n * 3 + 1);
	for (; *s; s++) {
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
			s++;
			out = realloc(out, n * 3 + 2);
		}
		if (c < 0x80) out[i++] = (char)c;
		else if (c < 0x800) { out[i++] = (char)(0xC0 | c >> 6); out[i++] = (char)(0x80 | (c & 0x3F)); }
		else if (c < 0x10000) { out[i++] = (char)(0xE0 | c >> 12); out[i++] = (char)(0x80 | (c >> 6 & 0x3F)); out[i++] = (char)(0x80 | (c & 0x3F)); }
		else { out[i++] = (char)(0xF0 | c >> 18); out[i++] = (char)(0x80 | (c >> 12 & 0x3F)); out[i++] = (char)(0x80 | (c >> 6 & 0x3F)); out[i++] = (char)(0x80 | (c & 0x3F)); }
	}
	out[i] = 0;
	return out;
}

/* Whether the text property (_NET_WM_NAME, else WM_NAME) of w equals the text. */
static int has_text(void *d, unsigned long w, unsigned long property, const char *text)
{
	unsigned long type = 0, count = 0, after = 0;
	unsigned char *value = NULL;
	int format = 0, same = 0;
	if (x.GetWindowProperty(d, w, property, 0, 1024, 0, 0, &type, &format, &count, &after, &value) == 0 && value != NULL) {
		same = format == 8 && strlen(text) == count && memcmp(value, text, count) == 0;
		x.Free(value);
	}
	return same;
}

/* The class is not looked at (the suite's callers pass none). A Mono window is a titled frame whose first child
 * is the client window that Mono hands out as the window's handle, so that child is returned. */
static intptr_t find_window(const char *title)
{
	void *d, *old;
	unsigned long root, parent, *children = NULL, *inner = NULL, net_wm_name;
	unsigned int n = 0, m = 0, i;
	intptr_t found = 0;
	if (title == NULL || (d = x_open()) == NULL)
		return 0;
	old = x.SetErrorHandler((void *)on_x_error);
	net_wm_name = x.InternAtom(d, "_NET_WM_NAME", 0);
	if (x.QueryTree(d, x.DefaultRootWindow(d), &root, &parent, &children, &n)) {
		/* XQueryTree lists bottom to top: the search goes from the top, as Windows' FindWindow takes the topmost */
		for (i = n; i > 0 && found == 0; i--) {
			if (!has_text(d, children[i - 1], net_wm_name, title) && !has_text(d, children[i - 1], XA_WM_NAME, title))
				continue;
			found = (intptr_t)children[i - 1];
			if (x.QueryTree(d, children[i - 1], &root, &parent, &inner, &m)) {
				if (m > 0)
					found = (intptr_t)inner[0];
				if (inner != NULL)
					x.Free(inner);
			}
		}
		if (children != NULL)
			x.Free(children);
	}
	x.SetErrorHandler(old);
	x.CloseDisplay(d);
	return found;
}

/* Mono passes an LPTStr as UTF-8 on Linux, as UTF-16 on Windows: a title whose second byte is 0 is taken as UTF-16. */
intptr_t FindWindowW(const uint16_t *className, const uint16_t *windowName)
{
	const char *bytes = (const char *)windowName;
	char *title;
	intptr_t found;
	(void)className;
	if (bytes == NULL)
		return 0;
	title = (bytes[0] != 0 && bytes[1] == 0) ? to_utf8(windowName) : strdup(bytes);
	found = find_window(title);
	free(title);
	return found;
}

intptr_t FindWindow(const uint16_t *className, const uint16_t *windowName)
{
	return FindWindowW(className, windowName);
}

/* wParam/lParam come as 32-bit values (the callers marshal them as U4). Returns nonzero once the event is sent. */
int PostMessageW(void *hwnd, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
	void *d, *old;
	xevent_t ev;
	int sent;
	if (hwnd == NULL || (d = x_open()) == NULL)
		return 0;
	old = x.SetErrorHandler((void *)on_x_error);
	memset(&ev, 0, sizeof ev);
	ev.xclient.type = X_CLIENT_MESSAGE;
	ev.xclient.display = d;
	ev.xclient.window = (unsigned long)(uintptr_t)hwnd;
	ev.xclient.message_type = x.InternAtom(d, "_SWF_PostMessageAtom", 0);
	ev.xclient.format = 32;
	ev.xclient.l[0] = (long)(intptr_t)hwnd;
	ev.xclient.l[1] = (long)msg;
	ev.xclient.l[2] = (long)wParam;
	ev.xclient.l[3] = (long)lParam;
	sent = x.SendEvent(d, (unsigned long)(uintptr_t)hwnd, 0, 0, &ev) != 0;
	x.Sync(d, 0);
	x.SetErrorHandler(old);
	x.CloseDisplay(d);
	return sent;
}

int PostMessage(void *hwnd, uint32_t msg, uint32_t wParam, uint32_t lParam)
{
	return PostMessageW(hwnd, msg, wParam, lParam);
}

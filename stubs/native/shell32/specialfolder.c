/* Stand-in for shell32 SHGetSpecialFolderPath (020 IOptionManager): the CSIDL folders as Mono's Environment.GetFolderPath places them on Linux. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <errno.h>

#define MAX_PATH 260

static int make_dirs(const char *path)
{
	char tmp[4096];
	size_t len = strlen(path);
	if (len == 0 || len >= sizeof(tmp)) return 0;
	memcpy(tmp, path, len + 1);
	for (char *p = tmp + 1; *p; p++) {
		if (*p == '/') {
			*p = 0;
			if (mkdir(tmp, 0755) != 0 && errno != EEXIST) return 0;
			*p = '/';
		}
	}
	return mkdir(tmp, 0755) == 0 || errno == EEXIST;
}

/* $VAR if set and not empty, else $HOME/<fallback> */
static int env_or_home(char *out, size_t n, const char *var, const char *fallback)
{
	const char *v = var ? getenv(var) : NULL;
	const char *home = getenv("HOME");
	if (v && *v) return snprintf(out, n, "%s", v) < (int)n;
	if (!home || !*home) return 0;
	if (!fallback || !*fallback) return snprintf(out, n, "%s", home) < (int)n;
	return snprintf(out, n, "%s/%s", home, fallback) < (int)n;
}

int SHGetSpecialFolderPath(void *hwndOwner, char *lpszPath, int nFolder, int fCreate)
{
	char path[4096];
	int ok;
	(void)hwndOwner;
	switch (nFolder) {
	case 0x00: ok = env_or_home(path, sizeof(path), NULL, "Desktop"); break;          /* CSIDL_DESKTOP */
	case 0x05: ok = env_or_home(path, sizeof(path), NULL, NULL); break;               /* CSIDL_PERSONAL */
	case 0x15: ok = env_or_home(path, sizeof(path), NULL, "Templates"); break;        /* CSIDL_TEMPLATES */
	case 0x1a: ok = env_or_home(path, sizeof(path), "XDG_CONFIG_HOME", ".config"); break;      /* CSIDL_APPDATA */
	case 0x1c: ok = env_or_home(path, sizeof(path), "XDG_DATA_HOME", ".local/share"); break;   /* CSIDL_LOCAL_APPDATA */
	case 0x23: ok = snprintf(path, sizeof(path), "/usr/share") > 0; break;            /* CSIDL_COMMON_APPDATA */
	case 0x28: ok = env_or_home(path, sizeof(path), NULL, NULL); break;               /* CSIDL_PROFILE */
	default: ok = 0; break;                                                           /* no such folder here (Program Files ...) */
	}
	if (!ok || strlen(path) >= MAX_PATH) return 0;
	if (fCreate && !make_dirs(path)) return 0;
	strcpy(lpszPath, path);
	return 1;
}

/* Stand-in for user32.dll under Mono: RegisterWindowMessage gives every process the same id for the same name. */
#include <stdint.h>
#include <ctype.h>
#include <wctype.h>

/* Registered message ids lie in 0xC000-0xFFFF, as on Windows; names compare without case. */
static unsigned int message_id(uint32_t hash)
{
	return 0xC000u + (hash % 0x4000u);
}

unsigned int RegisterWindowMessageW(const uint16_t *name)
{
	uint32_t hash = 2166136261u;
	if (name == 0 || *name == 0)
		return 0;
	for (; *name; name++) {
		hash ^= (uint32_t)towupper(*name);
		hash *= 16777619u;
	}
	return message_id(hash);
}

unsigned int RegisterWindowMessageA(const char *name)
{
	uint32_t hash = 2166136261u;
	if (name == 0 || *name == 0)
		return 0;
	for (; *name; name++) {
		hash ^= (uint32_t)toupper((unsigned char)*name);
		hash *= 16777619u;
	}
	return message_id(hash);
}

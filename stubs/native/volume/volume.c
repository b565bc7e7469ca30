/* Stand-in for the kernel32 volume calls FileOperationLib's DiskVolumeFlush makes after writing to a recorder:
 * CreateFile("\\.\X:") opens the volume, DeviceIoControl(FSCTL_LOCK_VOLUME) makes Windows write the volume's
 * cached data, FSCTL_UNLOCK_VOLUME releases it. Here the "volume" is this machine's file tree: the lock writes
 * the cached data of all file systems (sync) and the unlock does nothing. The handle is a fixed value per drive
 * letter, so no descriptor is held (CloseHandle of DSS.dll goes to libdsswin32, which refuses it harmlessly). */
#include <stdint.h>
#include <unistd.h>

#define FSCTL_LOCK_VOLUME   0x00090018u
#define FSCTL_UNLOCK_VOLUME 0x0009001cu
#define VOLUME_HANDLE_BASE  0x56000000

/* The name comes as UTF-16 or as UTF-8 (Mono marshals CharSet.Auto either way); only "\\.\X:" is a volume. */
static int volume_letter(const unsigned char *name)
{
	char c[7];
	int wide = name[0] != 0 && name[1] == 0;
	for (int i = 0; i < 7; i++) {
		c[i] = (char)(wide ? name[2 * i] : name[i]);
		if (wide && name[2 * i + 1] != 0)
			return -1;
	}
	if (c[0] == '\\' && c[1] == '\\' && c[2] == '.' && c[3] == '\\' && c[4] != 0 && c[5] == ':' && c[6] == 0)
		return (unsigned char)c[4];
	return -1;
}

int CreateFile(const void *name, uint32_t access, uint32_t share, int security, uint32_t disposition,
	uint32_t flags, int template_file)
{
	(void)access; (void)share; (void)security; (void)disposition; (void)flags; (void)template_file;
	int letter = name ? volume_letter((const unsigned char *)name) : -1;
	return letter < 0 ? -1 : VOLUME_HANDLE_BASE + letter;
}

int DeviceIoControl(int device, uint32_t code, int in, int in_size, int out, int out_size, int *returned, int overlapped)
{
	(void)in; (void)in_size; (void)out; (void)out_size; (void)overlapped;
	if (device < VOLUME_HANDLE_BASE || device > VOLUME_HANDLE_BASE + 255)
		return 0;
	if (returned)
		*returned = 0;
	if (code == FSCTL_LOCK_VOLUME) {
		sync();
		return 1;
	}
	return code == FSCTL_UNLOCK_VOLUME;
}

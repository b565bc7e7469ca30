/* Stand-in for user32 DestroyIcon under Mono (026 IconCollection): Mono's Bitmap.GetHicon hands out a GDI+ image clone, which this frees. */
#include <dlfcn.h>
#include <stddef.h>

typedef int (*dispose_image_fn)(void *image);

/* TRUE when the handle was freed; FALSE for a null handle or when GDI+ refuses it. */
int DestroyIcon(void *icon)
{
	static dispose_image_fn dispose_image;
	if (icon == NULL)
		return 0;
	if (dispose_image == NULL) {
		void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW | RTLD_GLOBAL);
		if (gdiplus == NULL)
			return 0;
		dispose_image = (dispose_image_fn)dlsym(gdiplus, "GdipDisposeImage");
		if (dispose_image == NULL)
			return 0;
	}
	return dispose_image(icon) == 0;
}

/* Stand-in for WordWrap.dll: export #1 makes a new Word file from a template, here as a byte copy of the
 * template (Mono passes the CharSet.Auto strings as UTF-8). Returns nonzero on success. */
#include <stdio.h>

int CreateNewWordFile(const char *templatePath, const char *newFilePath)
{
	char buf[65536];
	size_t n;
	FILE *in, *out;
	if (templatePath == NULL || newFilePath == NULL || (in = fopen(templatePath, "rb")) == NULL)
		return 0;
	if ((out = fopen(newFilePath, "wb")) == NULL) {
		fclose(in);
		return 0;
	}
	while ((n = fread(buf, 1, sizeof buf, in)) > 0) {
		if (fwrite(buf, 1, n, out) != n) {
			fclose(in);
			fclose(out);
			remove(newFilePath);
			return 0;
		}
	}
	fclose(in);
	return fclose(out) == 0;
}
/* the library exports it by ordinal only */
__asm__(".globl \"#1\"\n.set \"#1\", CreateNewWordFile");

/* Stand-in for kernel32.dll's GetLongPathName (mapped by NetworkRepairCore's dllmap; Mono keeps kernel32 to itself):
   Linux has no short names, so the long name of an existing path is its full real path. */
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int GetLongPathName(const char *shortPath, char *longPath, int longPathLength)
{
	char path[PATH_MAX], full[PATH_MAX], *c;
	int n;
	snprintf(path, sizeof path, "%s", shortPath ? shortPath : "");
	for (c = path; *c; c++) if (*c == '\\') *c = '/'; /* read as MONO_IOMAP=all reads the tool's paths */
	if (!realpath(path, full)) return 0;
	n = strlen(full);
	if (n >= longPathLength) return n + 1; /* too small: the size needed, nothing written */
	memcpy(longPath, full, n + 1);
	return n;
}

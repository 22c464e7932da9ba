/* Stand-in for QBUtilities.DLL, the accounting program's INI reader: [section] key=value, names matched without case,
   the default when the file, section or key is absent. The dllmap of NetworkRepairCore maps the C++ entry names here. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
	char *e = s + strlen(s);
	while (isspace((unsigned char)*s)) s++;
	while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
	return s;
}

/* Copies the value of app/key in file into val (at most n bytes with the NUL); 0 when absent. */
static int lookup(const char *app, const char *key, const char *file, char *val, size_t n)
{
	char path[4096], line[4096], *p, *e;
	int inSection = 0, found = 0;
	FILE *f;
	if (!app || !key || !file) return 0;
	snprintf(path, sizeof path, "%s", file);
	for (p = path; *p; p++) if (*p == '\\') *p = '/'; /* read as MONO_IOMAP=all reads the tool's paths */
	if (!(f = fopen(path, "r"))) return 0;
	while (!found && fgets(line, sizeof line, f)) {
		p = trim(line);
		if (*p == '[') {
			if ((e = strchr(p, ']'))) *e = 0, inSection = strcasecmp(trim(p + 1), app) == 0;
		} else if (inSection && *p != ';' && (e = strchr(p, '=')) && (*e = 0, strcasecmp(trim(p), key) == 0)) {
			p = trim(e + 1);
			if (*p == '"' && strlen(p) > 1 && p[strlen(p) - 1] == '"') p[strlen(p) - 1] = 0, p++;
			snprintf(val, n, "%s", p);
			found = 1;
		}
	}
	fclose(f);
	return found;
}

unsigned UtilGetPrivateProfileInt(const char *appName, const char *keyName, int nDefault, const char *fileName, const char *sourceFile, int line)
{
	char v[64];
	long n;
	if (!lookup(appName, keyName, fileName, v, sizeof v)) return (unsigned)nDefault;
	return (n = strtol(v, NULL, 10)) < 0 ? 0 : (unsigned)n; /* a negative value reads as 0, as on Windows */
}

unsigned UtilGetPrivateProfileString(const char *appName, const char *keyName, const char *nDefault, char *returnValue, int nSize, const char *fileName, const char *sourceFile, int line)
{
	if (nSize <= 0) return 0;
	if (!lookup(appName, keyName, fileName, returnValue, nSize)) snprintf(returnValue, nSize, "%s", nDefault ? nDefault : "");
	return strlen(returnValue);
}

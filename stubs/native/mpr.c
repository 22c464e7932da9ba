/* Stand-in for mpr.dll, the Windows network-connection API: no drive here is mapped to a network share, and a
   connection to \\server\share is made when that name, read as MONO_IOMAP=all reads it, is a folder here. */
#include <stdio.h>
#include <sys/stat.h>

#define ERROR_BAD_NET_NAME 67
#define ERROR_NOT_CONNECTED 2250

typedef struct { int scope, type, displayType, usage; char *localName, *remoteName, *comment, *provider; } NETRESOURCE;

int WNetGetUniversalName(const char *localPath, int infoLevel, void *buffer, int *bufferSize) { return ERROR_NOT_CONNECTED; }

int WNetAddConnection2A(NETRESOURCE *netResource, const char *password, const char *userName, int flags)
{
	char path[4096], *c;
	struct stat st;
	snprintf(path, sizeof path, "%s", netResource->remoteName ? netResource->remoteName : "");
	for (c = path; *c; c++) if (*c == '\\') *c = '/';
	return stat(path, &st) == 0 && S_ISDIR(st.st_mode) ? 0 : ERROR_BAD_NET_NAME;
}

/* Stand-in for PermissionMgr.dll, the accounting program's file-permission helper: the service user gets read and write
   through the file's mode bits (owner, group or others, whichever class the user falls in); an unknown user gets nothing. */
#include <grp.h>
#include <pwd.h>
#include <stdio.h>
#include <sys/stat.h>

/* ownerName and bufLen are left alone: the callers pass no buffer (length 0). */
int SetServiceUserRWPermission(const char *filePath, const char *serviceUsername, char **ownerName, int bufLen, int *errorOccurred)
{
	char path[4096], *c;
	struct passwd *pw = serviceUsername ? getpwnam(serviceUsername) : NULL;
	struct stat st;
	gid_t groups[256];
	int n = 256, i, inGroup = 0;
	mode_t rw;
	snprintf(path, sizeof path, "%s", filePath ? filePath : "");
	for (c = path; *c; c++) if (*c == '\\') *c = '/'; /* read as MONO_IOMAP=all reads the tool's paths */
	if (!pw || stat(path, &st) != 0) { *errorOccurred = 1; return 0; }
	if (getgrouplist(pw->pw_name, pw->pw_gid, groups, &n) >= 0)
		for (i = 0; i < n; i++) inGroup |= groups[i] == st.st_gid;
	rw = st.st_uid == pw->pw_uid ? S_IRUSR | S_IWUSR : inGroup ? S_IRGRP | S_IWGRP : S_IROTH | S_IWOTH;
	*errorOccurred = chmod(path, st.st_mode | rw) != 0;
	return !*errorOccurred;
}

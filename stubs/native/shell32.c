/* Stand-in for shell32.dll's SHGetFolderPath: the folders come from the Windows variables ProgramData, LOCALAPPDATA and
   CommonProgramFiles, else $HOME/ProgramData, $HOME/AppData/Local and "$HOME/Program Files/Common Files". */
#include <stdio.h>
#include <stdlib.h>

#define MAX_PATH 260

int SHGetFolderPath(void *hwndOwner, int nFolder, void *hToken, unsigned flags, char *path)
{
	const char *home = getenv("HOME") ? getenv("HOME") : "", *var, *sub;
	int n;
	switch (nFolder & 0xff) {
	case 0x23: var = "ProgramData"; sub = "ProgramData"; break;                      /* CSIDL_COMMON_APPDATA */
	case 0x1c: var = "LOCALAPPDATA"; sub = "AppData/Local"; break;                   /* CSIDL_LOCAL_APPDATA */
	case 0x2b: var = "CommonProgramFiles"; sub = "Program Files/Common Files"; break; /* CSIDL_PROGRAM_FILES_COMMON */
	default: *path = 0; return (int)0x80070057;                                      /* E_INVALIDARG */
	}
	/* The callers' buffers hold MAX_PATH characters; a longer folder is an error, as on Windows. */
	n = getenv(var) ? snprintf(path, MAX_PATH, "%s", getenv(var)) : snprintf(path, MAX_PATH, "%s/%s", home, sub);
	if (n >= MAX_PATH) { *path = 0; return (int)0x80004005; }                       /* E_FAIL */
	return 0;
}

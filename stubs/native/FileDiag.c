/* Stand-in for FileDiag.dll, the accounting program's company-file engine: a file that opens is a good login, an
   empty file is damaged beyond repair, a file holding the line FILEDIAG-DAMAGED is damaged and repaired by removing it. */
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MARK "FILEDIAG-DAMAGED"
typedef void (*LOGGER)(const char *msg);

/* State of the last validate, diagnose or repair call; the texts fit the smallest buffer a caller passes (1000). */
static LOGGER logger;
static char lastFile[4096], problem[1000], solution[1000];
static int errorCode, fixable, columnReorder;

static void logf_(const char *fmt, ...)
{
	char msg[1200];
	va_list ap;
	va_start(ap, fmt);
	vsnprintf(msg, sizeof msg, fmt, ap);
	va_end(ap);
	if (logger) logger(msg);
}

static void setStatus(int code, int canFix, const char *prob, const char *sol)
{
	errorCode = code;
	fixable = canFix;
	snprintf(problem, sizeof problem, "%s", prob);
	snprintf(solution, sizeof solution, "%s", sol);
	if (*prob) logf_("FileDiag: %s", prob);
}

/* Keeps the path of this call, its backslashes read as slashes the way MONO_IOMAP=all reads them for the tool. */
static const char *keepPath(const char *path)
{
	char *c;
	snprintf(lastFile, sizeof lastFile, "%s", path);
	for (c = lastFile; *c; c++) if (*c == '\\') *c = '/';
	return lastFile;
}

/* Reads the whole file; NULL (errno set) when it does not open. */
static char *readAll(const char *path, long *size)
{
	FILE *f = fopen(path, "rb");
	char *buf;
	if (!f) return NULL;
	fseek(f, 0, SEEK_END);
	*size = ftell(f);
	rewind(f);
	buf = malloc(*size + 1);
	if (buf && fread(buf, 1, *size, f) != (size_t)*size) { free(buf); buf = NULL; }
	fclose(f);
	return buf;
}

/* Length of the line at p (its terminator included) and whether it is the damage mark. */
static long lineAt(const char *p, const char *end, int *isMark)
{
	const char *nl = memchr(p, '\n', end - p);
	long len = nl ? nl - p : end - p, text = len;
	if (text > 0 && p[text - 1] == '\r') text--;
	*isMark = text == (long)strlen(MARK) && memcmp(p, MARK, text) == 0;
	return nl ? len + 1 : len;
}

int ValidateUserIdPassword(LOGGER statusUpdate, LOGGER logMethod, const char *filePath, const char *userName, const char *password)
{
	FILE *f;
	logger = logMethod;
	if (statusUpdate) statusUpdate("Opening the company file");
	logf_("FileDiag: login to %s", filePath);
	if (!(f = fopen(keepPath(filePath), "rb"))) { setStatus(errno, 0, "The company file cannot be opened for reading.", strerror(errno)); return 0; }
	fclose(f);
	setStatus(0, 0, "", "");
	return 1;
}

int DiagnoseProblem(LOGGER logMethod, const char *filePath)
{
	long size = 0, pos, len;
	int isMark, marked = 0;
	char *buf;
	logger = logMethod;
	logf_("FileDiag: diagnosing %s", filePath);
	if (!(buf = readAll(keepPath(filePath), &size))) {
		setStatus(errno, 0, "The company file cannot be read.", strerror(errno));
		return 0;
	}
	for (pos = 0; pos < size && !marked; pos += len) { len = lineAt(buf + pos, buf + size, &isMark); marked = isMark; }
	free(buf);
	if (size == 0) setStatus(0, 0, "The company file is empty: it holds no data.", "Restore the company file from a backup.");
	else if (marked) setStatus(0, 1, "The company file is marked damaged (" MARK ").", "Repair the company file.");
	else setStatus(0, 0, "", "");
	return !(size == 0 || marked);
}

int RepairDatabaseFile(int loginRepair, int force6130fix)
{
	long size = 0, pos, len;
	int isMark;
	char *buf;
	FILE *f = NULL;
	logf_("FileDiag: repairing %s (login repair %d, forced 6130 fix %d, column reorder %d)", lastFile, loginRepair, force6130fix, columnReorder);
	if (!fixable) { logf_("FileDiag: nothing the engine can repair"); return 0; }
	if (!(buf = readAll(lastFile, &size)) || !(f = fopen(lastFile, "wb"))) {
		free(buf);
		setStatus(errno, 0, "The company file cannot be rewritten.", strerror(errno));
		return 0;
	}
	for (pos = 0; pos < size; pos += len)
		if (len = lineAt(buf + pos, buf + size, &isMark), !isMark) fwrite(buf + pos, 1, len, f);
	free(buf);
	if (fclose(f) != 0) { setStatus(errno, 0, "The company file cannot be rewritten.", strerror(errno)); return 0; }
	setStatus(0, 0, "", "");
	logf_("FileDiag: removed the damage mark from %s", lastFile);
	return 1;
}

int IsFixableError(void) { return fixable; }

void GetErrorStatus(int *sqlErrorCode, char *sqlErrorMessage, char *fileDiagErrorMessage)
{
	*sqlErrorCode = errorCode;
	strcpy(sqlErrorMessage, problem);
	strcpy(fileDiagErrorMessage, solution);
}

void GetErrorStatusString(char *sqlErrorMessage) { strcpy(sqlErrorMessage, problem); }

void SetColumnReorderRequiredStatus(int status)
{
	columnReorder = status;
	logf_("FileDiag: column reorder required = %s", status ? "yes" : "no");
}

/* What only the real engine can read from a file (version, release, flavour, GUID, database version) stays empty. */
void GetCompanyFileInfo(char *fileVersion, char *fileReleaseNumber) { *fileVersion = *fileReleaseNumber = 0; }
void GetQBFlavour(char *qbFlavour) { *qbFlavour = 0; }
void GetFileGUIDAndDBVersion(char *fileGUID, char *dbVersion) { *fileGUID = *dbVersion = 0; }
int IsDupsInNameListFixed(void) { return 0; }
int IsAllActiveNamesFixed(void) { return 0; }
int GetNumberOfPublications(void) { return 0; }

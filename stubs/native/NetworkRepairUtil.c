/* Stand-in for NetworkRepairUtil.dll, the accounting program's network helpers: privileges from the effective user id,
   services reachable when a TCP connection to them succeeds, the company file connectable when it opens read-write. */
#include <errno.h>
#include <fcntl.h>
#include <netdb.h>
#include <poll.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define PORT_FINDER_PORT 8019 /* the port finder service's port, as NetworkRepair and QBConnectivity name it */
typedef void (*CATLOGGER)(const char *msg);
static CATLOGGER logger;

static void logMsg(const char *fmt, ...)
{
	char msg[5000];
	va_list ap;
	va_start(ap, fmt);
	vsnprintf(msg, sizeof msg, fmt, ap);
	va_end(ap);
	if (logger) logger(msg);
}

/* 1 when a TCP connection to host:port is made within 3 seconds. */
static int tcpReachable(const char *host, int port)
{
	struct addrinfo hints = { 0 }, *res, *a;
	char svc[16];
	int ok = 0, s, err;
	socklen_t len = sizeof err;
	hints.ai_socktype = SOCK_STREAM;
	snprintf(svc, sizeof svc, "%d", port);
	if (!host || !*host || port <= 0 || port > 65535 || getaddrinfo(host, svc, &hints, &res) != 0) return 0;
	for (a = res; a && !ok; a = a->ai_next) {
		if ((s = socket(a->ai_family, SOCK_STREAM, 0)) < 0) continue;
		fcntl(s, F_SETFL, O_NONBLOCK);
		if (connect(s, a->ai_addr, a->ai_addrlen) == 0) ok = 1;
		else if (errno == EINPROGRESS) {
			struct pollfd p = { s, POLLOUT, 0 };
			ok = poll(&p, 1, 3000) == 1 && getsockopt(s, SOL_SOCKET, SO_ERROR, &err, &len) == 0 && err == 0;
		}
		close(s);
	}
	freeaddrinfo(res);
	return ok;
}

int InitializeCatLogger(CATLOGGER catLogFunction)
{
	logger = catLogFunction;
	logMsg("NetworkRepairUtil: logging to the tool's log");
	return 1;
}

int IsRunningWithAdminPrivileges(const char *installPath) { return geteuid() == 0; }

int IsElevatedPrivilegesRequiredForAdminAccess(const char *installPath) { return geteuid() != 0; }

/* The port finder hands out the database server's port; only the fixed ports of versions 16 to 18 are known here. */
void GetServerPort(int majorVersion, const char *ipAddress, int *port, int *isPortFinderReachable)
{
	*isPortFinderReachable = tcpReachable(ipAddress, PORT_FINDER_PORT);
	*port = !*isPortFinderReachable ? 0 : majorVersion == 18 ? 10180 : majorVersion == 17 ? 10172 : majorVersion == 16 ? 10160 : 0;
	logMsg("NetworkRepairUtil: port finder on %s:%d reachable = %d", ipAddress ? ipAddress : "", PORT_FINDER_PORT, *isPortFinderReachable);
}

void DBServerPing(const char *serverMachineName, const char *ipAddress, const char *installPath, int qbMajorVersion, int dbPort, int *isServerReachable)
{
	const char *host = ipAddress && *ipAddress ? ipAddress : serverMachineName;
	*isServerReachable = tcpReachable(host, dbPort);
	logMsg("NetworkRepairUtil: database server on %s:%d reachable = %d", host ? host : "", dbPort, *isServerReachable);
}

void CheckFileConnectivity(const char *companyFilePath, const char *installPath, int *isAbleToConnect, int *status)
{
	char path[4096], *c;
	int fd;
	snprintf(path, sizeof path, "%s", companyFilePath ? companyFilePath : "");
	for (c = path; *c; c++) if (*c == '\\') *c = '/'; /* read as MONO_IOMAP=all reads the tool's paths */
	fd = open(path, O_RDWR);
	*isAbleToConnect = fd >= 0;
	*status = fd >= 0 ? 0 : errno;
	if (fd >= 0) close(fd);
	logMsg("NetworkRepairUtil: company file %s opens for reading and writing: status %d", path, *status);
}

/* Stand-in for kernel32.dll: only QueryDosDevice as PortSettings.QueryDosDevice calls it (null device name: list all),
   listing this machine's serial ports under COM names: /dev/ttySn -> COM(n+1), /dev/ttyUSBn -> COM(n+101), /dev/ttyACMn -> COM(n+201). */
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_FILE_NOT_FOUND 2

/* A ttyS node with no UART behind it (sysfs type 0, PORT_UNKNOWN) is not a port. */
static int isport(const char *name)
{
	char p[300]; FILE *f; int type = -1;
	if (strncmp(name, "ttyS", 4)) return 1;
	snprintf(p, sizeof p, "/sys/class/tty/%s/type", name);
	if (!(f = fopen(p, "r"))) return 1;
	if (fscanf(f, "%d", &type) != 1) type = -1;
	fclose(f);
	return type != 0;
}

static int bynum(const void *a, const void *b) { return *(const int *)a - *(const int *)b; }

/* Mono stores errno as the last Win32 error of a SetLastError=true call, so the error codes go to errno. */
unsigned QueryDosDevice(const char *lpDeviceName, char *lpTargetPath, unsigned ucchMax)
{
	static const char *const pre[3] = {"ttyS", "ttyUSB", "ttyACM"};
	int com[1024], count = 0, i, k; unsigned used = 0; char name[16], *end; struct dirent *e; DIR *d;
	if (lpDeviceName) { errno = ERROR_FILE_NOT_FOUND; return 0; }	/* only the full list is served */
	if ((d = opendir("/dev"))) {
		while ((e = readdir(d)) && count < 1024)
			for (k = 0; k < 3; k++) {
				size_t l = strlen(pre[k]);
				long n;
				if (strncmp(e->d_name, pre[k], l) || !e->d_name[l]) continue;
				n = strtol(e->d_name + l, &end, 10);
				if (*end || n < 0 || n > 99 || !isport(e->d_name)) continue;
				com[count++] = (int)n + 1 + 100 * k;
			}
		closedir(d);
	}
	qsort(com, count, sizeof *com, bynum);
	for (i = 0; i < count; i++) {
		int len = snprintf(name, sizeof name, "COM%d", com[i]) + 1;
		if (used + len + 1 > ucchMax) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
		memcpy(lpTargetPath + used, name, len); used += len;
	}
	if (used + 1 + !count > ucchMax) { errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
	lpTargetPath[used++] = 0;	/* the closing null of the list */
	if (!count) lpTargetPath[used++] = 0;	/* an empty list is two nulls */
	errno = 0;
	return used;
}

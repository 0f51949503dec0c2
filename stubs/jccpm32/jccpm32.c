/* Stand-in for jccpm32.dll (the PA-DA300 communication driver) together with a simulated PA-DA300: its stored files and
   logs live in $JCCPM32_DEVICE_DIR (default $HOME/.jccpm32; empty or unusable = no device). Replies reach the window through Mono. */
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

enum { OK = 200, FAIL, INVALID_PARAMETER, BUSY, NOT_INITIALIZED, NOT_CONNECTED, ALREADY_INITIALIZED, NOT_DISCONNECTED,
       ALREADY_CONNECTED, LINE_ERROR, DEVICE_TIMEOUT, DEVICE_BUSY, DEVICE_FAIL, UPLOAD_NOT_PERMITTED, UPLOAD_NO_SUCH_FILE,
       DOWNLOAD_NOT_PERMITTED, YMODEM_NORMAL_END, YMODEM_FILE_READ_ERROR, YMODEM_FILE_WRITE_ERROR };
enum { CMD_FUNCKEY = 1, CMD_EXECUTE, CMD_LOGCOUNT, CMD_LOGINFO, CMD_CLEARLOG, CMD_RESET, CMD_CONNECT, CMD_DISCONNECT,
       CMD_SYSINFO, CMD_STATUS, CMD_TIME, CMD_SENDFILE = 13, CMD_RECEIVEFILE };
/* The device's two logs: type 1 (file ERRLOG) records what failed on it, type 2 (file LOG) what it was asked to do.
   Entry: level in byte 6 (1 operation record, 3 error), code in byte 7, parameter in bytes 8-9. */
enum { LOG_ERROR = 1, LOG_EVENT, LEVEL_RECORD = 1, LEVEL_ERROR = 3 };
/* events carry parameter 0, as the event table lists them (0x410000: class start) */
enum { EVT_RESET = 0x11, EVT_CONNECT = 0x31, EVT_START = 0x41, EVT_STOP = 0x42, EVT_FILE = 0x51 };
/* a received file it cannot store (category 3), a table file it needs and does not hold (the table number) */
enum { ERR_WRITE = 0x24, ERR_TABLE_OPEN = 0x2E };
#define SERVICE_ID 1
#define LOG_MAX 1000

#pragma pack(push, 4)
typedef struct { unsigned int ulRequestID, ulServiceID, ulCommandID; } JCCPResultHeader;
typedef struct { JCCPResultHeader resultHeader; unsigned int ulResult, ulBufferSize; void *lpBuffer; } JCCPResult;
#pragma pack(pop)

typedef struct Req { struct Req *next; unsigned int id, cmd, arg, arg2; char s1[4096], s2[4096]; } Req;

static void *(*m_domain_get)(void), *(*m_thread_attach)(void *), (*m_thread_detach)(void *);
static void *(*m_image_loaded)(const char *), *(*m_class_from_name)(void *, const char *, const char *);
static void *(*m_method)(void *, const char *, int), *(*m_invoke)(void *, void *, void **, void **);
static void *(*m_field)(void *, const char *), *(*m_vtable)(void *, void *), (*m_static_get)(void *, void *, void *);
static void *(*m_object_class)(void *), *(*m_unbox)(void *);
static void *(*m_safe_enter)(void **), (*m_safe_exit)(void *, void **);

static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cnd = PTHREAD_COND_INITIALIZER;
static pthread_t worker;
static Req *queue;
static void *domain, *hwnd, *post_method, *xplat, *safe;
static int initialized, stopping, connected, running, trace;
static unsigned int next_id;

/* Device folder from the setting; 0 when there is no usable device. */
static int device_dir(char *dir, const char *sub)
{
	const char *d = getenv("JCCPM32_DEVICE_DIR"), *h = getenv("HOME");
	struct stat st;
	if (d && !*d) return 0;
	if (d) snprintf(dir, 4096, "%s", d); else snprintf(dir, 4096, "%s/.jccpm32", h ? h : ".");
	mkdir(dir, 0777);
	if (stat(dir, &st) || !S_ISDIR(st.st_mode) || access(dir, W_OK | X_OK)) return 0;
	if (sub) { strcat(dir, sub); mkdir(dir, 0777); }
	return 1;
}

static int mode_is(const char *m) { const char *v = getenv("JCCPM32_DEVICE_MODE"); return v && !strcmp(v, m); }

static long file_size(FILE *f) { long n; fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET); return n; }

static int copy_file(const char *src, const char *dst)
{
	char buf[65536]; size_t n; int err = 0;
	FILE *in = fopen(src, "rb"), *out;
	if (!in) return YMODEM_FILE_READ_ERROR;
	if (!(out = fopen(dst, "wb"))) { fclose(in); return YMODEM_FILE_WRITE_ERROR; }
	while ((n = fread(buf, 1, sizeof buf, in)) > 0) if (fwrite(buf, 1, n, out) != n) err = YMODEM_FILE_WRITE_ERROR;
	if (ferror(in)) err = YMODEM_FILE_READ_ERROR;
	fclose(in);
	if (fclose(out)) err = YMODEM_FILE_WRITE_ERROR;
	return err ? err : OK;
}

/* Device storage keeps files by their bare name, whatever folder (e.g. A:\SCR_DA3\) the caller names. */
static const char *base_name(const char *p)
{
	const char *b = p;
	for (; *p; p++) if (*p == '/' || *p == '\\' || *p == ':') b = p + 1;
	return b;
}

static unsigned char bcd(int v) { return (unsigned char)((v / 10) << 4 | v % 10); }

static void log_path(char *path, unsigned int type) { strcat(path, type == LOG_ERROR ? "/ERRLOG" : "/LOG"); }

/* Appends a 16-byte entry to a log: time (YY MM DD hh mm ss, BCD), level, code, parameter high/low. */
static void log_add(unsigned int type, unsigned char level, unsigned char code, unsigned int param)
{
	char path[4200]; unsigned char e[16] = { 0 }, *all; long n;
	time_t t = time(NULL); struct tm tm; FILE *f;
	if (!device_dir(path, NULL)) return;
	log_path(path, type);
	localtime_r(&t, &tm);
	e[0] = bcd(tm.tm_year % 100); e[1] = bcd(tm.tm_mon + 1); e[2] = bcd(tm.tm_mday);
	e[3] = bcd(tm.tm_hour); e[4] = bcd(tm.tm_min); e[5] = bcd(tm.tm_sec);
	e[6] = level; e[7] = code; e[8] = (unsigned char)(param >> 8); e[9] = (unsigned char)param;
	if ((f = fopen(path, "rb")) && (n = file_size(f)) >= LOG_MAX * 16 && (all = malloc(n))) {
		n = (long)fread(all, 1, n, f) / 16 * 16;
		fclose(f); f = fopen(path, "wb");
		if (f) fwrite(all + n - (LOG_MAX - 1) * 16, 1, (LOG_MAX - 1) * 16, f);
		free(all);
	}
	if (f) fclose(f);
	if ((f = fopen(path, "ab"))) { fwrite(e, 1, 16, f); fclose(f); }
}

/* Number of the first table from `first` on (1 KEYCONF.DA3, 2 CM.DA3, 3 BGM.DA3) not yet sent to the device, or 0. */
static unsigned int missing_table(int first)
{
	static const char *tables[] = { "KEYCONF.DA3", "CM.DA3", "BGM.DA3" };
	char dir[4096], path[8400]; int i;
	device_dir(dir, "/STORAGE");
	for (i = first; i < 3; i++) {
		snprintf(path, sizeof path, "%s/%s", dir, tables[i]);
		if (access(path, R_OK)) return i + 1;
	}
	return 0;
}

static long log_count(const char *path)
{
	FILE *f = fopen(path, "rb"); long n = 0;
	if (f) { n = file_size(f) / 16; fclose(f); }
	return n;
}

static void post(Req *q, unsigned int result, const void *data, unsigned int size)
{
	JCCPResult *r = calloc(1, sizeof *r);
	void *args[4], *exc = NULL, *ret, *drv = NULL, *stack;
	int msg = 0x8001; void *zero = NULL;
	r->resultHeader.ulRequestID = q->id; r->resultHeader.ulServiceID = SERVICE_ID; r->resultHeader.ulCommandID = q->cmd;
	r->ulResult = result;
	if (size) { r->lpBuffer = malloc(size); memcpy(r->lpBuffer, data, size); r->ulBufferSize = size; }
	if (trace) fprintf(stderr, "jccpm32: request %u command %u -> %u\n", q->id, q->cmd, result);
	args[0] = &hwnd; args[1] = &msg; args[2] = &r; args[3] = &zero;
	m_safe_exit(safe, &stack);
	m_thread_attach(domain); /* the domain of the latest JCCPInitialize */
	ret = m_invoke(post_method, NULL, args, &exc);
	if (exc || !ret || !*(unsigned char *)m_unbox(ret)) { free(r->lpBuffer); free(r); }
	else if (xplat) {
		void *f = m_field(xplat, "driver"), *wake;
		m_static_get(m_vtable(domain, xplat), f, &drv);
		if (drv && (wake = m_method(m_object_class(drv), "WakeupMain", 0))) m_invoke(wake, drv, NULL, &exc);
	}
	safe = m_safe_enter(&stack);
}

/* The simulated PA-DA300 answering one request. */
static void device(Req *q)
{
	char dir[4096], path[8400]; unsigned char b[16];
	long n; FILE *f; int r; unsigned int t;
	if (mode_is("silent")) return;
	if (!device_dir(dir, NULL)) { connected = 0; post(q, DEVICE_TIMEOUT, NULL, 0); return; }
	snprintf(path, sizeof path, "%s", dir);
	log_path(path, q->arg);
	switch (q->cmd) {
	case CMD_CONNECT:
		b[0] = !mode_is("deny");
		if (b[0]) { connected = 1; log_add(LOG_EVENT, LEVEL_RECORD, EVT_CONNECT, 0); }
		post(q, OK, b, 1); break;
	case CMD_DISCONNECT: connected = 0; post(q, OK, NULL, 0); break;
	case CMD_FUNCKEY: /* a key plays what the key table assigns it, from a play-list table */
		if ((t = missing_table(0))) log_add(LOG_ERROR, LEVEL_ERROR, ERR_TABLE_OPEN, t);
		else log_add(LOG_EVENT, LEVEL_RECORD, EVT_START, 0);
		post(q, OK, NULL, 0); break;
	case CMD_EXECUTE:
		if (q->arg && (t = missing_table(1))) log_add(LOG_ERROR, LEVEL_ERROR, ERR_TABLE_OPEN, t);
		else { running = q->arg; log_add(LOG_EVENT, LEVEL_RECORD, q->arg ? EVT_START : EVT_STOP, 0); }
		post(q, OK, NULL, 0); break;
	case CMD_LOGCOUNT:
		n = log_count(path); b[0] = (unsigned char)(n >> 8); b[1] = (unsigned char)n;
		post(q, OK, b, 2); break;
	case CMD_LOGINFO: /* entry 1 is the newest */
		n = log_count(path);
		if (q->arg2 < 1 || q->arg2 > n || !(f = fopen(path, "rb"))) { post(q, INVALID_PARAMETER, NULL, 0); break; }
		fseek(f, (n - q->arg2) * 16, SEEK_SET);
		r = fread(b, 1, 16, f) == 16; fclose(f);
		post(q, r ? OK : DEVICE_FAIL, b, r ? 16 : 0); break;
	case CMD_CLEARLOG: /* the command names no type: both logs */
		for (t = LOG_ERROR, r = OK; t <= LOG_EVENT; t++) {
			snprintf(path, sizeof path, "%s", dir); log_path(path, t);
			if ((f = fopen(path, "wb"))) fclose(f); else r = DEVICE_FAIL;
		}
		post(q, r, NULL, 0); break;
	case CMD_RESET: running = 0; connected = 0; log_add(LOG_EVENT, LEVEL_RECORD, EVT_RESET, 0); post(q, OK, NULL, 0); break;
	case CMD_SENDFILE:
		device_dir(dir, "/STORAGE");
		snprintf(path, sizeof path, "%s/%s", dir, base_name(q->s1));
		r = copy_file(q->s1, path);
		if (r == OK) log_add(LOG_EVENT, LEVEL_RECORD, EVT_FILE, 0);
		if (r == YMODEM_FILE_WRITE_ERROR) log_add(LOG_ERROR, LEVEL_ERROR, ERR_WRITE, 3);
		post(q, r, NULL, 0); break;
	case CMD_RECEIVEFILE:
		device_dir(dir, "/STORAGE");
		snprintf(path, sizeof path, "%s/%s", dir, base_name(q->s1));
		r = access(path, R_OK) ? UPLOAD_NO_SUCH_FILE : copy_file(path, q->s2);
		post(q, r, NULL, 0); break;
	case CMD_SYSINFO: /* model 3 (PA-DA300), PL no. 1, version 1.00 */
		b[0] = 3; b[1] = 0; b[2] = 1; b[3] = 1; b[4] = 0; post(q, OK, b, 5); break;
	case CMD_STATUS: b[0] = (unsigned char)running; b[1] = 1; b[2] = b[3] = 0; post(q, OK, b, 4); break;
	case CMD_TIME: {
		time_t t = time(NULL); struct tm tm; localtime_r(&t, &tm);
		b[0] = (unsigned char)((tm.tm_year + 1900) >> 8); b[1] = (unsigned char)(tm.tm_year + 1900);
		b[2] = tm.tm_mon + 1; b[3] = tm.tm_mday; b[4] = tm.tm_hour; b[5] = tm.tm_min; b[6] = tm.tm_sec;
		post(q, OK, b, 7); break; }
	}
}

/* The device thread is attached to the caller's domain while it runs, and outside post() it is in a GC safe region,
   so a collection never waits for it (Mono's hybrid suspend otherwise hangs now and then). */
static void *work(void *unused)
{
	Req *q;
	void *stack, *thread = m_thread_attach(domain);
	safe = m_safe_enter(&stack);
	for (;;) {
		pthread_mutex_lock(&mtx);
		while (!queue && !stopping) pthread_cond_wait(&cnd, &mtx);
		if (stopping) { pthread_mutex_unlock(&mtx); m_safe_exit(safe, &stack); m_thread_detach(thread); return NULL; }
		q = queue; queue = q->next;
		pthread_mutex_unlock(&mtx);
		device(q);
		free(q);
	}
}

/* Checks done at once by the driver; then queues the request for the device and hands back its id. */
static int request(unsigned int cmd, int need_connection, unsigned int arg, unsigned int arg2, const char *s1, const char *s2,
                   unsigned int *id)
{
	Req *q, **p;
	if (!initialized) return NOT_INITIALIZED;
	if (need_connection && !connected) return NOT_CONNECTED;
	if (!(q = calloc(1, sizeof *q))) return FAIL;
	q->cmd = cmd; q->arg = arg; q->arg2 = arg2;
	if (s1) snprintf(q->s1, sizeof q->s1, "%s", s1);
	if (s2) snprintf(q->s2, sizeof q->s2, "%s", s2);
	pthread_mutex_lock(&mtx);
	q->id = *id = ++next_id;
	for (p = &queue; *p; p = &(*p)->next) ;
	*p = q;
	pthread_cond_signal(&cnd);
	pthread_mutex_unlock(&mtx);
	return OK;
}

int JCCPInitialize(int bLog, void *hWnd)
{
	void *img;
#define SYM(v, n) *(void **)&v = dlsym(RTLD_DEFAULT, n)
	SYM(m_domain_get, "mono_domain_get"); SYM(m_thread_attach, "mono_thread_attach"); SYM(m_thread_detach, "mono_thread_detach");
	SYM(m_image_loaded, "mono_image_loaded"); SYM(m_class_from_name, "mono_class_from_name");
	SYM(m_method, "mono_class_get_method_from_name"); SYM(m_invoke, "mono_runtime_invoke");
	SYM(m_field, "mono_class_get_field_from_name"); SYM(m_vtable, "mono_class_vtable");
	SYM(m_static_get, "mono_field_static_get_value"); SYM(m_object_class, "mono_object_get_class"); SYM(m_unbox, "mono_object_unbox");
	SYM(m_safe_enter, "mono_threads_enter_gc_safe_region_unbalanced"); SYM(m_safe_exit, "mono_threads_exit_gc_safe_region_unbalanced");
	if (!m_domain_get || !m_invoke || !(img = m_image_loaded("System.Windows.Forms"))) return FAIL;
	xplat = m_class_from_name(img, "System.Windows.Forms", "XplatUI");
	if (!xplat || !(post_method = m_method(xplat, "PostMessage", 4))) return FAIL;
	/* the caller's domain and window receive every reply (a second call moves them there) */
	domain = m_domain_get(); hwnd = hWnd; trace = bLog;
	if (initialized) return ALREADY_INITIALIZED;
	stopping = 0;
	if (pthread_create(&worker, NULL, work, NULL)) return FAIL;
	initialized = 1;
	return OK;
}

int JCCPFinish(void)
{
	Req *q;
	if (!initialized) return NOT_INITIALIZED;
	pthread_mutex_lock(&mtx);
	stopping = 1;
	pthread_cond_signal(&cnd);
	pthread_mutex_unlock(&mtx);
	pthread_join(worker, NULL);
	while ((q = queue)) { queue = q->next; free(q); }
	initialized = connected = 0;
	return OK;
}

int JCCPIsConnected(void) { return initialized && connected; }

int JCCPConnectAsync(const char *portName, unsigned int baudRate, unsigned int dataBits, unsigned int stopBits, unsigned int parity,
                     unsigned int flowControl, unsigned int inputBufferSize, unsigned int outputBufferSize, unsigned int *id)
{
	if (initialized && connected) return ALREADY_CONNECTED;
	if (!portName || !*portName) return INVALID_PARAMETER;
	return request(CMD_CONNECT, 0, 0, 0, portName, NULL, id);
}

int JCCPDisconnectAsync(unsigned int *id) { return request(CMD_DISCONNECT, 1, 0, 0, NULL, NULL, id); }
int JCCPClearLogAsync(unsigned int *id) { return request(CMD_CLEARLOG, 1, 0, 0, NULL, NULL, id); }

int JCCPExecuteAsync(unsigned int startStop, unsigned int *id)
{
	return startStop > 1 ? INVALID_PARAMETER : request(CMD_EXECUTE, 1, startStop, 0, NULL, NULL, id);
}

int JCCPFunctionKeyAsync(unsigned int funcKeyNo, unsigned int *id)
{
	return funcKeyNo < 1 || funcKeyNo > 4 ? INVALID_PARAMETER : request(CMD_FUNCKEY, 1, funcKeyNo, 0, NULL, NULL, id);
}

int JCCPGetLogCountAsync(unsigned int logType, unsigned int *id)
{
	return logType < 1 || logType > 2 ? INVALID_PARAMETER : request(CMD_LOGCOUNT, 1, logType, 0, NULL, NULL, id);
}

int JCCPGetLogInformationAsync(unsigned int logType, unsigned int logNo, unsigned int *id)
{
	return logType < 1 || logType > 2 ? INVALID_PARAMETER : request(CMD_LOGINFO, 1, logType, logNo, NULL, NULL, id);
}

int JCCPGetSystemInformationAsync(unsigned int *id) { return request(CMD_SYSINFO, 1, 0, 0, NULL, NULL, id); }
int JCCPGetStatusDataAsync(unsigned int *id) { return request(CMD_STATUS, 1, 0, 0, NULL, NULL, id); }
int JCCPGetTimeNowAsync(unsigned int *id) { return request(CMD_TIME, 1, 0, 0, NULL, NULL, id); }
int JCCPSystemResetAsync(unsigned int *id) { return request(CMD_RESET, 1, 0, 0, NULL, NULL, id); }

int JCCPSendFileAsync(const char *fileName, unsigned int *id)
{
	return !fileName || !*fileName ? INVALID_PARAMETER : request(CMD_SENDFILE, 1, 0, 0, fileName, NULL, id);
}

int JCCPReceiveFileAsync(const char *srcFileName, const char *destFileName, unsigned int *id)
{
	if (!srcFileName || !*srcFileName || !destFileName || !*destFileName) return INVALID_PARAMETER;
	return request(CMD_RECEIVEFILE, 1, 0, 0, srcFileName, destFileName, id);
}

int JCCPFreeResult(JCCPResult *r)
{
	if (!r) return INVALID_PARAMETER;
	free(r->lpBuffer);
	free(r);
	return OK;
}

/* Names and serial numbers of the attached devices, comma separated: the one simulated device, or none. */
int JCCPListDevices(char *names, char *serials)
{
	char path[4200], serial[64] = "";
	const char *name = getenv("JCCPM32_DEVICE_NAME");
	FILE *f;
	names[0] = serials[0] = 0;
	if (!device_dir(path, NULL)) return OK;
	strcat(path, "/SERIAL");
	if ((f = fopen(path, "r"))) { if (!fgets(serial, sizeof serial, f)) serial[0] = 0; fclose(f); }
	if (!serial[0] && (f = fopen(path, "w"))) {
		snprintf(serial, sizeof serial, "DA3%08lX", (unsigned long)time(NULL) ^ (unsigned long)getpid());
		fputs(serial, f); fclose(f);
	}
	snprintf(names, 2048, "%s", name && *name ? name : "Quarezo PA-DA300");
	snprintf(serials, 2048, "%s", serial);
	return OK;
}

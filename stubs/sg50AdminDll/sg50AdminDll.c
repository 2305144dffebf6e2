/* Stand-in for the vendor's native admin client sg50AdminDll_v24.dll (built as libsg50AdminDll_v24.so)
   and, built with -DSG50_SERVICE (as sg50svc), for the data service behind it. The control service's
   work (start, stop, status, logged-in users) is done by the library itself. The services' state is
   one text file, $SG50_STANDIN_DIR/state.txt (tab-separated rows, first field the table), seeded
   from the sg50data folder beside this library and locked with flock while a call reads or writes
   it. Server paths ("C:\x") map to $SG50_STANDIN_DIR/root/c/x. The running service announces itself
   over UDP to 127.0.0.1 on the port $SG50_UDP_PORT (else the state's UdpPort). */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <unistd.h>
#include <fcntl.h>
#include <errno.h>
#include <time.h>
#include <signal.h>
#include <dirent.h>
#include <dlfcn.h>
#include <spawn.h>
#include <pthread.h>
#include <utime.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <sys/socket.h>
#include <sys/syscall.h>
#include <netinet/in.h>
#include <arpa/inet.h>

extern char **environ;

/* ---------------------------------------------------------------- state file */
#define MAXR 4096
#define MAXF 32
typedef struct { char *f[MAXF]; int n; } Row;
static Row R[MAXR];
static int NR;
static char *buf, *pool[8192];
static int npool, lockfd = -1;
static pthread_mutex_t mx = PTHREAD_MUTEX_INITIALIZER;
static long long pending_closed; /* connection id + 1 whose link dropped, reported after unlocking */
static void (*closedcb)(long long *);

static const char *dir(void) { const char *d = getenv("SG50_STANDIN_DIR"); return d && *d ? d : "/tmp/sg50standin"; }
static char *pth(const char *name)
{
    static char p[4][1024]; static int i;
    i = (i + 1) & 3; snprintf(p[i], sizeof p[i], "%s/%s", dir(), name); return p[i];
}
static const char *F(Row *r, int i) { return i < r->n ? r->f[i] : ""; }
static unsigned U(Row *r, int i) { return (unsigned)strtoul(F(r, i), 0, 10); }
static int is(Row *r, const char *t) { return r->n > 0 && !strcmp(r->f[0], t); }

static void selfdir(char *out, size_t n)
{
#ifdef SG50_SERVICE
    ssize_t k = readlink("/proc/self/exe", out, n - 1); out[k > 0 ? k : 0] = 0;
#else
    Dl_info i; out[0] = 0;
    if (dladdr((void *)selfdir, &i) && i.dli_fname) snprintf(out, n, "%s", i.dli_fname);
#endif
    char *s = strrchr(out, '/'); if (s) *s = 0; else snprintf(out, n, ".");
}

static int run(char *const argv[])
{
    pid_t p; int st = 0;
    if (posix_spawnp(&p, argv[0], 0, 0, argv, environ)) return -1;
    while (waitpid(p, &st, 0) < 0 && errno == EINTR) ;
    return st;
}

/* mkdir -p; 0 or the error number. */
static int mkdirs(const char *path)
{
    char p[1024]; snprintf(p, sizeof p, "%s", path);
    for (char *s = p + 1; *s; s++) if (*s == '/') { *s = 0; mkdir(p, 0755); *s = '/'; }
    return mkdir(p, 0755) && errno != EEXIST ? errno : 0;
}

static void seed(void)
{
    if (access(pth("state.txt"), F_OK) == 0) return;
    char src[1024], from[1100];
    selfdir(src, sizeof src); snprintf(from, sizeof from, "%s/sg50data/.", src);
    mkdirs(dir());
    char *cp[] = { "cp", "-r", from, (char *)dir(), 0 }; run(cp);
}

static void load(void)
{
    for (int i = 0; i < npool; i++) free(pool[i]);
    npool = 0; NR = 0; free(buf); buf = 0;
    FILE *f = fopen(pth("state.txt"), "rb"); if (!f) return;
    fseek(f, 0, SEEK_END); long n = ftell(f); fseek(f, 0, SEEK_SET);
    buf = malloc(n + 1); n = (long)fread(buf, 1, n, f); buf[n] = 0; fclose(f);
    for (char *l = strtok(buf, "\n"); l && NR < MAXR; l = strtok(0, "\n")) {
        size_t k = strlen(l); if (k && l[k - 1] == '\r') l[k - 1] = 0;
        if (!*l || *l == '#') continue;
        Row *r = &R[NR++]; r->n = 0;
        for (char *p = l; r->n < MAXF; ) { r->f[r->n++] = p; p = strchr(p, '\t'); if (!p) break; *p++ = 0; }
    }
}

static void store(void)
{
    FILE *f = fopen(pth("state.tmp"), "wb"); if (!f) return;
    for (int i = 0; i < NR; i++)
        for (int j = 0; j < R[i].n; j++) fprintf(f, "%s%c", R[i].f[j], j + 1 < R[i].n ? '\t' : '\n');
    fclose(f); rename(pth("state.tmp"), pth("state.txt"));
}

static void lk(void)
{
    pthread_mutex_lock(&mx); seed();
    lockfd = open(pth("state.lock"), O_CREAT | O_RDWR, 0644);
    if (lockfd >= 0) flock(lockfd, LOCK_EX);
    load();
}

static void ul(int save)
{
    if (save) store();
    if (lockfd >= 0) { flock(lockfd, LOCK_UN); close(lockfd); lockfd = -1; }
    long long id = pending_closed - 1; pending_closed = 0;
    pthread_mutex_unlock(&mx);
    if (id >= 0 && closedcb) closedcb(&id);
}

static char *sdup(const char *s)
{
    char *d = strdup(s ? s : "");
    for (char *p = d; *p; p++) if (*p == '\t' || *p == '\n' || *p == '\r') *p = ' ';
    if (npool < 8192) pool[npool++] = d;
    return d;
}
static void setf(Row *r, int i, const char *v) { while (r->n <= i) r->f[r->n++] = ""; r->f[i] = sdup(v); }
static void setn(Row *r, int i, long long v) { char b[32]; snprintf(b, sizeof b, "%lld", v); setf(r, i, b); }
static Row *add(const char *t) { if (NR >= MAXR) NR--; Row *r = &R[NR++]; r->n = 0; setf(r, 0, t); return r; }
static Row *find(const char *t, const char *key)
{
    for (int i = 0; i < NR; i++) if (is(&R[i], t) && !strcasecmp(F(&R[i], 1), key)) return &R[i];
    return 0;
}
static Row *findn(const char *t, long long id) { char b[32]; snprintf(b, sizeof b, "%lld", id); return find(t, b); }
static Row *findpath(const char *t, int f, const char *v)
{
    for (int i = 0; i < NR; i++) if (is(&R[i], t) && !strcasecmp(F(&R[i], f), v ? v : "")) return &R[i];
    return 0;
}
static const char *get(const char *k) { Row *r = find("set", k); return r ? F(r, 2) : ""; }
static int geti(const char *k) { return atoi(get(k)); }
static void put(const char *k, const char *v) { Row *r = find("set", k); if (!r) { r = add("set"); setf(r, 1, k); } setf(r, 2, v); }
static void puti(const char *k, long long v) { char b[32]; snprintf(b, sizeof b, "%lld", v); put(k, b); }
static void drop(const char *t, int f, long long v)
{
    for (int i = 0; i < NR; i++) if (is(&R[i], t) && (f < 0 || atoll(F(&R[i], f)) == v)) R[i].n = 0;
}
static long long nextid(const char *t)
{
    long long m = 0;
    for (int i = 0; i < NR; i++) if (is(&R[i], t) && atoll(F(&R[i], 1)) > m) m = atoll(F(&R[i], 1));
    return m + 1;
}

/* Server path ("C:\ProgramData\x" or "\x") to a path under the server root. */
static char *map(const char *p)
{
    static char o[2][1024]; static int i; i ^= 1;
    if (!p) p = "";
    if (isalpha((unsigned char)p[0]) && p[1] == ':') snprintf(o[i], sizeof o[i], "%s/root/%c/%s", dir(), tolower((unsigned char)p[0]), p + 2);
    else snprintf(o[i], sizeof o[i], "%s/root/c/%s", dir(), p);
    for (char *c = o[i]; *c; c++) if (*c == '\\') *c = '/';
    return o[i];
}


static int copyfile(const char *from, const char *to)
{
    FILE *a = fopen(from, "rb"); if (!a) return 6;
    FILE *b = fopen(to, "wb"); if (!b) { fclose(a); return 10; }
    char blk[65536]; size_t n;
    while ((n = fread(blk, 1, sizeof blk, a)) > 0) fwrite(blk, 1, n, b);
    fclose(a); return fclose(b) ? 10 : 1;
}

/* ---------------------------------------------------------------- service process and UDP */
static int svc_pid(void)
{
    FILE *f = fopen(pth("service.pid"), "r"); int p = 0;
    if (f) { if (fscanf(f, "%d", &p) != 1) p = 0; fclose(f); }
    return p > 0 && kill(p, 0) == 0 ? p : 0;
}

static int udpport(void) { const char *e = getenv("SG50_UDP_PORT"); return e && *e ? atoi(e) : geti("UdpPort"); }

static void announce(int port, unsigned cls, unsigned sflags, unsigned flags, const char *ver, const char *to,
                     int hosted, unsigned upmins)
{
    if (port <= 0) return;
    char host[256] = "", msg[1024];
    gethostname(host, sizeof host);
    int n = snprintf(msg, sizeof msg, "1\t%u\t%u\t%u\t%s\t%s\t%d\t%u\t%s", cls, sflags, flags, ver, to ? to : "", hosted, upmins, host);
    int s = socket(AF_INET, SOCK_DGRAM, 0); if (s < 0) return;
    struct sockaddr_in a = { .sin_family = AF_INET, .sin_port = htons(port) };
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    sendto(s, msg, n, 0, (struct sockaddr *)&a, sizeof a); close(s);
}

static int count(const char *t) { int n = 0; for (int i = 0; i < NR; i++) n += is(&R[i], t); return n; }

#ifdef SG50_SERVICE
static volatile sig_atomic_t stop;
static void onterm(int s) { (void)s; stop = 1; }
int main(void)
{
    for (int fd = 3; fd < 1024; fd++) close(fd);
    int nul = open("/dev/null", O_RDWR); dup2(nul, 0); dup2(nul, 1); dup2(nul, 2); if (nul > 2) close(nul);
    setsid(); signal(SIGTERM, onterm); signal(SIGINT, onterm);
    lk();
    if (svc_pid()) { ul(0); return 1; }
    FILE *f = fopen(pth("service.pid"), "w"); if (f) { fprintf(f, "%d\n", getpid()); fclose(f); }
    time_t started = time(0);
    drop("thread", -1, 0); drop("conn", -1, 0); drop("session", -1, 0);
    Row *t = add("thread"); setn(t, 1, (long long)syscall(SYS_gettid)); setf(t, 2, "Main: announcements and shutdown check"); setn(t, 3, 1);
    puti("StartTime", started);
    ul(1);
    while (!stop && access(dir(), F_OK) == 0) {
        utime(pth("service.pid"), 0);
        lk();
        int port = udpport(), off = geti("DisableUdp"), ms = geti("AnnounceMs");
        unsigned sf = (unsigned)geti("StartupFlags"), fl = (unsigned)geti("Flags");
        char ver[64]; snprintf(ver, sizeof ver, "%s", get("Version"));
        int hosted = count("company");
        ul(0);
        if (!off) announce(port, 1, sf, fl, ver, "0.0.0.0", hosted, (unsigned)((time(0) - started) / 60));
        for (int w = 0; w < (ms > 0 ? ms : 1000) / 50 && !stop; w++) usleep(50000);
    }
    if (access(dir(), F_OK) == 0) { lk(); drop("conn", -1, 0); drop("session", -1, 0); ul(1); unlink(pth("service.pid")); }
    return 0;
}
#else

/* ---------------------------------------------------------------- client library */
static struct { int data, control; long long id; } S[8];
static int cur, apptype, silent;
static const char *REQ[] = { "Unknown", "Connect", "Disconnect", "GetSettings", "SetSettings", "QueryData", "GetCount",
    "DeleteData", "SetBackupEnabled", "SetOneDriveBackupEnabled", "GetBackupTypeSettings", "SetBackupTypeSettings",
    "GetTotalBackupBytes", "GetServerDrives", "GetBackupLocations", "CreateBackupLocation", "SetEmailNotifications",
    "SetProxy", "GetProxy", "GetRegSettings", "SetRegSettings", "DownloadFile", "UploadFile", "GetThreadStatus",
    "GetConnections", "GetCompaniesEx", "QueryFileSessions", "GetMemoryUsage", "GetServiceCallCount",
    "QueryDataServiceInfo", "QueryCrashDumps", "GetCloudDatasetId", "DeleteDatasetFromSageDrive",
    "DeleteCollaborateFolder", "DeleteDatasetFromSageDriveFolder", "BecomeMainSite", "FireEvent", "Licence" };
enum { Q_CONNECT = 1, Q_DISCONNECT, Q_GETSET, Q_SETSET, Q_QUERY, Q_COUNT, Q_DELETE, Q_BACKUPEN, Q_ONEDRIVE, Q_GETTYPES,
    Q_SETTYPES, Q_BYTES, Q_DRIVES, Q_LOCS, Q_MKLOC, Q_EMAIL, Q_SETPROXY, Q_GETPROXY, Q_GETREG, Q_SETREG, Q_DOWN, Q_UP,
    Q_THREADS, Q_CONNS, Q_COMPEX, Q_SESSIONS, Q_MEM, Q_CALLS, Q_INFO, Q_DUMPS, Q_CLOUDID, Q_DELCLOUD, Q_DELCOLLAB,
    Q_DELFOLDER, Q_MAINSITE, Q_EVENT, Q_LICENCE, NREQ };

static int islocal(const char *h)
{
    char n[256] = ""; gethostname(n, sizeof n);
    return !h || !*h || !strcmp(h, "127.0.0.1") || !strcmp(h, ".") || !strcasecmp(h, "localhost") || !strcasecmp(h, n);
}

static int dslot(void)
{
    if (S[cur].data) return cur;
    for (int i = 0; i < 8; i++) if (S[i].data) return i;
    return -1;
}

static void hit(int req)
{
    Row *c = findn("calls", req);
    if (!c) { c = add("calls"); setn(c, 1, req); }
    setn(c, 2, atoll(F(c, 2)) + 1);
}

/* Locks the state and checks this process's data-service link; counts the call on success. */
static int begin(int req)
{
    lk();
    int s = dslot();
    if (s < 0) return 5;
    if (!svc_pid() || !findn("conn", S[s].id)) { S[s].data = 0; pending_closed = S[s].id + 1; return 2; }
    hit(req);
    return 1;
}
static int end(int r, int save) { ul(save && r == 1); return r; }

void SelectConnection(int id) { cur = id & 7; }
void SetAppType(int t) { apptype = t; }
void AdminSilenceUi(void) { silent = 1; }
void AdminSetConnectionClosedCallback(void (*cb)(long long *)) { closedcb = cb; }

static int allowed(int type)
{
    char l[256]; snprintf(l, sizeof l, ",%s,", get("ClientTypes"));
    char t[16]; snprintf(t, sizeof t, ",%d,", type);
    return strstr(l, t) != 0;
}

int AdminConnect_Raw(const char *host, int type)
{
    lk();
    int r = !islocal(host) || !svc_pid() ? 2 : !allowed(type) ? 3 : 1;
    if (r == 1) {
        if (S[cur].data) { drop("conn", 1, S[cur].id); drop("session", 1, S[cur].id); }
        long long id = nextid("conn");
        Row *c = add("conn"); const char *u = getenv("USER");
        setn(c, 1, id); setf(c, 2, "127.0.0.1"); setn(c, 3, time(0)); setf(c, 4, u ? u : ""); setf(c, 5, "");
        setn(c, 6, type); setn(c, 7, getpid());
        S[cur].data = S[cur].control = 1; S[cur].id = id;
        hit(Q_CONNECT);
        if (type == 0) announce(udpport(), 2, 0, 0, get("Version"), host, 0, 0);
    }
    return end(r, 1);
}
int AdminConnect(const char *host, int type) { return AdminConnect_Raw(host, type); }

static int linked(void)
{
    int s = dslot();
    return s >= 0 && svc_pid() && findn("conn", S[s].id);
}
int AdminIsConnected(void) { lk(); int c = linked(); ul(0); return c; }
int AdminIsConnectedToDataService(void) { return AdminIsConnected(); }
int AdminIsConnectedToControlService(void) { return S[cur].control || (dslot() >= 0 && S[dslot()].control); }

static void disconnect(int s)
{
    if (s < 0 || !S[s].data) return;
    drop("conn", 1, S[s].id); drop("session", 1, S[s].id);
    S[s].data = 0;
}
/* The connection-closed callback belongs to the client that set it: its disconnect forgets it. */
void AdminDisconnect(void) { lk(); disconnect(dslot()); S[cur].control = 0; closedcb = 0; ul(1); }
void UnloadConnection(int id) { lk(); disconnect(id & 7); S[id & 7].control = 0; ul(1); }

/* ---------------------------------------------------------------- settings */
static const char *BT[8] = { "AccountsDataEnabled", "ReportsEnabled", "LayoutsEnabled", "AttachmentsEnabled",
    "ImagesEnabled", "ArchivesEnabled", "TmailDatabaseEnabled", "HmrcSubmissionsEnabled" };
static const char *RG[22] = { "DataServiceLoggingEnabled", "LogErrors", "LogWarnings", "LogInformation", "LogVerbose",
    "LogGeneral", "LogCloud", "LogHttpRequest", "LogVerbQueue", "LogBackgroundTasks", "LogFileIO",
    "DisableLogFileTruncation", "ControlServiceLoggingEnabled", "DisableUdp", "DisableTrafficEncryption",
    "RequestTimeoutEnabled", "RequestTimeoutMs", "DisableCrashDumps", "DisableClientNotifications",
    "EnableBackupLogging", "EnableRestoreLogging", "RetainSnapshots" };

static long long totalbytes(void)
{
    long long t = 0;
    for (int i = 0; i < NR; i++) if (is(&R[i], "backup")) t += atoll(F(&R[i], 6));
    return t;
}

int AdminGetSettings(void (*cb)(int, const char *, int, int, const char *, int, int, char, int, int, const char *,
                                const char *, int, unsigned))
{
    int r = begin(Q_GETSET);
    if (r == 1) {
        long long lim = geti("SpaceLimitGB");
        cb(geti("DailyBackupEnabled"), get("DailyBackupTime"), geti("RegularBackupEnabled"), geti("RegularBackupIntervalHours"),
           get("RegularBackupStartingAt"), geti("DeleteBackupsOlderThanDays"), geti("DeleteCheckDataOlderThanDays"),
           get("BackupDrive")[0], (int)lim, lim > 0 && totalbytes() >= (lim << 30), get("MainBackupLocation"),
           get("BackupLocationSubfolder"), geti("EmailNotificationEnabled"), (unsigned)geti("OfficeLicenseEntitlement"));
    }
    return end(r, 1);
}

int AdminSetSettings(int daily, const char *dailyTime, int regular, int hours, const char *startingAt, int delBackups,
                     int delCheck, char drive, int limitGB, const char *mainLoc, const char *subfolder, int email)
{
    int r = begin(Q_SETSET);
    if (r == 1) {
        char d[2] = { drive, 0 };
        puti("DailyBackupEnabled", daily != 0); put("DailyBackupTime", dailyTime); puti("RegularBackupEnabled", regular != 0);
        puti("RegularBackupIntervalHours", hours); put("RegularBackupStartingAt", startingAt);
        puti("DeleteBackupsOlderThanDays", delBackups); puti("DeleteCheckDataOlderThanDays", delCheck); put("BackupDrive", d);
        puti("SpaceLimitGB", limitGB); put("MainBackupLocation", mainLoc); put("BackupLocationSubfolder", subfolder);
        puti("EmailNotificationEnabled", email != 0);
    }
    return end(r, 1);
}

int AdminGetBackupTypeSettings(int *a, int *b, int *c, int *d, int *e, int *f, int *g, int *h)
{
    int r = begin(Q_GETTYPES), *v[8] = { a, b, c, d, e, f, g, h };
    if (r == 1) for (int i = 0; i < 8; i++) *v[i] = geti(BT[i]);
    return end(r, 1);
}

int AdminSetBackupTypeSettings(int a, int b, int c, int d, int e, int f, int g, int h)
{
    int r = begin(Q_SETTYPES), v[8] = { a, b, c, d, e, f, g, h };
    if (r == 1) for (int i = 0; i < 8; i++) puti(BT[i], v[i] != 0);
    return end(r, 1);
}

int AdminGetTotalBackupBytes(long long *bytes)
{
    int r = begin(Q_BYTES);
    if (r == 1) *bytes = totalbytes();
    return end(r, 1);
}

/* The server's fixed drives are the one-letter folders of the server root. */
int AdminGetServerDrives(unsigned char *drives, int len)
{
    int r = begin(Q_DRIVES);
    DIR *d = r == 1 ? opendir(pth("root")) : 0;
    for (struct dirent *e; d && (e = readdir(d)); )
        if (isalpha((unsigned char)e->d_name[0]) && !e->d_name[1] && toupper((unsigned char)e->d_name[0]) - 'A' < len)
            drives[toupper((unsigned char)e->d_name[0]) - 'A'] = (unsigned char)toupper((unsigned char)e->d_name[0]);
    if (d) closedir(d);
    return end(r, 1);
}

int AdminGetAvailableBackupLocations(void (*cb)(const char *))
{
    int r = begin(Q_LOCS);
    for (int i = 0; r == 1 && i < NR; i++) if (is(&R[i], "location")) cb(F(&R[i], 1));
    return end(r, 1);
}

/* Returns 0 or the error of making the folder (or a ServiceCallResult when not connected). */
int AdminCreateBackupLocation(const char *path)
{
    int r = begin(Q_MKLOC);
    if (r != 1) return end(r, 0);
    int e = mkdirs(map(path));
    if (!e && !find("location", path)) setf(add("location"), 1, path);
    ul(1);
    return e;
}

int ADMSetProxy(int use, const char *address, const char *domain, const char *user, const char *password)
{
    int r = begin(Q_SETPROXY);
    if (r == 1) { puti("UseProxy", use != 0); put("ProxyAddress", address); put("ProxyDomain", domain); put("ProxyUser", user); put("ProxyPassword", password); }
    return end(r, 1);
}

int AdminGetProxySettings(void (*cb)(int, const char *, const char *, const char *, const char *))
{
    int r = begin(Q_GETPROXY);
    if (r == 1) cb(geti("UseProxy"), get("ProxyAddress"), get("ProxyUser"), get("ProxyPassword"), get("ProxyDomain"));
    return end(r, 1);
}

typedef void (*regcb)(int, int, int, int, int, int, int, int, int, int, int, int, int, int, int, int, int, int, int, int, int, int);
int GetDataServiceRegSettings(regcb cb)
{
    int r = begin(Q_GETREG), v[22];
    for (int i = 0; i < 22; i++) v[i] = geti(RG[i]);
    if (r == 1) cb(v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7], v[8], v[9], v[10], v[11], v[12], v[13], v[14], v[15],
                   v[16], v[17], v[18], v[19], v[20], v[21]);
    return end(r, 1);
}

int SetDataServiceRegSettings(int a0, int a1, int a2, int a3, int a4, int a5, int a6, int a7, int a8, int a9, int a10,
                              int a11, int a12, int a13, int a14, int a15, int a16, int a17, int a18, int a19, int a20, int a21)
{
    int r = begin(Q_SETREG), v[22] = { a0, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11, a12, a13, a14, a15, a16, a17, a18, a19, a20, a21 };
    for (int i = 0; r == 1 && i < 22; i++) puti(RG[i], i == 16 ? v[i] : v[i] != 0);
    return end(r, 1);
}

/* ---------------------------------------------------------------- tables */
enum { T_COMPANY, T_BACKUP, T_CHECK, T_USER, T_EMAIL, NT };
static const char *TN[NT] = { "Company", "Backup", "CheckDataResult", "User", "EmailNotification" };
static const char *TT[NT] = { "company", "backup", "checkdata", "user", "email" };
/* ColumnName -> field of the table's rows; -1 the company name, -2 the company's data folder (joined by company
   id), -3 the OneDrive status as text. */
static const signed char MAP[NT][26] = {
    [T_COMPANY] = { [0] = 1, [1] = 2, [11] = 4, [12] = 3, [13] = 1, [14] = 10, [17] = 5, [23] = 8 },
    [T_BACKUP] = { [0] = 1, [1] = -1, [2] = 3, [3] = 4, [4] = 6, [13] = 2, [17] = 7, [19] = -3, [24] = -2 },
    [T_CHECK] = { [0] = 1, [1] = -1, [2] = 3, [5] = 4, [6] = 5, [7] = 6, [13] = 2, [17] = 7, [18] = 8 },
    [T_USER] = { [0] = 1, [1] = -1, [2] = 4, [8] = 2, [9] = 3, [10] = 4, [13] = 5 },
    [T_EMAIL] = { [0] = 1, [21] = 2 } };
static const int JOIN[NT] = { 1, 2, 2, 5, 0 };

static struct { unsigned col; int desc; } SC[32];
static struct { unsigned col, op; char val[256]; } FC[32];
static int nsc, nfc, QT;

int AdminClearSortCriteria(void) { nsc = 0; return 1; }
int AdminClearFilterCriteria(void) { nfc = 0; return 1; }
int AdminAddSortCriterion(unsigned col, int desc) { if (nsc < 32) { SC[nsc].col = col; SC[nsc++].desc = desc; } return 1; }
int AdminAddFilterCriterion(unsigned col, unsigned op, const char *v)
{
    if (nfc < 32) { FC[nfc].col = col; FC[nfc].op = op; snprintf(FC[nfc++].val, 256, "%s", v ? v : ""); }
    return 1;
}

static const char *colval(int t, Row *r, unsigned c)
{
    int f = c < 26 ? MAP[t][c] : 0;
    if (f > 0) return F(r, f);
    if (!f) return 0;
    static const char *OD[4] = { "Not Applicable", "Pending", "Uploaded", "Failed Upload" };
    if (f == -3) return OD[U(r, 8) & 3];
    Row *co = find("company", F(r, JOIN[t]));
    static char dp[2][1024]; static int k;
    k ^= 1; snprintf(dp[k], sizeof dp[k], "%s\\", co ? F(co, 3) : "");
    return !co ? "" : f == -1 ? F(co, 2) : dp[k];
}

static const char *tf(const char *v) { return !strcasecmp(v, "true") ? "1" : !strcasecmp(v, "false") ? "0" : v; }
static int cmpv(const char *a, const char *b)
{
    char *e1, *e2; a = tf(a); b = tf(b);
    double x = strtod(a, &e1), y = strtod(b, &e2);
    if (*a && *b && !*e1 && !*e2) return (x > y) - (x < y);
    return strcasecmp(a, b);
}

/* 1 when the row passes every filter, 0 when not, -1 for a column or operator the table lacks. */
static int match(int t, Row *r)
{
    for (int i = 0; i < nfc; i++) {
        const char *v = colval(t, r, FC[i].col); if (!v) return -1;
        int c = cmpv(v, FC[i].val), ok;
        switch (FC[i].op) {
        case 0: ok = c == 0; break;
        case 1: ok = c != 0; break;
        case 2: ok = c > 0; break;
        case 3: ok = c < 0; break;
        case 4: ok = c >= 0; break;
        case 5: ok = c <= 0; break;
        case 6: ok = strcasestr(v, FC[i].val) != 0; break;
        default: return -1;
        }
        if (!ok) return 0;
    }
    return 1;
}

static int byrow(const void *a, const void *b)
{
    Row *x = *(Row **)a, *y = *(Row **)b;
    for (int i = 0; i < nsc; i++) {
        const char *p = colval(QT, x, SC[i].col), *q = colval(QT, y, SC[i].col);
        int c = cmpv(p ? p : "", q ? q : "");
        if (c) return SC[i].desc ? -c : c;
    }
    return cmpv(F(x, 1), F(y, 1));
}

static Row *SEL[MAXR];
static int table(const char *type) { for (int t = 0; t < NT; t++) if (type && !strcmp(type, TN[t])) return t; return -1; }
static int selectrows(const char *type, int *n)
{
    int t = table(type); *n = 0;
    if (t < 0) return -1;
    for (int i = 0; i < NR; i++) {
        if (!is(&R[i], TT[t])) continue;
        int m = match(t, &R[i]); if (m < 0) return -1;
        if (m) SEL[(*n)++] = &R[i];
    }
    QT = t; qsort(SEL, *n, sizeof *SEL, byrow);
    return t;
}

typedef void (*rowcb)(const char *, unsigned, unsigned, const char *, const char *, const char *, const char *, int,
                      const char *, const char *, unsigned, long long, unsigned, unsigned, unsigned, const char *, unsigned,
                      int, int, unsigned, int);
int AdminQueryData(void *cb, const char *type, unsigned start, unsigned count, unsigned *total)
{
    int r = begin(Q_QUERY), n, t;
    if (r != 1) return end(r, 0);
    if ((t = selectrows(type, &n)) < 0) return end(0, 0);
    *total = (unsigned)n;
    rowcb q = (rowcb)cb;
    for (unsigned i = start; i < (unsigned)n && i - start < count; i++) {
        Row *w = SEL[i]; const char *cn = colval(t, w, 1);
        switch (t) {
        case T_COMPANY: q(type, U(w, 1), U(w, 1), "", "", "", F(w, 2), U(w, 4), "", F(w, 3), 0, 0, 0, 0, 0, F(w, 5), 0, U(w, 6), U(w, 7), 0, atoi(F(w, 8))); break;
        case T_BACKUP: q(type, U(w, 1), U(w, 2), "", "", F(w, 3), cn, 0, F(w, 4), "", U(w, 5), atoll(F(w, 6)), 0, 0, 0, F(w, 7), 0, 0, 0, U(w, 8), 0); break;
        case T_CHECK: q(type, U(w, 1), U(w, 2), "", "", F(w, 3), cn, 0, "", "", 0, 0, U(w, 4), U(w, 5), U(w, 6), F(w, 7), U(w, 8), 0, 0, 0, 0); break;
        case T_USER: q(type, U(w, 1), U(w, 5), F(w, 2), F(w, 3), F(w, 4), cn, 0, "", "", 0, 0, 0, 0, 0, "", 0, 0, 0, 0, 0); break;
        case T_EMAIL: ((void (*)(unsigned, const char *))cb)(U(w, 1), F(w, 2)); break;
        }
    }
    return end(1, 1);
}

int AdminGetCount(const char *type, unsigned *count)
{
    int r = begin(Q_COUNT), n;
    if (r == 1 && selectrows(type, &n) < 0) r = 0;
    if (r == 1) *count = (unsigned)n;
    return end(r, 1);
}

static struct { unsigned id; int flag; } ID[4096];
static int nid;
void AdminClearIds(void) { nid = 0; }
void AdminAddId(unsigned id, int flag) { if (nid < 4096) { ID[nid].id = id; ID[nid++].flag = flag; } }

/* Deletes the listed rows, or with idsSelected false every row of the type; a backup's file goes too. */
int AdminDeleteDataFlush(const char *type, int idsSelected)
{
    int r = begin(Q_DELETE), t = table(type);
    if (r == 1 && (t == T_COMPANY || t == T_USER || t < 0)) r = 0;
    for (int i = 0; r == 1 && i < NR; i++) {
        if (!is(&R[i], TT[t])) continue;
        int hit = !idsSelected;
        for (int k = 0; k < nid && !hit; k++) hit = ID[k].id == U(&R[i], 1);
        if (!hit) continue;
        if (t == T_BACKUP) unlink(map(F(&R[i], 4)));
        R[i].n = 0;
    }
    return end(r, 1);
}

static int flushflag(int req, int field)
{
    int r = begin(req);
    for (int k = 0; r == 1 && k < nid; k++) {
        Row *c = findn("company", ID[k].id);
        if (!c) r = 6; else setn(c, field, ID[k].flag != 0);
    }
    return end(r, 1);
}
int AdminFlushBackupEnabled(void) { return flushflag(Q_BACKUPEN, 4); }
int AdminFlushOneDriveBackupEnabled(void) { return flushflag(Q_ONEDRIVE, 7); }

static struct { unsigned id; char addr[256]; } EM[256];
static int nem;
void AdminClearEmailNotifications(void) { nem = 0; }
void AdminAddEmailNotification(unsigned id, const char *addr)
{
    if (nem < 256) { EM[nem].id = id; snprintf(EM[nem++].addr, 256, "%s", addr ? addr : ""); }
}
/* Replaces the recipient list; a recipient without an id gets the next free one. */
int AdminFlushEmailNotifications(int configOnly)
{
    (void)configOnly;
    int r = begin(Q_EMAIL);
    if (r == 1) {
        drop("email", -1, 0);
        for (int i = 0; i < nem; i++) { Row *e = add("email"); setn(e, 1, EM[i].id ? EM[i].id : nextid("email")); setf(e, 2, EM[i].addr); }
    }
    return end(r, 1);
}

/* ---------------------------------------------------------------- backup/restore observers */
static void (*OBS[16])(const char *, int);
int AdminRegisterBackupRestoreNotifications(void (*cb)(const char *, int), unsigned *id)
{
    for (int i = 0; i < 16; i++) if (!OBS[i]) { OBS[i] = cb; *id = i + 1; cb("", 4); return 1; }
    return 8;
}
int AdminUnregisterBackupRestoreNotifications(unsigned id)
{
    if (id < 1 || id > 16 || !OBS[id - 1]) return 6;
    OBS[id - 1]("", 5); OBS[id - 1] = 0;
    return 1;
}

/* ---------------------------------------------------------------- files */
static void session(const char *file, int writable)
{
    Row *s = add("session"); setn(s, 1, S[dslot()].id); setf(s, 2, "127.0.0.1"); setf(s, 3, file); setn(s, 4, writable);
}
/* A local Windows path as Mono's MONO_IOMAP=all sees it: backslashes are directory separators. */
static const char *localpath(const char *p)
{
    static char o[1024]; snprintf(o, sizeof o, "%s", p);
    for (char *c = o; *c; c++) if (*c == '\\') *c = '/';
    return o;
}
int DownloadServerFile(const char *serverPath, const char *localPath)
{
    int r = begin(Q_DOWN);
    if (r == 1 && (r = copyfile(map(serverPath), localpath(localPath))) == 1) session(serverPath, 0);
    return end(r, 1);
}
int UploadServerFile(const char *localPath, const char *serverPath)
{
    int r = begin(Q_UP);
    if (r == 1) {
        char d[1024]; snprintf(d, sizeof d, "%s", map(serverPath));
        char *s = strrchr(d, '/'); if (s) { *s = 0; mkdirs(d); }
        if ((r = copyfile(localpath(localPath), map(serverPath))) == 1) session(serverPath, 1);
    }
    return end(r, 1);
}

/* ---------------------------------------------------------------- diagnostics */
static unsigned age(const char *file)
{
    struct stat st;
    return stat(file, &st) ? 0 : (unsigned)(time(0) - st.st_mtime);
}
int GetServerThreadStatus(void (*cb)(unsigned, const char *, int, unsigned))
{
    int r = begin(Q_THREADS);
    for (int i = 0; r == 1 && i < NR; i++) if (is(&R[i], "thread")) cb(U(&R[i], 1), F(&R[i], 2), U(&R[i], 3), age(pth("service.pid")));
    return end(r, 1);
}
int GetDataServiceConnections(void (*cb)(unsigned, const char *, unsigned, const char *, const char *, unsigned))
{
    int r = begin(Q_CONNS);
    for (int i = 0; r == 1 && i < NR; i++)
        if (is(&R[i], "conn")) cb(U(&R[i], 1), F(&R[i], 2), (unsigned)(time(0) - atoll(F(&R[i], 3))), F(&R[i], 4), F(&R[i], 5), U(&R[i], 6));
    return end(r, 1);
}
typedef void (*compexcb)(int, const char *, int, const char *, int, int, const char *, int, int, const char *, const char *,
                         const char *, const char *, int, int, int, int, int, int, int, int, const char *);
int GetCompaniesExList(compexcb cb)
{
    int r = begin(Q_COMPEX);
    for (int i = 0; r == 1 && i < NR; i++) {
        Row *w = &R[i]; if (!is(w, "company")) continue;
        cb(atoi(F(w, 1)), F(w, 3), !atoi(F(w, 4)), F(w, 2), atoi(F(w, 10)), *F(w, 9) != 0, F(w, 9), atoi(F(w, 11)), atoi(F(w, 8)),
           F(w, 12), F(w, 13), F(w, 14), F(w, 15), atoi(F(w, 16)), atoi(F(w, 17)), atoi(F(w, 18)), atoi(F(w, 5)),
           atoi(F(w, 19)), atoi(F(w, 20)), atoi(F(w, 21)), atoi(F(w, 22)), F(w, 23));
    }
    return end(r, 1);
}
int QueryFileSessions(void (*cb)(int, const char *, const char *, int))
{
    int r = begin(Q_SESSIONS);
    for (int i = 0; r == 1 && i < NR; i++) if (is(&R[i], "session")) cb(atoi(F(&R[i], 1)), F(&R[i], 2), F(&R[i], 3), atoi(F(&R[i], 4)));
    return end(r, 1);
}
/* The service process's resident and private (anonymous) memory, from /proc. */
int GetMemoryUsage(void (*cb)(unsigned, unsigned))
{
    int r = begin(Q_MEM);
    if (r == 1) {
        char p[64], l[256]; unsigned long rss = 0, anon = 0;
        snprintf(p, sizeof p, "/proc/%d/status", svc_pid());
        FILE *f = fopen(p, "r");
        while (f && fgets(l, sizeof l, f)) { sscanf(l, "VmRSS: %lu", &rss); sscanf(l, "RssAnon: %lu", &anon); }
        if (f) fclose(f);
        cb((unsigned)(rss * 1024), (unsigned)(anon * 1024));
    }
    return end(r, 1);
}
int GetServiceCallCount(void (*cb)(unsigned, unsigned))
{
    int r = begin(Q_CALLS);
    for (int i = 0; r == 1 && i < NR; i++) if (is(&R[i], "calls")) cb(U(&R[i], 1), U(&R[i], 2));
    return end(r, 1);
}
int GetRequestName(void (*cb)(const char *), unsigned type)
{
    if (type >= NREQ) return 0;
    cb(REQ[type]); return 1;
}
int FlushDns(void) { return 1; }
int QueryDataServiceInfo(void (*cb)(const char *))
{
    int r = begin(Q_INFO);
    if (r == 1) {
        char s[512]; long long up = time(0) - atoll(get("StartTime"));
        snprintf(s, sizeof s, "Data Service %s, pid %d, up %lld min, %d companies, %d connections, root %s",
                 get("Version"), svc_pid(), up / 60, count("company"), count("conn"), pth("root"));
        cb(s);
    }
    return end(r, 1) == 1;
}
int QueryCrashDumps(void (*cb)(const char *))
{
    int r = begin(Q_DUMPS);
    DIR *d = r == 1 ? opendir(pth("dumps")) : 0;
    for (struct dirent *e; d && (e = readdir(d)); ) if (e->d_name[0] != '.') cb(e->d_name);
    if (d) closedir(d);
    return end(r, 1);
}

/* Checks the user, password and domain against the state's accounts; scheme 1 needs the Manager group. */
int AuthenticateCredentials(int scheme, const char *user, const char *password, const char *domain)
{
    if (scheme == 0) return 1;
    lk();
    int r = 3;
    for (int i = 0; i < NR; i++) {
        Row *a = &R[i];
        if (is(a, "account") && !strcasecmp(F(a, 1), user ? user : "") && !strcmp(F(a, 2), password ? password : "")
            && (!domain || !*domain || !strcasecmp(F(a, 3), domain)) && (scheme != 1 || !strcasecmp(F(a, 4), "Manager")))
            r = 1;
    }
    return end(r, 0);
}

/* ---------------------------------------------------------------- Sage Drive */
int GetCloudDatasetId(void (*cb)(const char *), const char *dataPath, int checkConfig)
{
    (void)checkConfig;
    int r = begin(Q_CLOUDID);
    Row *c = r == 1 ? findpath("company", 3, dataPath) : 0;
    if (r == 1) r = c && *F(c, 9) ? 1 : 6;
    if (r == 1) cb(F(c, 9));
    return end(r, 1);
}
int DeleteDatasetFromSageDrive(const char *dataPath)
{
    int r = begin(Q_DELCLOUD);
    Row *c = r == 1 ? findpath("company", 3, dataPath) : 0;
    if (r == 1) { if (c) setf(c, 9, ""); else r = 6; }
    return end(r, 1);
}
static int rmtree(const char *p)
{
    struct stat st;
    if (stat(p, &st)) return 6;
    char *rm[] = { "rm", "-rf", (char *)p, 0 };
    return run(rm) == 0 ? 1 : 10;
}
int DeleteCollaborateFolder(const char *dataPath, int checkConfig)
{
    (void)checkConfig;
    int r = begin(Q_DELCOLLAB);
    if (r == 1) { char p[1100]; snprintf(p, sizeof p, "%s/COLLABORATE", map(dataPath)); r = rmtree(p); }
    return end(r, 1);
}
int DeleteDatasetFromSageDriveFolder(const char *id)
{
    int r = begin(Q_DELFOLDER);
    if (r == 1) { char p[1100]; snprintf(p, sizeof p, "%s/%s", pth("sagedrive"), id && *id && !strchr(id, '/') ? id : "-"); r = rmtree(p); }
    return end(r, 1);
}
int BecomeMainSite(const char *dataPath, int priority)
{
    int r = begin(Q_MAINSITE);
    Row *c = r == 1 ? findpath("company", 3, dataPath) : 0;
    if (c) setn(c, 8, priority);
    return end(r == 1 && c ? 1 : r, 1) == 1;
}

/* ---------------------------------------------------------------- events, tokens, licence flags */
int FireEvent(int scope, int zone, int type, int state, const char *dataPath, const char *param)
{
    int r = begin(Q_EVENT);
    if (r == 1) {
        Row *e = add("event");
        setn(e, 1, nextid("event")); setn(e, 2, scope); setn(e, 3, zone); setn(e, 4, type); setn(e, 5, state);
        setf(e, 6, dataPath); setf(e, 7, param); setn(e, 8, time(0));
    }
    return end(r, 1);
}
static int clearkey(const char *k) { int r = begin(Q_LICENCE); if (r == 1) put(k, ""); return end(r, 1) == 1; }
int ClearBankCloudToken(void) { return clearkey("BankCloudToken"); }
int ClearSagePISigningKey(void) { return clearkey("SagePISigningKey"); }
int ClearLicence(void) { return clearkey("StoredLicence"); }
int SupportsLicenceCaching(void) { return 1; }
int StoresALicence(int *stores)
{
    int r = begin(Q_LICENCE);
    if (r == 1) *stores = *get("StoredLicence") != 0;
    return end(r, 1) == 1;
}
int AllowsLicenceToBeStored(int *allows)
{
    int r = begin(Q_LICENCE);
    if (r == 1) *allows = geti("AllowLicenceToBeStored");
    return end(r, 1) == 1;
}
int AllowLicenceToBeStored(int allow)
{
    int r = begin(Q_LICENCE);
    if (r == 1) puti("AllowLicenceToBeStored", allow != 0);
    return end(r, 1) == 1;
}

/* ---------------------------------------------------------------- control service */
int ControlConnect(const char *host, const char *appName)
{
    (void)appName;
    if (!islocal(host)) return 2;
    S[cur].control = 1;
    return 1;
}

int ControlStartDataService(const char *host)
{
    if (!islocal(host)) return 2;
    if (!S[cur].control) return 5;
    lk(); int running = svc_pid(); ul(0);
    if (running) return 1;
    char exe[1100], d[1024]; selfdir(d, sizeof d); snprintf(exe, sizeof exe, "%s/sg50svc", d);
    char *argv[] = { exe, 0 }; pid_t p;
    if (posix_spawn(&p, exe, 0, 0, argv, environ)) return 8;
    for (int i = 0; i < 100 && !svc_pid(); i++) usleep(50000);
    return svc_pid() ? 1 : 8;
}

int ControlShutdownDataService(const char *host)
{
    if (!islocal(host)) return 2;
    if (!S[cur].control) return 5;
    int p = svc_pid();
    if (p) {
        kill(p, SIGTERM);
        for (int i = 0; i < 100 && svc_pid(); i++) { waitpid(p, 0, WNOHANG); usleep(50000); }
        waitpid(p, 0, WNOHANG);
    }
    lk();
    int s = dslot();
    if (s >= 0) { S[s].data = 0; pending_closed = S[s].id + 1; }
    return end(svc_pid() ? 8 : 1, 0);
}

int ControlGetServiceStatus(const char *host, unsigned *status)
{
    if (!islocal(host)) return 2;
    if (!S[cur].control) return 5;
    *status = svc_pid() ? 4 : 1;
    return 1;
}

int ControlGetConnectedUsers(const char *host, void (*cb)(unsigned, const char *, const char *, const char *, const char *))
{
    if (!islocal(host)) return 2;
    if (!S[cur].control) return 5;
    lk();
    for (int i = 0; svc_pid() && i < NR; i++)
        if (is(&R[i], "user")) cb(U(&R[i], 1), F(&R[i], 2), F(&R[i], 3), F(&R[i], 4), colval(T_USER, &R[i], 1));
    return end(1, 0);
}

/* ---------------------------------------------------------------- discovery */
typedef void (*disccb)(const char *, unsigned, unsigned, unsigned, unsigned, const char *, const char *, short, unsigned, const char *);
static disccb DCB;
static volatile int dstop;
static int dsock = -1;
static pthread_t dth;

static void *listener(void *a)
{
    (void)a;
    char b[1024]; struct sockaddr_in from;
    while (!dstop) {
        socklen_t fl = sizeof from;
        int n = (int)recvfrom(dsock, b, sizeof b - 1, 0, (struct sockaddr *)&from, &fl);
        if (n <= 0) continue;
        b[n] = 0;
        char *f[9] = { 0 }; int k = 0;
        for (char *p = b; k < 9; ) { f[k++] = p; p = strchr(p, '\t'); if (!p) break; *p++ = 0; }
        if (k < 9 || !DCB) continue;
        char ip[INET_ADDRSTRLEN]; inet_ntop(AF_INET, &from.sin_addr, ip, sizeof ip);
        DCB(ip, (unsigned)atoi(f[0]), (unsigned)atoi(f[1]), (unsigned)strtoul(f[2], 0, 10), (unsigned)strtoul(f[3], 0, 10),
            f[4], f[5], (short)atoi(f[6]), (unsigned)strtoul(f[7], 0, 10), f[8]);
    }
    return 0;
}

void RegisterDiscoveryCallback(disccb cb)
{
    DCB = cb;
    if (dsock >= 0) return;
    lk(); int port = udpport(); ul(0);
    int s = socket(AF_INET, SOCK_DGRAM, 0), one = 1;
    setsockopt(s, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
    struct timeval tv = { 0, 100000 };
    setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
    struct sockaddr_in a = { .sin_family = AF_INET, .sin_port = htons(port) };
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (s < 0 || bind(s, (struct sockaddr *)&a, sizeof a)) { if (s >= 0) close(s); return; }
    dsock = s; dstop = 0;
    pthread_create(&dth, 0, listener, 0);
}

void UnregisterDiscoveryCallback(void)
{
    if (dsock < 0) return;
    dstop = 1; pthread_join(dth, 0);
    close(dsock); dsock = -1; DCB = 0;
}
#endif
